/*
 * Runs the home screen. Play and tutorial buttons set Constant.GAME_MODE and help flags before
 * loading their scenes, music is toggled and stored in UserRecord, and SHOP_OPEN guards the shop
 * panel against repeat opens or closes. The toggle mirrors IS_NOT_DIE, which Player reads to
 * ignore hurdles.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeEvent : MonoBehaviour {

	public static HomeEvent instance;
	public GameObject btnMusic;
	public Sprite[] spriteMusic;
	public Toggle tempBtn;
	public Transform tempShop; 
	// Use this for initialization
	void Start ()
    {
		instance = this;
		Constant.SHOP_OPEN = false;
		// Shows the static value, which survives scene loads.
		tempBtn.isOn = Constant.IS_NOT_DIE;
		MusicLogic ();
	}

	private void MusicLogic()
	{
		if (UserRecord.GetMusic () == 1) {
			btnMusic.GetComponent<Image> ().sprite = spriteMusic [1];
		} else {
			btnMusic.GetComponent<Image> ().sprite = spriteMusic [0];
		}
	}

	/// <summary>
	/// Called by Invoke once the hide animation has had 0.75 s.
	/// </summary>
	private void ShopFlag()
	{
		Constant.SHOP_OPEN = false;
		tempShop.GetComponent<Image> ().enabled = false;
			
	}

    #region BUTTON EVENT

    public void BtnPlay()
    {
        SoundManager.instance.PlaySFX(SoundManager.instance.BTN_TAP);
		Constant.GAME_MODE = Constant.GAME_MAIN;
		Constant.HELP_TUTO = true;
        Application.LoadLevel("Main");
    }

	public void BtnHelp()
	{
		SoundManager.instance.PlaySFX (SoundManager.instance.BTN_TAP);
		Constant.GAME_MODE = Constant.GAME_HELP;
		Constant.HELP_TUTO = false;
		Constant.HELP_SHOW = true;
		Application.LoadLevel ("Tutorial");
	} 

	public void BtnRate()
	{
		SoundManager.instance.PlaySFX(SoundManager.instance.BTN_TAP);
		Application.OpenURL (Constant.URL_RATE);
	}

	public void BtnScore()
	{
		SoundManager.instance.PlaySFX(SoundManager.instance.BTN_TAP);
		LeaderBoard.instance.ShowLeaderBoard ();
	}

	public void BtnMusic()
	{
		if (UserRecord.GetMusic () == 1) {
			UserRecord.SetMusic (0);
			SoundManager.instance.PlaySFX (SoundManager.instance.BTN_TAP);
		} else {
			UserRecord.SetMusic (1);
		}

		MusicLogic ();
	}

	public void BtnShop()
	{
		if (!Constant.SHOP_OPEN) {
			SoundManager.instance.PlaySFX(SoundManager.instance.BTN_TAP);
			Constant.SHOP_OPEN = true;
			tempShop.GetComponent<Image> ().enabled = true;
			tempShop.transform.GetChild (0).GetComponent<Animator> ().SetTrigger ("SHOW");
		}

	}

	public void BtnShopBack()
	{
		if (Constant.SHOP_OPEN) {
			SoundManager.instance.PlaySFX (SoundManager.instance.BTN_TAP);
			tempShop.transform.GetChild (0).GetComponent<Animator> ().SetTrigger ("HIDE");
			// SHOP_OPEN stays true while the panel hides, so BtnShop is ignored until ShopFlag
			// clears it.
			Invoke ("ShopFlag", 0.75f);
		}
	}

	public void BtnDie()
	{
		// When true, Player skips the hurdle death check.
		Constant.IS_NOT_DIE = tempBtn.isOn;
	}

    #endregion
}
