/*
 * Holds the camera at the offset from Start, rotated 208 degrees about the vertical axis, and aims
 * it at the target each LateUpdate.
 */
using UnityEngine;
public class fixed_angle_camera : MonoBehaviour
{
    public GameObject target;
    public float damping = 1;
    Vector3 offset;

    void Start()
    {
        // The target's z is dropped, so the offset is (target.x, target.y, 0) minus the camera
        // position.
        offset = new Vector3(target.transform.position.x, target.transform.position.y, 0) - transform.position;
    }
    void LateUpdate()
    {
        Quaternion rotation = Quaternion.Euler(0, 208, 0);
        transform.position = target.transform.position - (rotation * offset);
        transform.LookAt(target.transform);
    }
}
