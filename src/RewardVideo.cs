/*
 * Rewarded ads: Start initializes Unity Ads with the game ID, and ShowVideo plays the
 * "rewardedVideo" placement. Only a Finished result grants stars. The grant spends one reward,
 * updates the star counts shown in Shop and GameEvent, and plays a confirmation animation. When
 * the last reward is spent, the current time is saved to start the waiting period.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class RewardVideo : MonoBehaviour 
{
    public GameObject tempMsg;
    private Animator temp;

    string ID = "YOUR_UNITY_ADS_GAME_ID";

    // Use this for initialization
    void Start () 
    {
        temp = tempMsg.GetComponent<Animator>();
        Advertisement.Initialize(ID);
	}

    public void ShowVideo()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;

        Advertisement.Show("rewardedVideo", options);
    }

    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            // The remaining reward count selects the amount: with 3 rewards left it reads
            // REWARD[2]. The count must be at least 1 here, or the index becomes -1.
            int count = Constant.REWARD[(UserRecord.GetRewardCount() - 1)];
            UserRecord.SetRewardCount(UserRecord.GetRewardCount() - 1);
            UserRecord.SetStar(UserRecord.GetStar() + count);
            // Shop.instance is assigned in Shop.Start, so this step needs a Shop that has already
            // started.
            Shop.instance.SetStar();
            GameEvent.instance.SetStar();
            temp.GetComponent<Text>().text = count + " STAR ADDED SUCCESSFULLY";
            temp.SetTrigger("SHOW");
            if (UserRecord.GetRewardCount() <= 0)
            { // WAITING MODE
                // The time is stored as DateTime.ToBinary text, so it can be parsed back with
                // long.Parse and DateTime.FromBinary to measure the wait.
                UserRecord.SetLastTime(System.DateTime.Now.ToBinary().ToString());
            }
            GameEvent.instance.RewardBtnLogic();
            GameEvent.instance.SetStarLogic();
        }
    }
}
