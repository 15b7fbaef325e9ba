/*
 * Routes the Escape key, which Android raises for its back button, to the action that fits the
 * loaded scene and the shared flags in Constant, after playing a tap sound. A single instance is
 * meant to persist across scene loads: the first one registers itself and any later copy destroys
 * its own object.
 */
using UnityEngine;

public class AndroidBackButton : MonoBehaviour
{
    public static AndroidBackButton instance;

    void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }

        //don't destroy this obj at any time
        DontDestroyOnLoad(this.gameObject);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))//android back button button
        {

            //play sfx
            SoundManager.instance.PlaySFX(SoundManager.instance.BTN_TAP);

            // On the home scene the back key closes the shop if it is open, otherwise it quits the
            // application.
            if (Application.loadedLevelName.Equals("Home"))//home
            {
                if (Constant.SHOP_OPEN)//shop open
                {
                    HomeEvent.instance.BtnShopBack();
                }
                else
                {
                    Application.Quit();
                }
                
            }
            else if (Application.loadedLevelName.Equals("Tutorial")) //tuto
            {
                //skip tuto
                TutorialEvent.instance.BackBtnSkip();
            }
            else if (Application.loadedLevelName.Equals("Main"))//gameplay
            {
                // In the gameplay scene the flags select one of three phases: before start the key
                // starts the game, during play it toggles pause, and after game over it closes the
                // shop or returns to the home scene.
                if (!Constant.GAME_START)//not started yet
                {
                    GameEvent.instance.BtnTap(); //start game
                }
                else if (Constant.GAME_START && !Constant.GAME_OVER)//playing
                {
                    if (Constant.PAUSE_FLAG)//pause mode
                    {
                        GameEvent.instance.BtnResume();
                    }
                    else
                    {
                        GameEvent.instance.BtnPause();
                    }                    
                    
                }
                else if (Constant.GAME_START && Constant.GAME_OVER)
                {
                    if (Constant.SHOP_OPEN)//is shop open
                    {
                        Shop.instance.BtnBack();
                    }
                    else
                    {
                        Application.LoadLevel("Home");
                    }
                }
               
            }
        }
    }
}
