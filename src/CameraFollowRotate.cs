/*
 * Keeps this object at a fixed offset from a target each LateUpdate, either aiming at the target
 * or copying its rotation. The target is found at Start by the "Player" tag. Separately,
 * change_direction eases a third object, cam_obj, toward the pose of the right or left marker by
 * the fraction speed * deltaTime.
 */
using UnityEngine;

public class CameraFollowRotate : MonoBehaviour
{
    [SerializeField]
    Transform target;

    [SerializeField]
    Vector3 offsetPosition;
    public float speed = 0.1f;
    [SerializeField]
    Space offsetPositionSpace = Space.Self;

    [SerializeField]
    bool lookAt = true;

    public GameObject right_obj;
    public GameObject left_obj;
    public GameObject cam_obj;

    private void Start()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null) {
            target = player.transform;
        }
        // A value of -1 picks the right marker. At speed 0.1 and about 60 fps, this single call
        // covers under 0.2% of the distance.
        change_direction(-1);
    }

    void LateUpdate()
    {
        Refresh();
    }

    public void Refresh()
    {
        // With no tagged player, the object stays wherever it was placed.
        if (target == null) {
            return;
        }

        //compute position
        if (offsetPositionSpace == Space.Self) {
            // The offset is in the target's local space, so it turns and scales with the target;
            // (0,2,-5) stays behind it.
            transform.position = target.TransformPoint(offsetPosition);
        } else {
            transform.position = target.position + offsetPosition;
        }

        //compute rotation
        if (lookAt) {
            transform.LookAt(target);
        } else {
            transform.rotation = target.rotation;
        }
    }

    public void change_direction(int i)
    {
        if (i == -1) {
            cam_obj.transform.position = 
                Vector3.Lerp(cam_obj.transform.position, right_obj.transform.position, speed * Time.deltaTime);
            cam_obj.transform.rotation
                = Quaternion.Lerp(cam_obj.transform.rotation, right_obj.transform.rotation, speed * Time.deltaTime); 
        } else if (i == 1) {
            cam_obj.transform.position =
                Vector3.Lerp(cam_obj.transform.position, left_obj.transform.position, speed * Time.deltaTime);
            cam_obj.transform.rotation
                = Quaternion.Lerp(cam_obj.transform.rotation, left_obj.transform.rotation, speed * Time.deltaTime);
        }
    }


}
