using UnityEngine;

public class array_class_of_trans : MonoBehaviour
{
    /// <summary>
    /// This is an inspector-filled array; this component only holds it.
    /// </summary>
    public class_of_trans[] class_of_trans_array;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
