/*
 * Persistent player data kept in PlayerPrefs. On a first launch Awake writes the defaults: music
 * on (0), zero score, help not yet seen, zero stars and rewards, LAST_TIME "0", and every
 * character locked except PLAYER_0, which is owned and selected. The static accessors read and
 * write single keys. Other scripts rely on the invariant that character 0 is owned, and
 * GetLastUnlock derives the next buyable character from the ownership keys.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserRecord : MonoBehaviour {

    /// <summary>
    /// Marker key. It reads 0 until the defaults are written, so changing its name makes an
    /// existing install reseed everything.
    /// </summary>
    string DB = "STS_1";

    const string MUSIC = "MUSIC";
    const string SCORE = "SCORE";
    const string HELP = "HELP";
    const string STAR = "STAR";

    // PLAYER MEMBERSINP (16)
    const string PLAYER = "PLAYER_";
    const string PLAYER_CRT = "PLAYER_CRT";

    // REWARD VIDEO
    const string REWARD_COUNT = "REWARD_COUNT";
    const string LAST_TIME = "LAST_TIME";

    /// <summary>
    /// Static reads made before this Awake on a first launch get PlayerPrefs defaults, 0 or an
    /// empty string.
    /// </summary>
    void Awake()
    {
        DBLogic();
    }

    private void DBLogic()
    {
        // FIRST LAUNCH
        if (PlayerPrefs.GetInt(DB) == 0)
        {
            PlayerPrefs.SetInt(DB, 1);
            PlayerPrefs.SetInt(MUSIC, 0);
            PlayerPrefs.SetInt(SCORE, 0);
            PlayerPrefs.SetInt(HELP, 0);
            PlayerPrefs.SetInt(STAR, 0);
            PlayerPrefs.SetInt(REWARD_COUNT, 0);
            PlayerPrefs.SetString(LAST_TIME, "0");
            // PLAYER
            string tempPlayer = string.Empty;
            for (int i = 0; i < Constant.MAX_CHAR; i++)
            {
                // Produces keys PLAYER_0 through PLAYER_{MAX_CHAR - 1}, all set to locked.
                tempPlayer = PLAYER + i.ToString();
                PlayerPrefs.SetInt(tempPlayer, 0);
            }
            tempPlayer = "PLAYER_0";
            // The same key PLAYER + "0" builds. Character 0 must start owned and selected, because
            // every other slot needs a lower index unlocked first.
            PlayerPrefs.SetInt(tempPlayer, 1);
            PlayerPrefs.SetInt(PLAYER_CRT, 0);
        }
    }

    public static void SetMusic(int value)
    {
        PlayerPrefs.SetInt(MUSIC, value);
    }

    public static int GetMusic()
    {
        return PlayerPrefs.GetInt(MUSIC);
    }

    public static void SetScore(int value)
    {
        int temp = GetScore();
        // Keeps only a best score: with 120 stored, SetScore(90) leaves 120 and SetScore(150)
        // stores 150.
        if (value > temp)
        {
            PlayerPrefs.SetInt(SCORE, value);
        }
    }

    public static int GetScore()
    {
        return PlayerPrefs.GetInt(SCORE);
    }

    public static void SetHelp(int value)
    {
        PlayerPrefs.SetInt(HELP, value);
    }

    public static int GetHelp()
    {
        return PlayerPrefs.GetInt(HELP);
    }

    public static void SetStar(int value)
    {
        PlayerPrefs.SetInt(STAR, value);
    }

    public static int GetStar()
    {
        return PlayerPrefs.GetInt(STAR);
    }

    // 0 = NOT_ACT
    // 1 = ACT
    public static void SetPlayer(int index, int value)
    {
        // Index 3 maps to the key "PLAYER_3".
        string temp = PLAYER + index.ToString();
        PlayerPrefs.SetInt(temp, value);
    }

    public static int GetPlayer(int index)
    {
        string temp = PLAYER + index.ToString();
        return PlayerPrefs.GetInt(temp);
    }

    public static void SetPlayerCrt(int index)
    {
        PlayerPrefs.SetInt(PLAYER_CRT, index);
    }

    public static int GetPlayerCrt()
    {
        return PlayerPrefs.GetInt(PLAYER_CRT);
    }

    public static void SetRewardCount(int index)
    {
        // The parameter is a count of rewards left, not an index; RewardVideo lowers it by one for
        // each finished video.
        PlayerPrefs.SetInt(REWARD_COUNT, index);
    }

    public static int GetRewardCount()
    {
        return PlayerPrefs.GetInt(REWARD_COUNT);
    }

    public static void SetLastTime(string str)
    {
        // Holds DateTime.ToBinary text written by RewardVideo, or "0" from the first-launch
        // defaults.
        PlayerPrefs.SetString(LAST_TIME, str);
    }

    public static string GetLastTime()
    {
        return PlayerPrefs.GetString(LAST_TIME);
    }

    public static int GetLastUnlock()
    {
        int i;
        int temp = 0;
        // Scans every slot and keeps the last owned index, so gaps don't matter: with 0, 1 and 4
        // owned it returns 4. It returns 0 when nothing is owned.
        for (i = 0; i < Constant.MAX_CHAR; i++)
        {
            if (UserRecord.GetPlayer(i) == 1)
            {
                temp = i;
            }
        }
        return temp;
    }
}
