using UnityEngine;

public class rotation : MonoBehaviour
{


    public int speed;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // Spins about local Z at speed degrees per second, independent of frame rate.
        transform.Rotate(0, 0, Time.deltaTime * speed);

    }
}
