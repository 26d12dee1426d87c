using UnityEngine;

public class mission_sel_locking : MonoBehaviour
{
    // 21 levels in three missions.
    public static int levels_in_mission = 7;
}
