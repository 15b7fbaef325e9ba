/*
 * Plays the game's jobs end to end through the Play base class. Each test drives scenes with
 * frames, button clicks and named run events, then checks scene names, texts, sprites, animator
 * triggers, sound counts, saved records and the log lines the stubs write. Saved progress goes
 * through UserRecord over the stub PlayerPrefs. Posted scores, opened URLs, shared intents and
 * quitting are checked as those log strings. Where a test counts frames, the stub's Time.deltaTime
 * is 0.02 s times timeScale, so 50 frames are one second of game time and a timeScale of 0 freezes
 * motion.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of ../shared/JOBS.md, played as a person plays it.</summary>
public class JobTests : Play
{
    /// <summary>
    /// Frames(100) is 2 s of game time, still inside the intro clip, which is on the screen under
    /// the name the stub player gives its texture. 60 more frames, 3.2 s in all, must have reached
    /// Home, and the video's log line comes before Home's.
    /// </summary>
    [Fact]
    public void Job01_IntroClipPlaysThenHomeLoads()
    {
        Frames(100);
        Assert.Equal("Intro", Scene);
        Assert.Equal("intro", Obj("Screen").GetComponent<RawImage>().texture.name);
        // One Video sound means the player sent its audio track to an audio source. The stub plays
        // target sources only in AudioSource output mode with that track enabled.
        Assert.Equal(1, Sounds("Video"));
        Frames(60);
        Assert.Equal("Home", Scene);
        Assert.True(Log.IndexOf("video playing: intro") < Log.IndexOf("scene loaded: Home"));
    }

    [Fact]
    public void Job02_FirstStartSeedsProgressAndLaterStartsKeepIt()
    {
        // GetTempFileName creates the file, so it is deleted at once. The stub PlayerPrefs then
        // finds no file, and the first start seeds defaults.
        string file = Path.GetTempFileName();
        File.Delete(file);
        Start(file);
        ToHome();
        // The fresh record holds music flag 0, and score, stars, reward count and current
        // character all 0. Last time is "0", and of characters 0 to 15 only 0 is owned (1).
        Assert.Equal(new[] { 0, 0, 0, 0, 0 }, new[] { UserRecord.GetMusic(), UserRecord.GetScore(), UserRecord.GetStar(), UserRecord.GetRewardCount(), UserRecord.GetPlayerCrt() });
        Assert.Equal("0", UserRecord.GetLastTime());
        Assert.Equal(1, UserRecord.GetPlayer(0));
        Assert.All(Enumerable.Range(1, 15), i => Assert.Equal(0, UserRecord.GetPlayer(i)));
        UserRecord.SetStar(42);
        // One Music click saves 1. The second Start re-reads the same file, so star 42 and music 1
        // survive; the file can be deleted before the asserts because the values are already in
        // memory.
        Click("Music");
        Start(file);
        ToHome();
        File.Delete(file);
        Assert.Equal(42, UserRecord.GetStar());
        Assert.Equal(1, UserRecord.GetMusic());
    }

    /// <summary>
    /// After one Music click BGM stops and the icon reads music_off, and while muted a Rate tap
    /// adds no BTN_TAP sound. Clicking Music again in Main plays the track and saves 0, so a music
    /// flag of 0 means on and 1 means off.
    /// </summary>
    [Fact]
    public void Job03_MusicButtonsSwitchTrackEffectsAndIcon()
    {
        ToHome();
        AudioSource bgm = Obj("BGM").GetComponent<AudioSource>();
        Assert.True(bgm.isPlaying);
        Assert.Contains(bgm.clip.name, new[] { "track1", "track2" });
        Click("Music");
        Frames(1);
        Assert.False(bgm.isPlaying);
        Assert.Equal("music_off", Sprite("Music"));
        int taps = Sounds("BTN_TAP");
        Click("Rate");
        Assert.Equal(taps, Sounds("BTN_TAP"));
        Click("Play");
        Frames(1);
        Click("Music");
        Frames(1);
        Assert.True(bgm.isPlaying);
        Assert.Equal("music_on", Sprite("Music"));
        Assert.Equal(0, UserRecord.GetMusic());
    }

    /// <summary>
    /// Play goes straight to Main in main mode with HELP_TUTO set.
    /// </summary>
    [Fact]
    public void Job04_PlayLoadsMainInMainMode()
    {
        ToHome();
        Click("Play");
        Assert.Equal("Main", Scene);
        Assert.Equal(Constant.GAME_MAIN, Constant.GAME_MODE);
        Assert.True(Constant.HELP_TUTO);
    }

    /// <summary>
    /// Help loads Tutorial showing HelpPanel but not Skip; Job23 shows Skip appearing once the
    /// tutorial run starts.
    /// </summary>
    [Fact]
    public void Job05_HelpLoadsTutorialWithItsPanel()
    {
        ToHome();
        Click("Help");
        Frames(1);
        Assert.Equal("Tutorial", Scene);
        Assert.True(Shown("HelpPanel"));
        Assert.False(Shown("Skip"));
    }

    /// <summary>
    /// Rate opens Constant.URL_RATE, seen through the stub's "url opened" log line.
    /// </summary>
    [Fact]
    public void Job06_RateOpensTheStorePage()
    {
        ToHome();
        Click("Rate");
        Assert.Contains("url opened: " + Constant.URL_RATE, Log);
    }

    /// <summary>
    /// The stub keeps the higher of the reported and stored score per board and lists board and
    /// score when shown, so saving 57 gives both lines with 57.
    /// </summary>
    [Fact]
    public void Job07_LeaderboardPostsBestScoreAndShowsBoard()
    {
        ToHome();
        UserRecord.SetScore(57);
        Click("Score");
        Assert.Contains("score posted: LEADERBOARD_ID 57", Log);
        Assert.Contains("leaderboard shown: LEADERBOARD_ID 57", Log);
    }

    /// <summary>
    /// Each of keys 1 to 5 posts its achievement at 100, and the shown list names all five ids at
    /// 100.
    /// </summary>
    [Fact]
    public void Job08_AchievementsPostAndShow()
    {
        ToHome();
        for (int key = 1; key <= 5; key++) LeaderBoard.instance.PostAchievement(key);
        LeaderBoard.instance.ShowAchievement();
        for (int key = 1; key <= 5; key++) Assert.Contains("achievement posted: ACHIEVEMENT_" + key + "_ID 100", Log);
        Assert.Contains("achievements shown: ACHIEVEMENT_1_ID 100, ACHIEVEMENT_2_ID 100, ACHIEVEMENT_3_ID 100, ACHIEVEMENT_4_ID 100, ACHIEVEMENT_5_ID 100", Log);
    }

    /// <summary>
    /// Starts with 130 stars. After ShopBack and a second Shop click the panel's last trigger is
    /// HIDE. The ShopHome image is still enabled 33 frames later and off by frame 37, so it goes
    /// off between 0.66 s and 0.74 s of game time.
    /// </summary>
    [Fact]
    public void Job09_HomeShopOpensClosesAndSells()
    {
        ToHome(() => UserRecord.SetStar(130));
        Click("Shop");
        Assert.Equal("SHOW", Trigger("ShopPanel"));
        Assert.True(Obj("ShopHome").GetComponent<Image>().enabled);
        Click("ShopBack");
        Click("Shop");
        Assert.Equal("HIDE", Trigger("ShopPanel"));
        Frames(33);
        Assert.True(Obj("ShopHome").GetComponent<Image>().enabled);
        Frames(4);
        Assert.False(Obj("ShopHome").GetComponent<Image>().enabled);
        // Character 0 is current (TAKEN), character 1 costs 025 and slot 2 is locked. Buying slot
        // 1 takes 25 of 130, leaving 105 shown as "0105", and makes it current. Picking the owned
        // slot 0 then starts Main.
        Click("Shop");
        Assert.Equal("TAKEN", Text("Label0"));
        Assert.Equal("025", Text("Price1"));
        Assert.Equal("slot_locked", Sprite("Slot2"));
        Click("Slot1");
        Assert.Equal(105, UserRecord.GetStar());
        Assert.Equal(1, UserRecord.GetPlayerCrt());
        Assert.Equal("TAKEN", Text("Label1"));
        Assert.Equal("PICK ME", Text("Label0"));
        Assert.Equal("0105", Text("ShopStars"));
        Click("Slot0");
        Assert.Equal("Main", Scene);
        Assert.Equal(0, UserRecord.GetPlayerCrt());
    }

    /// <summary>
    /// Touching a hurdle once the run has started leaves it going: after 40 frames there is no game
    /// over, no DIE sound and the x speed is still 20.
    /// </summary>
    [Fact]
    public void Job10_NoDeathToggleMakesHurdlesHarmless()
    {
        ToHome();
        Assert.Null(Host.Toggle("NoDeath"));
        Click("Play");
        Frames(1);
        Click("HelpBack");
        Click("Tap");
        Run("touch HURDLE");
        Frames(40);
        Assert.False(Constant.GAME_OVER);
        Assert.Equal(0, Sounds("DIE"));
        Assert.Equal(20f, Runner.velocity.x);
    }

    /// <summary>
    /// On the first Play, HelpPrompt hides Tap until it is dismissed. WatchTutorial goes to
    /// Tutorial, and after Back the prompt is gone and Tap is shown. Five frames after Tap the
    /// runner has moved right.
    /// </summary>
    [Fact]
    public void Job11_FirstRunPromptDismissedOrTutorialWatched()
    {
        ToHome();
        Click("Play");
        Frames(1);
        Assert.True(Shown("HelpPrompt"));
        Assert.False(Shown("Tap"));
        Click("WatchTutorial");
        Frames(1);
        Assert.Equal("Tutorial", Scene);
        Assert.True(Shown("HelpPanel"));
        Click("Back");
        Frames(1);
        Assert.False(Shown("HelpPrompt"));
        Assert.True(Shown("Tap"));
        Click("Tap");
        Frames(5);
        Assert.True(Runner.transform.position.x > 0f);
    }

    /// <summary>
    /// Running velocity is (20, -20). Holding the press freezes both runner x and score over 10
    /// frames. Release restores (20, -20) at once, and the next frame moves the runner on.
    /// </summary>
    [Fact]
    public void Job12_RunMovesScoresAndHoldsWhilePressed()
    {
        StartRun();
        Frames(10);
        Assert.Equal(new Vector2(20f, -20f), Runner.velocity);
        // The label is the float score formatted "0000", which rounds, so for example 1.95 reads
        // "0002".
        Assert.Equal(Constant.SCORE.ToString("0000"), Text("Score"));
        Assert.True(Constant.SCORE > 1.9f);
        Run("press");
        float x = Runner.transform.position.x, score = Constant.SCORE;
        Frames(10);
        Assert.Equal(x, Runner.transform.position.x);
        Assert.Equal(score, Constant.SCORE);
        Run("release");
        Assert.Equal(new Vector2(20f, -20f), Runner.velocity);
        Frames(1);
        Assert.True(Runner.transform.position.x > x);
    }

    /// <summary>
    /// The pool has 72 blocks, three per id: BlockId is index/3+1, so indexes 0-2 are id 1, 3-5 are
    /// id 2 and 69-71 are id 24. Level 1 places a Road1_ block first at x 25.5. Touching START puts
    /// an id-2 block at 51, one 25.5 step further, and touching END deactivates the first block.
    /// </summary>
    [Fact]
    public void Job13_TrackPlacesPooledSegmentsAndFreesPassedOnes()
    {
        StartRun();
        Block[] pool = Pool();
        Assert.Equal(72, pool.Length);
        Assert.All(pool, b => Assert.Equal(b.BlockId, Array.IndexOf(pool, b) / 3 + 1));
        Assert.Equal(1, Constant.GAME_LVL);
        Assert.StartsWith("Road1_", pool[0].name);
        Assert.Equal(25.5f, pool[0].transform.position.x);
        Run("touch START");
        Block second = pool.Single(b => b.isActive && b.BlockId == 2);
        Assert.Equal(51f, second.transform.position.x);
        Run("touch END");
        Assert.False(pool[0].isActive);
        Assert.False(pool[0].gameObject.activeSelf);
    }

    /// <summary>
    /// The star's collider leaves the scene's collider list, the count reads "0001" with one STAR
    /// sound, and the burst is gone after 101 frames, 2.02 s.
    /// </summary>
    [Fact]
    public void Job14_StarHidesBurstsCountsAndSounds()
    {
        StartRun();
        Run("touch STAR");
        Assert.DoesNotContain(Engine.Find<Collider2D>(), c => c.tag == "STAR");
        Assert.Equal("0001", Text("Stars"));
        Assert.Equal(1, Sounds("STAR"));
        Assert.True(Shown("StarBurst"));
        Frames(101);
        Assert.False(Shown("StarBurst"));
    }

    /// <summary>
    /// Velocities traced: a belt while descending gives (28, -28), and UP turns the run to a climb
    /// of (20, 20). After START a belt gives (28, 28), pressing then gives (4, 4), and DOWN returns
    /// to (20, -20). A bump plays MOVING_PLATE once.
    /// </summary>
    [Fact]
    public void Job15_GatesBeltsAndPlates()
    {
        StartRun();
        Run("touch BALT");
        Frames(1);
        Assert.Equal(new Vector2(28f, -28f), Runner.velocity);
        Run("touch UP");
        Frames(1);
        Assert.Equal(new Vector2(20f, 20f), Runner.velocity);
        Run("touch START");
        Run("touch BALT");
        Frames(1);
        Assert.Equal(new Vector2(28f, 28f), Runner.velocity);
        Run("press");
        Frames(1);
        Assert.Equal(new Vector2(4f, 4f), Runner.velocity);
        Run("release");
        Run("touch DOWN");
        Frames(1);
        Assert.Equal(new Vector2(20f, -20f), Runner.velocity);
        Run("bump");
        Assert.Equal(1, Sounds("MOVING_PLATE"));
    }

    /// <summary>
    /// After 60 frames of running and one star, a hurdle kills: one DIE sound, Dead0 shown and
    /// Body0 hidden. GameOver appears on the 24th frame after, not the 23rd, with the HUD score
    /// hidden.
    /// </summary>
    [Fact]
    public void Job16_GameOverTalliesScoresStarsAndNextCharacter()
    {
        StartRun();
        Frames(60);
        Run("touch STAR");
        Run("touch HURDLE");
        Assert.Equal(1, Sounds("DIE"));
        Assert.True(Shown("Dead0"));
        Assert.False(Shown("Body0"));
        Frames(23);
        Assert.False(Shown("GameOver"));
        Frames(1);
        Assert.True(Shown("GameOver"));
        Assert.False(Shown("HudScore"));
        // The loop samples FinalScore and BestScore every frame for 80 frames. The largest values
        // seen must equal the saved score, which is at least 10, so the count-up never passes it,
        // and both labels end at it in "0000" form.
        int score = UserRecord.GetScore(), highest = 0, best = 0;
        Assert.True(score >= 10);
        for (int i = 0; i < 80; i++)
        {
            Frames(1);
            highest = Math.Max(highest, int.Parse(Text("FinalScore")));
            if (Shown("BestScore")) best = Math.Max(best, int.Parse(Text("BestScore")));
        }
        Assert.Equal(score, highest);
        Assert.Equal(score, best);
        Assert.Equal(score.ToString("0000"), Text("FinalScore"));
        Assert.Equal(score.ToString("0000"), Text("BestScore"));
        // With one star, "0001/0025" shows stars against the next character's price, and the next
        // hero sprite is char1.
        Assert.Equal(1, UserRecord.GetStar());
        Assert.Equal("0001/0025", Text("StarPrice"));
        Assert.Equal("char1", Sprite("NextHero"));
    }

    /// <summary>
    /// Pause sets timeScale 0, so the stub's deltaTime is 0.02 × 0 = 0 and ten frames leave x
    /// unchanged. Resume restores 1, and a "background" run event pauses again.
    /// </summary>
    [Fact]
    public void Job17_PauseStopsTimeAndLeavingTheScreenPauses()
    {
        StartRun();
        Frames(2);
        Click("Pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown("PausePanel"));
        float x = Runner.transform.position.x;
        Frames(10);
        Assert.Equal(x, Runner.transform.position.x);
        Click("Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("PausePanel"));
        Run("background");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Constant.PAUSE_FLAG);
    }

    /// <summary>
    /// Retry loads Main a second time, with Tap shown and layer 0 drawn from the current background
    /// set. Home from the pause panel loads Home and puts timeScale back from 0 to 1.
    /// </summary>
    [Fact]
    public void Job18_RetryReloadsMainAndHomeRestoresTime()
    {
        StartRun();
        Die();
        Click("Retry");
        Frames(1);
        Assert.Equal(2, Log.Count(l => l == "scene loaded: Main"));
        Assert.True(Shown("Tap"));
        Assert.Equal("bg" + Constant.BG_INDEX + "_layer0", Obj("Layer0").GetComponent<Renderer>().material.mainTexture.name);
        Click("Tap");
        Click("Pause");
        Click("Home");
        Assert.Equal("Home", Scene);
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>
    /// With 30 stars, slot 1 costs 25 and leaves 5. The shop shows over a hidden game-over panel,
    /// and ShopBack shows it again with the price now "0005/0100" for the next character. Picking
    /// slot 0 loads Main a second time.
    /// </summary>
    [Fact]
    public void Job19_GameOverShopBuysPicksAndUpdatesPrice()
    {
        StartRun();
        Die();
        UserRecord.SetStar(30);
        Click("Shop");
        Assert.Equal("SHOW", Trigger("ShopPanel"));
        Assert.Equal("HIDE", Trigger("GameOverPanel"));
        Click("Slot1");
        Assert.Equal(5, UserRecord.GetStar());
        Assert.Equal(1, UserRecord.GetPlayerCrt());
        Assert.Equal("TAKEN", Text("Label1"));
        Click("ShopBack");
        Assert.Equal("0005/0100", Text("StarPrice"));
        Assert.Equal("SHOW", Trigger("GameOverPanel"));
        Click("Shop");
        Click("Slot0");
        Assert.Equal(0, UserRecord.GetPlayerCrt());
        Assert.Equal(2, Log.Count(l => l == "scene loaded: Main"));
    }

    /// <summary>
    /// The banner sprite and the URL it opens are both chosen by Constant.BANNER_COUNT.
    /// </summary>
    [Fact]
    public void Job20_BannerShowsAndOpensItsStorePage()
    {
        StartRun();
        Assert.Equal("banner" + Constant.BANNER_COUNT, Sprite("Banner"));
        Click("Banner");
        Assert.Contains("url opened: " + Constant.URL_BANNER[Constant.BANNER_COUNT], Log);
    }

    /// <summary>
    /// The expected line follows the stub: action, type, then each extra as key=value, the keys
    /// being the Intent constants that GetStatic returns.
    /// </summary>
    [Fact]
    public void Job21_ShareSendsTheAndroidIntent()
    {
        StartRun();
        Die();
        Click("Share");
        Assert.Contains("share started: android.intent.action.SEND text/plain android.intent.extra.SUBJECT=" + Constant.STR_SHARE
            + " android.intent.extra.TEXT=" + Constant.URL_RATE, Log);
    }

    /// <summary>
    /// Three reward views pay 20, 10, then 5 stars, after which the button hides and a last time is
    /// stored. Backdating it 26 hours as DateTime.ToBinary text and retrying leaves the reward
    /// count at 3.
    /// </summary>
    [Fact]
    public void Job22_RewardVideosPayThenWaitSixHours()
    {
        StartRun();
        Die();
        int stars = UserRecord.GetStar();
        foreach (int paid in new[] { 20, 10, 5 })
        {
            Click("RewardOne");
            Assert.Equal(stars += paid, UserRecord.GetStar());
            Assert.Equal(paid + " STAR ADDED SUCCESSFULLY", Text("RewardMsg"));
        }
        Assert.Equal(stars.ToString("0000"), Text("ShopStars"));
        Assert.False(Shown("RewardOne"));
        Assert.NotEqual("0", UserRecord.GetLastTime());
        UserRecord.SetLastTime(DateTime.Now.AddHours(-26).ToBinary().ToString());
        Click("Retry");
        Frames(1);
        Assert.Equal(3, UserRecord.GetRewardCount());
    }

    /// <summary>
    /// In the tutorial the runner is moving with Skip shown after 5 frames. Touching DONE shows
    /// Play and hides Skip and the hint. 25 frames later the runner has stopped and the trail's
    /// particle system is stopped, and Play then loads Main.
    /// </summary>
    [Fact]
    public void Job23_TutorialRunsToDone()
    {
        ToHome();
        Click("Help");
        Frames(1);
        Click("PlayTutorial");
        Frames(5);
        Assert.True(Runner.velocity.x > 0f);
        Assert.True(Shown("Skip"));
        Run("touch DONE");
        Assert.True(Shown("Play"));
        Assert.False(Shown("Skip"));
        Assert.False(Shown("TouchHint"));
        Frames(25);
        Assert.Equal(Vector2.zero, Runner.velocity);
        Assert.False(Obj("Trail").GetComponent<ParticleSystem>().isPlaying);
        Click("Play");
        Assert.Equal("Main", Scene);
    }

    /// <summary>
    /// The back key acts by state: the first press before the start begins the run, the next pauses
    /// and the next resumes. After death it goes to Home, and on Home it quits, seen as the stub's
    /// "quit" log line.
    /// </summary>
    [Fact]
    public void Job24_BackKeyInEachScene()
    {
        ToHome();
        Click("Play");
        Frames(1);
        Click("HelpBack");
        Run("back");
        Assert.True(Constant.GAME_START);
        Run("back");
        Assert.True(Constant.PAUSE_FLAG);
        Run("back");
        Assert.False(Constant.PAUSE_FLAG);
        Die();
        Run("back");
        Assert.Equal("Home", Scene);
        Frames(1);
        Run("back");
        Assert.Contains("quit", Log);
    }

    /// <summary>
    /// Camera x stays at runner x + 6. CameraEffect(true) eases the size to 5 and
    /// CameraEffect(false) back to 4, each within 70 frames (1.4 s). After a hurdle the camera x
    /// holds still.
    /// </summary>
    [Fact]
    public void Job25_CameraFollowsRunnerAndEasesSize()
    {
        StartRun();
        Frames(5);
        Camera camera = Obj("Main Camera").GetComponent<Camera>();
        Assert.Equal(Runner.transform.position.x + 6f, camera.transform.position.x);
        CameraFollow.instance.CameraEffect(true);
        Frames(70);
        Assert.Equal(5f, camera.orthographicSize);
        CameraFollow.instance.CameraEffect(false);
        Frames(70);
        Assert.Equal(4f, camera.orthographicSize);
        Run("touch HURDLE");
        float held = camera.transform.position.x;
        Frames(5);
        Assert.Equal(held, camera.transform.position.x);
    }

    /// <summary>
    /// Home and Main share Constant.BG_INDEX. Home's layers scroll at once, but Main's layer 0
    /// stays at offset 0 until Tap. The loop loads Tutorial directly with each set 0-2 and checks
    /// its mist and layer 2 art.
    /// </summary>
    [Fact]
    public void Job26_BackgroundSetAndScrollingLayers()
    {
        ToHome();
        int set = Constant.BG_INDEX;
        Assert.Equal("bg" + set + "_layer3", Obj("Layer3").GetComponent<Renderer>().material.mainTexture.name);
        Assert.True(Shown("Mist" + set));
        Material home = Obj("Layer0").GetComponent<Renderer>().material;
        float before = home.mainTextureOffset.x;
        Frames(5);
        Assert.True(home.mainTextureOffset.x > before);
        Click("Play");
        Frames(1);
        Click("HelpBack");
        Assert.Equal(set, Constant.BG_INDEX);
        Material main = Obj("Layer0").GetComponent<Renderer>().material;
        Frames(5);
        Assert.Equal(0f, main.mainTextureOffset.x);
        Click("Tap");
        Frames(5);
        Assert.True(main.mainTextureOffset.x > 0f);
        for (int other = 0; other < 3; other++)
        {
            Constant.BG_INDEX = other;
            Engine.Load("Tutorial");
            Frames(1);
            Assert.True(Shown("Mist" + other));
            Assert.Equal("bg" + other + "_layer2", Obj("Layer2").GetComponent<Renderer>().material.mainTexture.name);
        }
    }

    /// <summary>
    /// Each frame the first block's Rotator turns +10°, its child stays at 0° world rotation, and
    /// the arrow cycles arrow0 to arrow3 and back. (new − old + 360) % 360 undoes wraparound: going
    /// from 355 to 5 gives 10. The Mover is 1 higher after 20 frames (i == 19) and dips below 0
    /// later.
    /// </summary>
    [Fact]
    public void Job27_PiecesAnimateTurnMoveAndStayUpright()
    {
        StartRun();
        Run("touch START");
        GameObject first = Pool()[0].gameObject;
        Transform rotator = first.transform.Cast<Transform>().First(t => t.name == "Rotator");
        Transform mover = first.transform.Cast<Transform>().First(t => t.name == "Mover");
        SpriteRenderer arrow = first.transform.Cast<Transform>().First(t => t.name == "Arrow").GetComponent<SpriteRenderer>();
        var shown = new System.Collections.Generic.List<string>();
        float y = mover.localPosition.y, lowest = y;
        for (int i = 0; i < 200; i++)
        {
            float angle = rotator.rotation.eulerAngles.z;
            Frames(1);
            Assert.Equal(10f, (rotator.rotation.eulerAngles.z - angle + 360f) % 360f, 2);
            Assert.Equal(0f, rotator.GetChild(0).rotation.eulerAngles.z, 2);
            if (shown.LastOrDefault() != arrow.sprite.name) shown.Add(arrow.sprite.name);
            lowest = Math.Min(lowest, mover.localPosition.y);
            if (i == 19) Assert.Equal(y + 1f, mover.localPosition.y, 2);
        }
        Assert.Equal(new[] { "arrow0", "arrow1", "arrow2", "arrow3", "arrow0" }, shown.Take(5));
        Assert.True(lowest < 0f);
        // The id-2 block turns the other way. A turn of -10° a frame reads as 350 after the wrap:
        // 20 to 10 gives (10 − 20 + 360) % 360 = 350.
        Transform clockwise = Pool().First(b => b.isActive && b.BlockId == 2).transform.Cast<Transform>().First(t => t.name == "Rotator");
        float turned = clockwise.rotation.eulerAngles.z;
        Frames(1);
        Assert.Equal(350f, (clockwise.rotation.eulerAngles.z - turned + 360f) % 360f, 2);
    }
}
