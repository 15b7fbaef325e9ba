/*
 * Tutorial scene controller. Start shows the help panel once, when HELP_SHOW is set, and clears
 * the flag; otherwise it goes straight to the tutorial text with a skip button. BtnPlayTutorial
 * leaves the help panel, marks help as seen and sets HELP_TUTO. TutorialDone swaps the skip button
 * for a play button. Each exit button sets main game mode and loads the "Main" scene; BtnBack also
 * marks help as seen and sets HELP_TUTO first.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialEvent : MonoBehaviour
{
    public static TutorialEvent instance;
    public GameObject btnPlay;
    public GameObject btnSkip;
    public GameObject tempTouch;
    public GameObject tempHelp;
    public GameObject tempText;

    // Use this for initialization
    void Start()
    {
        // Assigned in Start, so calls through instance need this component to have started.
        instance = this;
        if (Constant.HELP_SHOW)
        {
            Constant.HELP_SHOW = false;
            tempHelp.SetActive(true);
        }
        else
        {
            tempHelp.SetActive(false);
            tempText.SetActive(true);
            btnSkip.SetActive(true);
        }
    }

    internal void BackBtnSkip()
    {
        // Acts only while the skip button is visible, so this does nothing after TutorialDone or
        // while the help panel is up.
        if(btnSkip.activeInHierarchy)
        {
            BtnSkip();
        }
    }

    public void BtnBack()
    {
        SoundManager.instance.PlaySFX(SoundManager.instance.BTN_TAP);
        // Storing 1 records in UserRecord that help has been seen.
        UserRecord.SetHelp(1);
        Constant.GAME_MODE = Constant.GAME_MAIN;
        Constant.HELP_TUTO = true;
        Application.LoadLevel("Main");
    }

    public void BtnPlayTutorial()
    {
        SoundManager.instance.PlaySFX(SoundManager.instance.BTN_TAP);
        UserRecord.SetHelp(1);
        tempHelp.SetActive(false);
        btnSkip.SetActive(true);
        tempText.SetActive(true);
        // Set after the panels change so that the rest of the scene can see that the tutorial is
        // running.
        Constant.HELP_TUTO = true;
    }

    internal void TutorialDone()
    {
        btnPlay.SetActive(true);
        btnSkip.SetActive(false);
        tempTouch.SetActive(false);
    }

    public void BtnPlay()
    {
        SoundManager.instance.PlaySFX(SoundManager.instance.BTN_TAP);
        Constant.GAME_MODE = Constant.GAME_MAIN;
        Application.LoadLevel("Main");
    }

    public void BtnSkip()
    {
        SoundManager.instance.PlaySFX(SoundManager.instance.BTN_TAP);
        Constant.GAME_MODE = Constant.GAME_MAIN;
        Application.LoadLevel("Main");
    }
}
