using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static int total_enemies_killed;
}
