/*
 * Moves an object vertically forever and wraps it to the far end when it passes a limit. Which way
 * it moves depends on the sign of speed, which Start sets from isDown.
 */
using UnityEngine;

public class UpDown : MonoBehaviour
{
    public bool isDown = false;
    public float speed = 5f;

    // Use this for initialization
    void Start()
    {
        if (!isDown)
        {
            // Makes speed negative, which makes MoveTowards push away from its target, that is
            // downward.
            speed = speed * -1;
        }
        else
        {
            speed = speed * +1;
        }
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (isDown)
        {
            // With speed 5 and a 0.02 s fixed step, the step of 0.1 is larger than the 0.05 gap,
            // so MoveTowards lands on the target. The object rises exactly 0.05 per step, and on
            // reaching y 10 it jumps back to -2.
            Vector3 v3 = new Vector3(transform.localPosition.x, transform.localPosition.y + 0.05f, transform.localPosition.z);
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, v3, speed * Time.deltaTime);
            if (transform.localPosition.y >= 10f)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, -2, transform.localPosition.z);
            }
        }
        else
        {
            Vector3 v3 = new Vector3(transform.localPosition.x, transform.localPosition.y + 0.05f, transform.localPosition.z);
            // Here speed is negative: with -5 and a 0.02 s step, the object moves 0.1 away from
            // the target above it, that is down, until y reaches -1, then jumps to 10.
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, v3, speed * Time.deltaTime);
            if (transform.localPosition.y <= -1f)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, 10, transform.localPosition.z);
            }
        }
    }
}
