/*
 * Holds game-wide settings and flags as static fields, so their values persist across scene loads
 * and are read and written by the scene scripts, such as the back button handler and
 * GameController.
 */
using UnityEngine;

public class Constant : MonoBehaviour {


    public static bool FIRST_SET =false;

	public static bool GAME_OVER = false; 
	
	public static bool GAME_START = false;

	public static bool USER_INPUT = false;

	public static bool IS_NOT_DIE = false;

    public static bool SHOP_OPEN = false;

    public static bool HELP_TUTO = false;

    public static bool HELP_SHOW = false;

    public static bool PAUSE_FLAG = false;

    public static int BG_INDEX = 0;

    public static int STAR = 0;

    public static float SCORE = 0f;

    public static int GAME_MODE = 0;

    public static int GAME_MAIN = 0;

    public static int GAME_HELP = 1;

    /// <summary>
    /// Advanced by GameController on each gameplay start, cycling 0, 1, 2.
    /// </summary>
    public static int GAME_LVL = 0; //0: pathOne 1:Pathtwo 2:pathThree
    
    /// <summary>
    /// Sixteen prices, the first one free.
    /// </summary>
    public static readonly int[] PRICE = new int[]{

        0,25,100,100,200,200,300,300,400,400,500,500,600,600,700,700
    
    };

    /// <summary>
    /// Three reward amounts.
    /// </summary>
    public static readonly int[] REWARD = new int[]{



        5,10,20
    };

    /// <summary>
    /// Movement speeds for the player and for single and multi belts.
    /// </summary>
    public static float SPEED_PLAYER = 20f;

    public static float SPEED_BELT_SINGLE = 4f;

    public static float SPEED_BELT_MULTI = 8f;

    //Ads
    
    public static int BANNER_COUNT = 0;
    /// <summary>
    /// Share text and store links used for rating and banners.
    /// </summary>
    public const int MAX_CHAR = 16;
    public static string STR_SHARE = "Download : Monster BreakOut";
    public static string URL_RATE = "https://play.google.com/store/apps/details?id=com.example.monsterbreakout";

    public static readonly string[] URL_BANNER = new string[]
    {
        "https://play.google.com/store/apps/details?id=com.example.polydrive",
        "https://play.google.com/store/apps/details?id=com.example.clashforspeed"

    };
}
