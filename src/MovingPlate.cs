/*
 * Unity component whose only hook, Start, runs once and does nothing.
 */
using UnityEngine;

public class MovingPlate : MonoBehaviour {
	private void Start() {
	}
}
