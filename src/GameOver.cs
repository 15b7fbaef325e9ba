/*
 * Hides the HUD until help is dismissed, and on game over fills the result data before swapping
 * the HUD for the panel.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {

	public static GameOver instance;
	public GameObject tempGameOver;
	public GameObject hudScore;
	public GameObject hudStar;
	public GameObject tempPause;

	// Use this for initialization
	void Start () {
		instance = this;

		if (UserRecord.GetHelp () == 0) {
			hudScore.SetActive (false);
			hudStar.SetActive (false);
		} else {
			hudScore.SetActive (true);
			hudStar.SetActive (true);
		}
	}

	internal void GameOverLogic()
	{
		// Player calls this by name through Invoke 0.5 s after a death.
		GameEvent.instance.GameOverScreenData ();
		hudScore.SetActive (false);
		hudStar.SetActive (false);
		tempPause.SetActive (false);
		tempGameOver.SetActive (true);
	}
}
