/*
 * Spins the object about z by Speed degrees each physics step, negated when isClock.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{

    public bool isClock;
    public float Speed = 10f;
	// Use this for initialization
	void Start () {
        if (isClock)
        {
            Speed = -Speed;
        }
        else
        {
            Speed = +Speed;
        }
	}
	
	void FixedUpdate () {
        transform.Rotate(Vector3.forward * Speed);
	}
}
