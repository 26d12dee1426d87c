/*
 * Holds static kill-count and mute values shared by every instance and scene.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static int total_enemies_killed;
    public static bool isMusicMute;
    public static bool isSoundMute;
}
