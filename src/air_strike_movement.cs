/*
 * Runs an air strike that flies along a line through the player and destroys itself 8 seconds
 * after spawning. It starts moving 1.5 s after Start, and on its first moving frame it begins a
 * coroutine that sends die_with_air_strike to each "enemy_soldier" object. Without a tagged
 * player, it does nothing but schedule its own destruction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class air_strike_movement : MonoBehaviour
{
    Transform player_trans;
    Vector3 start_pos;
    Vector3 final_pos;
    bool can_move = false;
    bool call_destruction = false;
		
    void Start()
    {
        if (GameObject.FindGameObjectWithTag("Player")) {
            player_trans = GameObject.FindGameObjectWithTag("Player").transform;
            // The start point is 50 units back and the end point 150 units ahead, a 200-unit path.
            // At 120 units/s that takes about 1.67 s, so the strike arrives about 3.2 s after
            // spawning.
            start_pos = player_trans.position - transform.InverseTransformDirection(Vector3.forward) * 50;
            final_pos = player_trans.position + transform.InverseTransformDirection(Vector3.forward) * 150;
            transform.position = start_pos;
            // The strike faces the player once here. It is not re-aimed while it moves.
            transform.LookAt(player_trans.position);
            if (GameObject.FindGameObjectWithTag("interactive_sound") != null) {
                GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_request_air_support");
            }
            Invoke("make_runable", 1.5f);
            Destroy(gameObject, 8);
        } else {
            Destroy(gameObject, 8);
        }
    }

    void Update()
    {
        if (can_move == false) {
            return;
        }
        if (player_trans != null) {
            transform.position = Vector3.MoveTowards(transform.position, final_pos, 120 * Time.deltaTime);
            // This flag makes sure the coroutine is started only once, not on every moving frame.
            if (call_destruction == false) {
                call_destruction = true;
                StartCoroutine(destroy_all_enemies());
            }
        }
    }

    public void make_runable()
    {
        can_move = true;
    }

    public IEnumerator destroy_all_enemies()
    {
        //enemy_soldier
        GameObject[] enemy_soldiers = GameObject.FindGameObjectsWithTag("enemy_soldier");
        if (enemy_soldiers.Length > 0) {
            foreach (GameObject enemy_obj in enemy_soldiers) {
                if (enemy_obj != null) {
                    // The receiver is optional, so a soldier without die_with_air_strike is
                    // skipped without an error.
                    enemy_obj.SendMessage("die_with_air_strike", SendMessageOptions.DontRequireReceiver);
                }
                // The wait applies to every entry, even destroyed ones, so 10 soldiers take 1 s.
                // The array is captured once, so soldiers spawned later are missed.
                yield return new WaitForSeconds(0.1f);
            }
        }

        GameObject[] enemy_infantry = GameObject.FindGameObjectsWithTag("Enemy");
        if (enemy_infantry.Length > 0) {
            foreach (GameObject enemy_obj in enemy_infantry) {

            }
        }
    }
}
