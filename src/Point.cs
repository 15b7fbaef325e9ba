/*
 * When the player enters a START-tagged point, calls GameController.InitBlock at the parent's
 * position.
 */
using UnityEngine;

public class Point : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag.Equals ("PLAYER") && transform.tag.Equals("START")) {
			GameController.instance.InitBlock (transform.parent.position);
		}

	}
}
