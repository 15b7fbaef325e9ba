/*
 * Drives the in-game HUD and the game-over screen. Start resets the shared Constant counters and
 * lays out the help, reward, music and banner UI from UserRecord, and FixedUpdate copies
 * Constant.SCORE into the score text until the game ends. When GameOver calls GameOverScreenData,
 * the run's stars are banked, Score is saved, and the next shadow's price or unlock state is
 * chosen. Three coroutines then run one after another, each counting up a value: the current
 * score, then the best score, then the stars. The field max is shared by these steps: it first
 * holds the last unlocked index and then the next price, which StarTelly and SetStar print.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameEvent : MonoBehaviour {

	/// <summary>
	/// Set in Start; GameOver and Player reach this object through it, so the last GameEvent to
	/// start wins.
	/// </summary>
	public static GameEvent instance;
	public GameObject btnTap;
	public GameObject tempGameOver;
	public GameObject tempPause;
	public GameObject tempTouch;
	public GameObject btnShop;
	public GameObject tempShop;
	public GameObject tempHelp;
	public GameObject btnShopShow;
	public GameObject btnPause;
	public GameObject btnMusic;
	public Text tempScore;
	public Text tempStar;
	public Text textFinalScore;
	public Text textBestScore;
	public Text textStar;

	public Image tempShopHero;
	public Image tempBanner;

	public Sprite[] spriteChar;
	public Sprite[] spriteMusic;
	public Sprite[] spriteBanner;

	/// <summary>
	/// Kept one above the truncated Constant.SCORE once that is nonzero; it is the value saved and
	/// tallied at game over.
	/// </summary>
	private int Score;
	/// <summary>
	/// Briefly holds the last unlocked index, then the price of the next shadow, which the star
	/// texts print.
	/// </summary>
	private int max;
	private int count;
	private int COUNT_EFFECT;
	public GameObject tempRewardOne;
	public GameObject tempRewardTwo;

	/// <summary>
	/// Set when the stored stars cover the next price; StarTelly then keeps the unlock text instead
	/// of counting.
	/// </summary>
	private bool isUnlock;
	/// <summary>
	/// Read by UnLockBtnEffect after its delay, so the latest ShopEffectLogic call decides the
	/// trigger.
	/// </summary>
	private bool shopEffect;


	// Use this for initialization
	void Start () {
		instance = this;
		COUNT_EFFECT = 0;
        Score = 0;
        max = 0;
        count = 0;
        // These statics keep their values across scene loads, so each new round has to zero them
        // here.
        Constant.SCORE = 0;
		Constant.STAR = 0;
		Constant.PAUSE_FLAG = false;
		Constant.SHOP_OPEN = false;
		isUnlock = false;
		shopEffect = false;

		BannerLogic();
        SetScore();
		HelpLogic();
		RewardBtnLogic();		
		MusicLogic();
	}

	internal void RewardBtnLogic()
	{
		// A stored "0" becomes DateTime.FromBinary(0), the minimum date, so that gap is huge
		// anyway; a non-numeric string makes Convert.ToInt64 throw.
		long lastTimeBinary = System.Convert.ToInt64(UserRecord.GetLastTime());
		System.DateTime lastTime = System.DateTime.FromBinary(lastTimeBinary);
		System.DateTime currentTime = System.DateTime.Now;
		System.TimeSpan difference = currentTime.Subtract(lastTime);
		
		// TotalHours counts the whole gap, days included.
		if (UserRecord.GetLastTime().Equals("0") || difference.TotalHours >= 6) {
			// Refills only a spent count: six hours on with 0 left sets 3, but with 1 left it
			// stays 1.
			if (UserRecord.GetRewardCount () <= 0) {
				UserRecord.SetRewardCount (3);
			}
		} 

		if (UserRecord.GetRewardCount () <= 0) {
			tempRewardOne.SetActive (false);
			tempRewardTwo.SetActive (false);
		}
	}

	private void HelpLogic()
	{
		// 0 means help not yet dismissed, so tap and pause stay hidden; BtnHelpBack stores 1 and
		// runs this again.
		if (UserRecord.GetHelp () == 0) {
			tempHelp.SetActive (true);
			btnTap.SetActive (false);
			btnPause.SetActive (false);
		} else {
			tempHelp.SetActive (false);
			btnTap.SetActive (true);
			btnPause.SetActive (true);
			tempScore.transform.parent.gameObject.SetActive (true);
			tempStar.transform.parent.gameObject.SetActive (true);
		}
	}

	void FixedUpdate () {
		// Once the game is over Score stops changing, so the tally shows a fixed value.
		if(!Constant.GAME_OVER)
		SetScore();
	}

	internal void SetStarInGame()
	{
		// "0000" pads to four digits, e.g. 7 shows "0007"; larger numbers print in full.
		tempStar.text = Constant.STAR.ToString("0000");
	}

    internal void SetScore()
    {
		if (Constant.SCORE <= 0) {
			tempScore.text = Score.ToString ("0000");
		} else {
			tempScore.text = Constant.SCORE.ToString ("0000");
		}


		if (Constant.SCORE != 0) {
			// The cast drops the fraction before adding one, e.g. a SCORE of 12.7 gives 13.
			Score = (int)Constant.SCORE+1;
		}
    }

	public void GameOverScreenData()
	{
		// The run's stars are added before the price check, so this run alone can reach the
		// unlock.
		UserRecord.SetStar (Constant.STAR + UserRecord.GetStar ());
		UserRecord.SetScore (Score);
		max = UserRecord.GetLastUnlock ();

		// At 15 or more there is no next shadow, so the current one is shown; below that, index
		// max + 1 must exist in spriteChar and Constant.PRICE.
		if (max >= 15) {
			tempShopHero.sprite = spriteChar [UserRecord.GetPlayerCrt ()];
			textStar.text = "PICK SHADOW";
			textStar.fontSize = 12;
			ShopEffectLogic (true);
		} else {
			tempShopHero.sprite = spriteChar [max + 1];
			// E.g. last unlock 3 shows sprite 4 and sets max to PRICE[4].
			max = Constant.PRICE [max + 1];

			if (UserRecord.GetStar () >= max) {
				isUnlock = true;
				textStar.text = "Unlock Shadow";
				textStar.fontSize = 12;
				ShopEffectLogic (true);
			} else {
				// A zero placeholder that StarTelly later counts up from.
				textStar.text = "0000/" + max.ToString ("0000");
				ShopEffectLogic (false);
			}
		}

		StartCoroutine (CurrentScoreTelly ());
	}

	/// <summary>
	/// Counts up in 10 steps of Score / 10 before showing the real value; e.g. 57 shows 5, 10 ...
	/// 50, then 57.
	/// </summary>
	public IEnumerator CurrentScoreTelly()
	{
		yield return new WaitForSeconds (0.5f);
		int score=0;
		if (Score >= 10) {
			int DIFF = Score / 10;
			for (int i = 0; i < 10; i++) {
				score += DIFF;
				textFinalScore.text = score.ToString ("0000");
				yield return new WaitForSeconds (0.02f);
			}
		} 

		textFinalScore.text = Score.ToString("0000");
		StartCoroutine (BestScoreTelly ());
	}

	public IEnumerator BestScoreTelly()
	{
		yield return new WaitForSeconds (0.2f);
		// Child 1 of the game-over panel appears as the best score starts; this depends on the
		// hierarchy order.
		tempGameOver.transform.GetChild (1).gameObject.SetActive (true);
		int score = 0;
		if (UserRecord.GetScore() >= 10) {
			int DIFF = UserRecord.GetScore() / 10;
			for (int i = 0; i < 10; i++) {
				score += DIFF;
				textBestScore.text = score.ToString ("0000");
				yield return new WaitForSeconds (0.02f);
			}
		} 

		textBestScore.text = (UserRecord.GetScore()).ToString("0000");

		// The star tally is skipped once all 16 are owned, leaving the text set in
		// GameOverScreenData.
		if (UserRecord.GetLastUnlock () >= 15) {
			yield break;
		}

		StartCoroutine (StarTelly ());
	}

	public IEnumerator StarTelly()
	{
		if (isUnlock) {
			textStar.text = "Unlock Shadow";
			textStar.fontSize = 12;
			yield break;
		}
		// Here max is the price set by GameOverScreenData.
		yield return new WaitForSeconds (0.1f);
		int star = 0;
		if(UserRecord.GetStar() >= 10)
		{
			int DIFF = UserRecord.GetStar() / 10;
			for (int i = 0; i<10; i++) {
				star += DIFF;
				textStar.text = star.ToString ("0000")+"/"+max.ToString("0000");
				yield return new WaitForSeconds (0.02f);
			}

			// The loop leaves the remainder off, e.g. 47 stars shows 4, 8 ... 40, then 47.
			star = UserRecord.GetStar ();
		}else{
			star = UserRecord.GetStar ();
		}

		textStar.text = (star).ToString("0000")+"/"+max.ToString("0000");
	}

	internal void SetStar()
	{
		// Assumes max already holds a price.
		textStar.text = UserRecord.GetStar ().ToString ("0000") + "/" + max.ToString ("0000");
	}

	internal void HideHelp()
	{
		tempTouch.SetActive (false);
	}

	internal void SetStarLogic()
	{
		// Same choice as GameOverScreenData without saving or tallying; its 15 branch does not
		// call ShopEffectLogic.
		max = UserRecord.GetLastUnlock ();

		if (max >= 15) {
			tempShopHero.sprite = spriteChar [UserRecord.GetPlayerCrt ()];
			textStar.text = "PICK SHADOW";
			textStar.fontSize = 12;
		} else {
			tempShopHero.sprite = spriteChar [max + 1];
			max = Constant.PRICE [max + 1];

			if (UserRecord.GetStar () >= max) {
				isUnlock = true;
				textStar.text = "Unlock Shadow";
				textStar.fontSize = 12;
				ShopEffectLogic (true);
			} else {
				textStar.text = UserRecord.GetStar ().ToString ("0000") + "/" + max.ToString ("0000");
				ShopEffectLogic (false);
			}
		}
	}

	private void ShopEffectLogic(bool flag)
	{
		if (flag) {
			shopEffect = flag;
			// SHOW fires 0.1 s later, and only if no later call has cleared shopEffect.
			Invoke ("UnLockBtnEffect", 0.1f);
		} else {
			shopEffect = flag;
			btnShopShow.GetComponent<Animator> ().SetTrigger ("HIDE");
		}
	}

	private void UnLockBtnEffect()
	{
		if (shopEffect) {
			btnShopShow.GetComponent<Animator> ().SetTrigger ("SHOW");
		} else {
			btnShopShow.GetComponent<Animator> ().SetTrigger ("HIDE");
		}
	}

	private void MusicLogic()
	{
		if (UserRecord.GetMusic () == 1) {
			btnMusic.GetComponent<Image> ().sprite = spriteMusic [1];
		} else {
			btnMusic.GetComponent<Image> ().sprite = spriteMusic [0];
		}
	}

	private void BannerLogic()
	{
		// Random.Range with ints excludes the top, so 0 or 1; BtnPolyDrive opens the link with the
		// same index.
		Constant.BANNER_COUNT = Random.Range (0, 2);

		tempBanner.sprite = spriteBanner [Constant.BANNER_COUNT]; 
	}

    #region BUTTON EVENT

    public void BtnRetry()
    {
        SoundManager.instance.PlaySFX(SoundManager.instance.BTN_TAP);
		Constant.HELP_TUTO = true;
        Application.LoadLevel("Main");
		// LoadLevel returns normally, so this still runs and picks 0, 1 or 2.
		Constant.BG_INDEX = Random.Range (0, 3);
    }

    public void BtnHome()
    {
        SoundManager.instance.PlaySFX(SoundManager.instance.BTN_TAP);
        // timeScale is global and outlives the scene, so a paused game must restore it here.
        Time.timeScale = 1;
        Application.LoadLevel("Home");
		Constant.BG_INDEX = Random.Range (0, 3);
    }

    public void BtnTap()
    {
		// Taps do nothing until help is dismissed; GAME_START lets Player begin moving.
		if (UserRecord.GetHelp () == 1) {
			SoundManager.instance.PlaySFX (SoundManager.instance.BTN_TAP);
			btnTap.SetActive (false);
			Constant.GAME_START = true;
			tempTouch.SetActive (true);
		}
    }

	public void BtnShop()
	{
		SoundManager.instance.PlaySFX(SoundManager.instance.BTN_TAP);
		Constant.SHOP_OPEN = true;
		Shop.instance.SetShop ();
		// Child 0 of each panel carries the animator.
		tempGameOver.transform.GetChild (0).GetComponent<Animator> ().SetTrigger("HIDE");
		tempShop.transform.GetChild (0).GetComponent<Animator> ().SetTrigger ("SHOW");
	}

	public void BtnPolyDrive()
	{
		Application.OpenURL(Constant.URL_BANNER[Constant.BANNER_COUNT]);
	}

	public void BtnShare()
	{
		SoundManager.instance.PlaySFX (SoundManager.instance.BTN_TAP);
		ShareLogic ();
	}

	public void  BtnHelpBack()
	{
		UserRecord.SetHelp (1);
		HelpLogic ();
	}

	public void BtnWatchTuto()
	{
		SoundManager.instance.PlaySFX (SoundManager.instance.BTN_TAP);
		UserRecord.SetHelp (1);
		Constant.GAME_MODE = Constant.GAME_HELP; 
		Constant.HELP_TUTO = false;
		Constant.HELP_SHOW = true;
		Application.LoadLevel ("Tutorial");
	}

	private void ShareLogic()
	{
		// Builds an Android ACTION_SEND text intent with subject and link, then starts it from the
		// Unity activity.
		AndroidJavaClass clsIntent = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", clsIntent.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra", clsIntent.GetStatic<string>("EXTRA_SUBJECT"), Constant.STR_SHARE);
		intentObject.Call<AndroidJavaObject>("putExtra", clsIntent.GetStatic<string>("EXTRA_TEXT"), Constant.URL_RATE);

		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

		currentActivity.Call("startActivity", intentObject);
	}

	public void BtnPause()
	{
		SoundManager.instance.PlaySFX (SoundManager.instance.BTN_TAP);
		Constant.PAUSE_FLAG = true;
		Constant.USER_INPUT = false;
		// At timeScale 0 physics steps stop, and USER_INPUT false also makes Player zero its
		// velocity.
		Time.timeScale = 0;
		tempPause.SetActive (true);
	}

	public void BtnResume()
	{
		SoundManager.instance.PlaySFX (SoundManager.instance.BTN_TAP);
		Constant.PAUSE_FLAG = false;
		Constant.USER_INPUT = true;
		Time.timeScale = 1;
		tempPause.SetActive (false);
	}

	public void BtnMusic()
	{
		// Toggles the stored flag; the tap sound plays only when switching from 1 to 0.
		if (UserRecord.GetMusic () == 1) {
			UserRecord.SetMusic (0);
			SoundManager.instance.PlaySFX (SoundManager.instance.BTN_TAP);
		} else {
			UserRecord.SetMusic (1);
		}

		MusicLogic ();
	}

    #endregion
}
