/// <summary>
/// An empty serializable class; the level scene gives array_class_of_trans an empty array of it.
/// </summary>
[System.Serializable]
public class class_of_trans
{
}
