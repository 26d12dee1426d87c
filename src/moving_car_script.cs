/*
 * Moves this object along the position waypoints at speed units per second while facing the
 * current target. Every fifth frame it checks whether the target is within 0.2 units; if so, a
 * coroutine waits one frame and assign_pos moves on to the next waypoint. After the last waypoint
 * the array is reversed and the index reset, so the route is driven back and forth.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class moving_car_script : MonoBehaviour
{
    public Transform[] position;
    public float speed = 10.0f;
    Transform target_transform;
    int counter = 0;
    bool stop_for_seconds = false;
    int i = 0;
    // Start is called before the first frame update
    void Start()
    {
        target_transform = position[i];
    }

    // Update is called once per frame
    void Update()
    {
        // Move our position a step closer to the target.
        float step = speed * Time.deltaTime; // calculate distance to move
        transform.position = Vector3.MoveTowards(transform.position, target_transform.transform.position, step);
        transform.LookAt(target_transform);


        counter++;
        if (counter >= 5)
        {
            counter = 0;
            var distance = Vector3.Distance(transform.position, target_transform.position);

            if (distance <= 0.2f)
            {
                StartCoroutine(wait_and_assign());
                stop_for_seconds = true;
            }


        }
    }

    IEnumerator wait_and_assign()
    {
        yield return null;
        assign_pos();
    }
    public void assign_pos()
    {
        if (target_transform == position[i])
        {
            i = i + 1;
            if (i >= position.Length)
            {
                i = 0;
                // Reverses in place: A,B,C,D becomes D,C,B,A, and position[0] is D, the waypoint
                // just reached, so the next arrival check moves on to C; with an odd length the
                // middle element stays put.
                for (int k = 0; k< position.Length/2;k++)
                {
                    Transform temporary = position[k];
                    position[k] = position[position.Length - k - 1];
                    position[position.Length - k - 1] = temporary;
                }
                
            }
            target_transform = position[i];
        }
        stop_for_seconds = false;
    }

    private void OnDestroy()
    {
        StopCoroutine("wait_and_assign");
    }
}
