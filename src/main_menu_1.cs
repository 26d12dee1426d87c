/*
 * Keeps one static mission number, shared across instances and scenes.
 */
using UnityEngine;

public class main_menu_1 : MonoBehaviour
{
    public static int mission_no;
}
