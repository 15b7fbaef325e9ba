/*
 * Sets the object's world rotation to the same value every physics step, cancelling rotation from
 * physics or parents.
 */
using UnityEngine;

public class FixRotation : MonoBehaviour
{
    Vector3 tempRotation;


    void Awake()
    {
    }

    void FixedUpdate()
    {
        transform.rotation = Quaternion.LookRotation(Vector3.forward, Vector3.forward);
    }
}
