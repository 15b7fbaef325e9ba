using UnityEngine;

public class LeaderBoard : MonoBehaviour
{
    public static LeaderBoard instance;

    string str = string.Empty;
    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(transform.gameObject);
    }
    void ProcessAuthentication(bool success)
    {
        if (success)
        {
        }
    }

    // Use this for initialization
    void Start()
    {
        Login();
    }

    public void Login()
    {
#if UNITY_ANDROID
        LoginAndroid();
#endif
    }

    public void PostScore()
    {
#if UNITY_ANDROID
        PostScoreAndroid();
#endif
    }

    public void PostAchievement(int key)
    {
#if UNITY_ANDROID
        string id = GetKeyAndroid(key);
        PostAchievementAndroid(id, key);
#endif
    }

    public void ShowAchievement()
    {
#if UNITY_ANDROID
        ShowAchievementAndroid();
#endif
    }

    public void ShowLeaderBoard()
    {
        PostScore();
#if UNITY_ANDROID
        ShowLeaderBoardAndroid();
#endif
    }

    string GetKeyAndroid(int key)
    {
        string id = string.Empty;
#if UNITY_ANDROID
        switch (key)
        {
            case 1: id = GoogleIds.achievement_1; break;
            case 2: id = GoogleIds.achievement_2; break;
            case 3: id = GoogleIds.achievement_3; break;
            case 4: id = GoogleIds.achievement_4; break;
            case 5: id = GoogleIds.achievement_5; break;
        }
#endif
        return id;
    }


	//============================= 안드로이드 개발시 사용하는 코드
    void LoginAndroid()
    {
        if (IsConnection())
        {
            GooglePlayGames.PlayGamesPlatform.Activate();
            Social.localUser.Authenticate((bool success) =>
                {
                });
        }
    }

    void PostScoreAndroid()
    {
        if (IsConnection())
        {
            Social.ReportScore(UserRecord.GetScore(), GoogleIds.leaderboard_monster_breakout, (bool success) =>
            {
            });
        }
    }

    void PostAchievementAndroid(string id, int key)
    {
        if (IsConnection())
        {
            Social.ReportProgress(id, 100, (bool success) => {
                if (success)
                {
                }
            });
        }
    }

    //리더보드 열기
    void ShowLeaderBoardAndroid()
    {
        if (IsConnection())
        {
            PostScore();
            Social.ShowLeaderboardUI();
        }
    }
    // 업적 열기
    void ShowAchievementAndroid()
    {
        if (IsConnection())
        {
            Social.ShowAchievementsUI();
        }
    }

    internal bool IsConnection()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            return true;
        }
        return false;
    }
}
