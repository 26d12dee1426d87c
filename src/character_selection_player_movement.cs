/*
 * Moves a selection-screen character toward target at speed units per second once run_away_next or
 * run_away_previous sets the animator's "run" flag and starts it. The two methods differ only in
 * the value they store in next_or_pre. Movement stops within 0.2 units of the target, and OnEnable
 * resets the character to not running.
 */
using UnityEngine;

public class character_selection_player_movement : MonoBehaviour
{
    public GameObject target;
    public GameObject target_intial;
    public float speed =5;
    bool is_running = false;
    int counter;
    bool next_or_pre = false;
    public character_selection weapon_selection_script;
    void OnEnable()
    {
        is_running = false;
    }

    void Update()
    {
        if (is_running) {
            var step = speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, target.transform.position, step);
            transform.LookAt(target.transform);
            // Resets the rotation to identity after LookAt, so the character ends each frame
            // facing world forward.
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            counter++;
            // Distance is checked only every fifth frame. At speed 5 and 60 fps that is about 0.42
            // units between checks, but MoveTowards never overshoots, so the character still stops
            // at the target.
            if (counter >= 5) {
                counter = 0;
                float dist = Vector3.Distance(transform.position, target.transform.position);
                if (dist <= 0.2f) {
                    is_running = false;
                }
            }
        }
    }

    public void run_away_next ()
    {
        transform.rotation= Quaternion.Euler(new Vector3(0, 0, 0));
        next_or_pre = true;
        GetComponentInChildren<Animator>().SetBool("run", true);
        is_running = true;
    }

    public void run_away_previous()
    {
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        next_or_pre = false;
        GetComponentInChildren<Animator>().SetBool("run", true);
        is_running = true;
    }
}
