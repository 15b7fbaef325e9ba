/*
 * Tests that drive the game through the same host calls a player would make: clicks, text commands
 * such as "touch HURDLE" or "back", and frame steps. They then check the loaded scene, the
 * UserRecord values, the Constant flags and the engine log. Each test gets a fresh engine and
 * reset static fields from the Play constructor, and Dispose fails the test on any logged error.
 * Tests run one at a time because they share that static state.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : Play
{
    [Fact]
    public void ShopOffersOnlyTheNextSlotAndRefusesALockedOne()
    {
        // The stars are set in the setup, after Home's Awakes and before its Starts, so the whole
        // Home scene runs with 20 stars.
        ToHome(() => UserRecord.SetStar(20));
        Click("Shop");
        Assert.Equal("slot_next", Sprite("Slot1"));
        Assert.True(Shown("Lock1"));
        // Host.Click is called directly here because it returns a refusal message, and the Click
        // helper would fail on any non-null result.
        Assert.Equal("Slot1 is locked", Host.Click("Slot1"));
        Assert.Equal("Slot3 is locked", Host.Click("Slot3"));
        // Stars still at 20 and player 1 still at 0 show that the refused clicks spent nothing and
        // granted nothing.
        Assert.Equal(20, UserRecord.GetStar());
        Assert.Equal(0, UserRecord.GetPlayer(1));
    }

    [Fact]
    public void RewardsRefillOnlyWhenUsedUpAndSixHoursPassed()
    {
        StartRun();
        Die();
        UserRecord.SetRewardCount(1);
        // The last time is stored as a DateTime.ToBinary string. Seven hours back passes six
        // hours, but one reward is still left, so the count stays 1.
        UserRecord.SetLastTime(DateTime.Now.AddHours(-7).ToBinary().ToString());
        Click("Retry");
        Frames(1);
        Assert.Equal(1, UserRecord.GetRewardCount());
        // The rewards are used up, but only five hours have passed, so the count stays 0 and no
        // reward button appears.
        UserRecord.SetRewardCount(0);
        UserRecord.SetLastTime(DateTime.Now.AddHours(-5).ToBinary().ToString());
        Click("Pause");
        Click("Home");
        Click("Play");
        Click("Tap");
        Die();
        Assert.Equal(0, UserRecord.GetRewardCount());
        Assert.False(Shown("RewardOne"));
    }

    [Fact]
    public void BackKeyBranches()
    {
        ToHome();
        Click("Shop");
        Run("back");
        Assert.Equal("HIDE", Trigger("ShopPanel"));
        // Forty frames let the HIDE transition finish before the shop flag is checked.
        Frames(40);
        Assert.False(Constant.SHOP_OPEN);
        Assert.Equal("Home", Scene);
        Click("Play");
        Frames(1);
        // While the help prompt is up, back does not start the game.
        Run("back");
        Assert.False(Constant.GAME_START);
        Assert.True(Shown("HelpPrompt"));
        Click("HelpBack");
        Click("Tap");
        Die();
        Click("Shop");
        // Back in the game-over shop returns to the game-over panel in Main, not to Home.
        Run("back");
        Assert.False(Constant.SHOP_OPEN);
        Assert.Equal("SHOW", Trigger("GameOverPanel"));
        Assert.Equal("Main", Scene);
        Click("Home");
        Frames(1);
        Click("Help");
        Frames(1);
        // Back on the tutorial help stays in Tutorial; once PlayTutorial is clicked, back leaves
        // to Main.
        Run("back");
        Assert.Equal("Tutorial", Scene);
        Click("PlayTutorial");
        Run("back");
        Assert.Equal("Main", Scene);
    }

    [Fact]
    public void EachRunStartsUnpausedWithTheShopClosed()
    {
        StartRun();
        Click("Pause");
        Click("Home");
        Frames(1);
        Click("Play");
        Frames(1);
        Click("Tap");
        // The second run must start unpaused, so back pauses it and sets timeScale to 0.
        Run("back");
        Assert.Equal(0f, Time.timeScale);
        Click("Resume");
        Die();
        Click("Shop");
        Click("Slot0");
        Frames(1);
        Click("Tap");
        Die();
        // After buying from the game-over shop and dying again, back goes Home, which shows the
        // shop flag was cleared.
        Run("back");
        Assert.Equal("Home", Scene);
    }

    [Fact]
    public void LeaderboardPostsNothingOfflineOrBeforeSignIn()
    {
        ToHome();
        UserRecord.SetScore(9);
        Run("offline");
        Click("Score");
        Assert.DoesNotContain(Log, l => l.StartsWith("score posted") || l.StartsWith("leaderboard shown"));
        // The app restarts mid-test, so the second case is offline from launch and then online
        // without a sign-in.
        Start();
        Run("offline");
        ToHome();
        Run("online");
        Click("Score");
        Assert.DoesNotContain(Log, l => l.StartsWith("score posted") || l.StartsWith("leaderboard shown"));
    }

    [Fact]
    public void LevelsRotateAndThePathRunsOneToNineThenOneThenRandom()
    {
        StartRun();
        Run("touch STAR");
        Run("touch START");
        Run("touch END");
        var ids = Enumerable.Range(0, 11).Select(i =>
        {
            Run("touch START");
            // Each START touch adds one block, and the rightmost active block is the newest one.
            return Pool().Where(b => b.isActive).OrderBy(b => b.transform.position.x).Last();
        }).ToList();
        Assert.Equal(new[] { 3, 4, 5, 6, 7, 8, 9, 1 }, ids.Take(8).Select(b => b.BlockId));
        // The ninth path block reuses the first pooled block and turns its STAR child back on.
        Assert.Same(Pool()[0], ids[7]);
        Assert.True(ids[7].transform.Cast<Transform>().Single(t => t.tag == "STAR").gameObject.activeSelf);
        Assert.All(ids.Skip(8), b => Assert.InRange(b.BlockId, 1, 24));
        foreach (int level in new[] { 2, 0 })
        {
            Click("Pause");
            Click("Home");
            Click("Play");
            Frames(1);
            Assert.Equal(level, Constant.GAME_LVL);
            Assert.StartsWith("Road" + level + "_", Pool()[0].name);
        }
    }

    [Fact]
    public void GameOverShowsTheNextCharacterOrItsPriceOrAllOwned()
    {
        StartRun();
        // Characters 1 to 7 are owned, so the next one is char8; 150 of 400 stars shows as
        // four-digit counts.
        for (int i = 1; i < 8; i++) UserRecord.SetPlayer(i, 1);
        UserRecord.SetStar(150);
        Die();
        Assert.Equal("0150/0400", Text("StarPrice"));
        Assert.Equal("char8", Sprite("NextHero"));
        UserRecord.SetStar(400);
        Click("Retry");
        Frames(1);
        Click("Tap");
        Die();
        Assert.Equal("Unlock Shadow", Text("StarPrice"));
        for (int i = 8; i < 16; i++) UserRecord.SetPlayer(i, 1);
        Click("Retry");
        Frames(1);
        Click("Tap");
        Die();
        Assert.Equal("PICK SHADOW", Text("StarPrice"));
    }

    [Fact]
    public void LeavingTheScreenPausesOnlyARunningGame()
    {
        ToHome();
        Click("Play");
        Frames(1);
        // A background event before Tap, and again after death, leaves the game unpaused.
        Run("background");
        Assert.False(Constant.PAUSE_FLAG);
        Click("HelpBack");
        Click("Tap");
        Die();
        Run("background");
        Assert.False(Constant.PAUSE_FLAG);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TutorialDeathReloadsWithoutPanelAndSkipGoesToMain()
    {
        ToHome();
        Click("Help");
        Frames(1);
        Click("PlayTutorial");
        Run("touch HURDLE");
        Frames(50);
        // A tutorial death reloads Tutorial, which shows as a second load entry in the log.
        Assert.Equal(2, Log.Count(l => l == "scene loaded: Tutorial"));
        Frames(1);
        Assert.False(Shown("HelpPanel"));
        Assert.True(Shown("Skip"));
        Frames(2);
        // The reloaded runner moves right without the help panel.
        Assert.True(Runner.velocity.x > 0f);
        Click("Skip");
        Assert.Equal("Main", Scene);
        Assert.Equal(Constant.GAME_MAIN, Constant.GAME_MODE);
    }
}
