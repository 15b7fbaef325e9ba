// The four scenes, built in code as the engine's scene files would hold them: every object and field
// that the scripts read, blank named placeholder art, and each button wired to the method it stands for.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Video;

public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene("Intro", Intro);
        Engine.AddScene("Home", Home);
        Engine.AddScene("Main", MainScene);
        Engine.AddScene("Tutorial", Tutorial);
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged", float x = 0f, float y = 0f)
    {
        var g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, 0f);
        g.SetActive(active);
        return g;
    }

    static Sprite Art(string name) { return new Sprite { name = name, texture = new Texture2D { name = name } }; }

    static Sprite[] Arts(int count, Func<int, string> name) { return Enumerable.Range(0, count).Select(i => Art(name(i))).ToArray(); }

    static Sprite[] Arts(params string[] names) { return names.Select(Art).ToArray(); }

    static GameObject Btn(string name, GameObject parent, UnityAction onClick, bool active = true)
    {
        GameObject g = Obj(name, parent, active);
        g.AddComponent<Image>().sprite = Art("button_" + name.ToLowerInvariant());
        g.AddComponent<Button>().onClick.AddListener(onClick);
        return g;
    }

    static Text Txt(string name, GameObject parent, string text = "", bool active = true)
    {
        Text t = Obj(name, parent, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static GameObject Trigger(string name, GameObject parent, string tag, float x, float y = 0f)
    {
        GameObject g = Obj(name, parent, true, tag, x, y);
        g.AddComponent<Collider2D>().isTrigger = true;
        return g;
    }

    static void Intro()
    {
        RawImage screen = Obj("Screen").AddComponent<RawImage>();
        StreamVideo video = Obj("Video").AddComponent<StreamVideo>();
        video.image = screen;
        video.videoToPlay = new VideoClip { name = "intro", length = 3.0 };
    }

    static void Home()
    {
        GameObject sound = Obj("SoundManager");
        SoundManager manager = sound.AddComponent<SoundManager>();
        Func<string, AudioSource> source = n => Obj(n, sound).AddComponent<AudioSource>();
        manager.BGM = source("BGM");
        manager.BTN_TAP = source("BTN_TAP");
        manager.DIE = source("DIE");
        manager.STOP = source("STOP");
        manager.STAR = source("STAR");
        manager.MOVING_PLATE = source("MOVING_PLATE");
        manager.tempBGM = new[] { new AudioClip { name = "track1" }, new AudioClip { name = "track2" } };
        Obj("AndroidBackButton").AddComponent<AndroidBackButton>();
        Obj("LeaderBoard").AddComponent<LeaderBoard>();
        Obj("UserRecord").AddComponent<UserRecord>();
        Background(true);

        GameObject canvas = Obj("Canvas");
        HomeEvent home = canvas.AddComponent<HomeEvent>();
        Btn("Play", canvas, home.BtnPlay);
        Btn("Help", canvas, home.BtnHelp);
        Btn("Rate", canvas, home.BtnRate);
        Btn("Score", canvas, home.BtnScore);
        home.btnMusic = Btn("Music", canvas, home.BtnMusic);
        home.spriteMusic = Arts("music_on", "music_off");
        home.tempBtn = Obj("NoDeath", canvas).AddComponent<Toggle>();
        home.tempBtn.onValueChanged.AddListener(on => home.BtnDie());
        Btn("Shop", canvas, home.BtnShop);

        GameObject shop = Obj("ShopHome", canvas);
        shop.AddComponent<Image>().enabled = false;
        home.tempShop = shop.transform;
        GameObject panel = Obj("ShopPanel", shop);
        panel.AddComponent<Animator>();
        Btn("ShopBack", panel, home.BtnShopBack);
        ShopHome shopHome = shop.AddComponent<ShopHome>();
        shopHome.textStar = Txt("ShopStars", panel);
        shopHome.shopItem = Slots(panel, i => shopHome.BtnBuy(i), out shopHome.tempContent);
        shopHome.spriteUnlockChar = Arts(16, i => "char" + i);
        shopHome.spriteBtn = Arts("slot_locked", "slot_next", "slot_owned", "slot_taken");
    }

    /// <summary>Sixteen slots: an image and button, then price text, label text and the character with its lock.</summary>
    static GameObject[] Slots(GameObject panel, Action<int> buy, out GameObject content)
    {
        content = Obj("Content", panel);
        var slots = new GameObject[16];
        for (int i = 0; i < 16; i++)
        {
            int index = i;
            slots[i] = Btn("Slot" + i, content, () => buy(index));
            Txt("Price" + i, slots[i]);
            Txt("Label" + i, slots[i]);
            GameObject character = Obj("Char" + i, slots[i]);
            character.AddComponent<Image>();
            Obj("Lock" + i, character).AddComponent<Image>().sprite = Art("lock");
        }
        return slots;
    }

    /// <summary>Four scrolling layers at children 0 to 3, the three mists at 4 to 6.</summary>
    static void Background(bool home)
    {
        GameObject bg = Obj("Background");
        BgLogic logic = bg.AddComponent<BgLogic>();
        logic.spriteBg = Arts(12, i => "bg" + i / 4 + "_layer" + i % 4);
        logic.layer = new Material[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject layer = Obj("Layer" + i, bg);
            logic.layer[i] = new Material { name = "layer" + i };
            layer.AddComponent<Renderer>().material = logic.layer[i];
            ScrollBackground scroll = layer.AddComponent<ScrollBackground>();
            scroll.speed = 0.05f * (i + 1);
            scroll.isHome = home;
        }
        for (int i = 0; i < 3; i++) Obj("Mist" + i, bg, false);
    }

    /// <summary>The 16 runners, one enabled by PlayerManager, and the camera that follows it.</summary>
    static void Runners()
    {
        GameObject players = Obj("Players");
        PlayerManager manager = players.AddComponent<PlayerManager>();
        manager.isPlayerSet = true;
        manager.tempPlayer = new GameObject[16];
        GameObject burst = Engine.Asset(Obj("StarBurst"));
        burst.AddComponent<ParticleSystem>();
        for (int i = 0; i < 16; i++)
        {
            GameObject runner = Obj("Runner" + i, players, false, "PLAYER", 0f, -2f);
            runner.AddComponent<Rigidbody2D>();
            runner.AddComponent<Collider2D>();
            runner.AddComponent<Player>().prefabStar = burst;
            GameObject body = Obj("Body" + i, runner);
            body.AddComponent<SpriteRenderer>().sprite = Art("runner" + i);
            body.AddComponent<Animator>();
            Obj("Trail", body).AddComponent<ParticleSystem>();
            Obj("Dead" + i, runner, false).AddComponent<SpriteRenderer>().sprite = Art("dead" + i);
            manager.tempPlayer[i] = runner;
        }
        GameObject camera = Obj("Main Camera");
        camera.AddComponent<Camera>().orthographicSize = 4f;
        camera.AddComponent<CameraFollow>().offset = new Vector3(6f, 0f, -10f);
    }

    /// <summary>One level's 25 road prefabs, Block ids 0 to 24, each with a Start, an End, a star, a hurdle and pieces.</summary>
    static GameObject[] Roads(int level)
    {
        var roads = new GameObject[25];
        for (int id = 0; id < 25; id++)
        {
            GameObject road = Obj("Road" + level + "_" + id, null, false);
            road.AddComponent<Block>().BlockId = id;
            Trigger("Start", road, "START", 2f).AddComponent<Point>();
            Trigger("End", road, "END", 25f);
            Trigger("Star", road, "STAR", 8f, 1f);
            Trigger("Hurdle", road, "HURDLE", 12f);
            Trigger("GateUp", road, "UP", 14f);
            Trigger("GateDown", road, "DOWN", 18f);
            Trigger("Belt", road, "BALT", 20f);
            GameObject plate = Obj("Plate", road, true, "Untagged", 16f);
            plate.AddComponent<Collider2D>();
            plate.AddComponent<MovingPlate>();
            GameObject arrow = Obj("Arrow", road, true, "Untagged", 6f, 2f);
            arrow.AddComponent<SpriteRenderer>().sprite = Art("arrow0");
            arrow.AddComponent<ArrowAnimation>();
            GameObject rotator = Obj("Rotator", road, true, "Untagged", 10f, 3f);
            rotator.AddComponent<Rotate>().isClock = id % 2 == 0;
            Obj("Upright", rotator).AddComponent<FixRotation>();
            Obj("Mover", road, true, "Untagged", 22f, 3f).AddComponent<UpDown>().isDown = id % 2 == 1;
            roads[id] = Engine.Asset(road);
        }
        return roads;
    }

    static void MainScene()
    {
        Background(false);
        Runners();
        GameController controller = Obj("GameController").AddComponent<GameController>();
        controller.roadBlockOne = Roads(0);
        controller.roadBlockTwo = Roads(1);
        controller.roadBlockThree = Roads(2);
        controller.arrow = Arts(4, i => "arrow" + i);
        GameObject bound = Obj("EndBound", null, true, "Untagged", -20f);
        bound.AddComponent<Collider2D>().isTrigger = true;
        bound.AddComponent<EndBound>();

        GameObject canvas = Obj("Canvas");
        GameEvent game = canvas.AddComponent<GameEvent>();
        GameObject hudScore = Obj("HudScore", canvas);
        game.tempScore = Txt("Score", hudScore, "0000");
        GameObject hudStar = Obj("HudStar", canvas);
        game.tempStar = Txt("Stars", hudStar, "0000");
        game.btnTap = Btn("Tap", canvas, game.BtnTap);
        game.btnPause = Btn("Pause", canvas, game.BtnPause);
        game.btnMusic = Btn("Music", canvas, game.BtnMusic);
        game.spriteMusic = Arts("music_on", "music_off");
        game.tempTouch = Txt("TouchHint", canvas, "HOLD TO STOP", false).gameObject;
        game.tempHelp = Obj("HelpPrompt", canvas, false);
        Btn("HelpBack", game.tempHelp, game.BtnHelpBack);
        Btn("WatchTutorial", game.tempHelp, game.BtnWatchTuto);
        game.tempBanner = Btn("Banner", canvas, game.BtnPolyDrive).GetComponent<Image>();
        game.spriteBanner = Arts("banner0", "banner1");

        game.tempPause = Obj("PausePanel", canvas, false);
        Btn("Resume", game.tempPause, game.BtnResume);
        Btn("Home", game.tempPause, game.BtnHome);

        RewardVideo reward = Obj("RewardVideo").AddComponent<RewardVideo>();
        reward.tempMsg = Txt("RewardMsg", canvas).gameObject;
        reward.tempMsg.AddComponent<Animator>();

        game.tempGameOver = Obj("GameOver", canvas, false);
        GameObject over = Obj("GameOverPanel", game.tempGameOver);
        over.AddComponent<Animator>();
        game.textFinalScore = Txt("FinalScore", over, "0000");
        Btn("Retry", over, game.BtnRetry);
        Btn("Home", over, game.BtnHome);
        Btn("Share", over, game.BtnShare);
        game.btnShopShow = Btn("Shop", over, game.BtnShop);
        game.btnShopShow.AddComponent<Animator>();
        game.tempShopHero = Obj("NextHero", over).AddComponent<Image>();
        game.textStar = Txt("StarPrice", over);
        game.spriteChar = Arts(16, i => "char" + i);
        game.tempRewardOne = Btn("RewardOne", over, reward.ShowVideo);
        game.textBestScore = Txt("BestScore", Obj("BestPanel", game.tempGameOver, false), "0000");

        game.tempShop = Obj("ShopScreen", canvas);
        GameObject panel = Obj("ShopPanel", game.tempShop);
        panel.AddComponent<Animator>();
        Shop shop = game.tempShop.AddComponent<Shop>();
        shop.titleStar = Txt("ShopStars", panel);
        shop.shopItem = Slots(panel, i => shop.BtnBuy(i), out shop.tempContent);
        shop.spriteUnlockChar = Arts(16, i => "char" + i);
        shop.spriteBtn = Arts("slot_locked", "slot_next", "slot_owned", "slot_taken");
        Btn("ShopBack", panel, shop.BtnBack);
        game.tempRewardTwo = Btn("RewardTwo", panel, reward.ShowVideo);

        GameOver gameOver = Obj("GameOverLogic").AddComponent<GameOver>();
        gameOver.tempGameOver = game.tempGameOver;
        gameOver.hudScore = hudScore;
        gameOver.hudStar = hudStar;
        gameOver.tempPause = game.tempPause;
    }

    static void Tutorial()
    {
        Background(false);
        Runners();
        GameObject track = Obj("Track");
        Trigger("GateUp", track, "UP", 20f);
        Trigger("GateDown", track, "DOWN", 40f);
        Trigger("Hurdle", track, "HURDLE", 60f);
        Trigger("Done", track, "DONE", 90f);

        GameObject canvas = Obj("Canvas");
        TutorialEvent tutorial = canvas.AddComponent<TutorialEvent>();
        tutorial.btnPlay = Btn("Play", canvas, tutorial.BtnPlay, false);
        tutorial.btnSkip = Btn("Skip", canvas, tutorial.BtnSkip, false);
        tutorial.tempTouch = Txt("TouchHint", canvas, "HOLD TO STOP").gameObject;
        tutorial.tempText = Txt("TutorialText", canvas, "HOLD THE SCREEN TO STOP, LET GO TO RUN", false).gameObject;
        tutorial.tempHelp = Obj("HelpPanel", canvas, false);
        Btn("PlayTutorial", tutorial.tempHelp, tutorial.BtnPlayTutorial);
        Btn("Back", tutorial.tempHelp, tutorial.BtnBack);
    }
}
