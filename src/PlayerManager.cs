/*
 * On Awake, if isPlayerSet, activates the tempPlayer entry at the stored GetPlayerCrt index.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour {

	public static PlayerManager instance;
	public bool isPlayerSet;
	public GameObject[] tempPlayer;
	// Use this for initialization
	void Awake () {
		instance = this;
		int index = UserRecord.GetPlayerCrt ();

		if (isPlayerSet) {
			tempPlayer [index].SetActive (true);	
		}
	}
}
