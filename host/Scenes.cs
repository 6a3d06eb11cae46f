// The scenes that the Unity editor would have made: for each scene, the objects that its scripts
// look up or bind and nothing else, and the prefabs that Resources.Load asks for.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs when Engine loads its scene and creates the objects in order, filling the
/// scripts' fields by hand where the editor would have bound them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The keys are the names that Engine.Load and the load command take; both tutorial names share
    /// one builder and differ only in TimeAttackTutorial.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes["MainMenu"] = MainMenu;
        Engine.Scenes["GPService"] = GPService;
        Engine.Scenes["PlayerSelection"] = PlayerSelection;
        Engine.Scenes["Tutorial"] = () => Tutorial(false);
        Engine.Scenes["Tutorial_TimeAttack"] = () => Tutorial(true);
        Engine.Scenes["Options"] = Options;
        Engine.Scenes["Achievements"] = Achievements;
        Engine.Scenes["Credits"] = Credits;
        Engine.Scenes["EndlessLevel"] = EndlessLevel;
        Engine.Scenes["Level1"] = Level1;
        Engine.Scenes["Level2"] = Level2;
        Engine.Scenes["Level3"] = Level3;
        Engine.Scenes["Level4"] = Level4;
    }

    private static GameObject Make(string name, float x = 0f, float y = 0f, GameObject parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        if (parent != null)
        {
            // The parent is set before localPosition, so x and y are relative to the parent when
            // there is one and are world coordinates otherwise.
            go.transform.parent = parent.transform;
        }
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    private static GameObject Inactive(string name, GameObject parent = null)
    {
        GameObject go = Make(name, 0f, 0f, parent);
        // The object is made active and then switched off, so scripts added afterwards sit on an
        // inactive object, and children made under it are not active in hierarchy either.
        go.SetActive(false);
        return go;
    }

    private static Text Label(string name, GameObject parent = null)
    {
        return Make(name, 0f, 0f, parent).AddComponent<Text>();
    }

    private static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false)
    {
        // Width and height are in the object's local units; a trigger collider reports overlaps
        // instead of blocking.
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// A blank sprite with the name the scene's art would have.
    /// </summary>
    private static Sprite Blank(string name)
    {
        // Only the name matters, since Show prints it to tell which art an object displays.
        return new Sprite { name = name };
    }

    private static SpriteRenderer Renderer(GameObject go, Sprite sprite)
    {
        SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
        renderer.sprite = sprite;
        return renderer;
    }

    private static GameObject MainCamera()
    {
        // The MainCamera tag is what makes this Camera.main, which Tap depends on; z at -10 puts
        // the camera in front of the scene's z=0 plane.
        GameObject camera = Make("Camera", 0f, 0f, null, "MainCamera");
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.AddComponent<Camera>();
        return camera;
    }

    private static void Analytics()
    {
        GameObject go = Make("GoogleAnalytics", 0f, 0f, null, "GoogleAnalytics");
        // The analytics script's googleAnalytics field is bound to the plug-in component on the
        // same object.
        go.AddComponent<Lev5GAScript>().googleAnalytics = go.AddComponent<GoogleAnalyticsV3>();
    }

    private static Lev5MenuScript Canvas()
    {
        // The menu script carries the Canvas tag; only EndlessLevel fills its loading and pause
        // fields.
        return Make("Canvas", 0f, 0f, null, "Canvas").AddComponent<Lev5MenuScript>();
    }

    private static void MainMenu()
    {
        GameObject camera = MainCamera();
        // The main-menu script sits on the camera, and every field below is bound here because
        // nothing else creates these objects.
        Lev5MainSceneScript main = camera.AddComponent<Lev5MainSceneScript>();
        main.LoadingPanelUI = Inactive("LoadingPanel");
        // LoadingProgress is a child of the inactive panel, so it stays hidden until the panel is
        // switched on.
        main.LoadingProgressUI = Label("LoadingProgress", main.LoadingPanelUI);
        main.BackgroundLeft = Make("BackgroundLeft", -1.5f, 0f);
        main.BackgroundRight = Make("BackgroundRight", 1.5f, 0f);
        Renderer(main.BackgroundLeft, Blank("background"));
        Renderer(main.BackgroundRight, Blank("background"));
        // This list holds four colours, while EndlessLevel's holds three and lacks the 253/191/128
        // entry.
        main.listBackgroundColors = new List<Color>
        {
            Lev5UtilityScript.ConvertColor(238f, 68f, 68f, 255f),
            Lev5UtilityScript.ConvertColor(124f, 201f, 124f, 255f),
            Lev5UtilityScript.ConvertColor(253f, 191f, 128f, 255f),
            Lev5UtilityScript.ConvertColor(61f, 125f, 171f, 255f)
        };

        // The eight bottom items all start at the same point (0, -8); only Challenges and Credits
        // get places of their own, at y 4.3.
        main.StartMenu = MenuItem("MenuStart", 0f, -8f);
        main.PowerUpsMenu = MenuItem("MenuPowerUps", 0f, -8f);
        main.LeaderBoardMenu = MenuItem("MenuLeaderboard", 0f, -8f);
        main.OptionMenu = MenuItem("MenuOption", 0f, -8f);
        main.QuitMenu = MenuItem("MenuQuit", 0f, -8f);
        main.ArcadeMenu = MenuItem("MenuArcade", 0f, -8f);
        main.TimeAttackMenu = MenuItem("MenuTimeAttack", 0f, -8f);
        main.BackMenu = MenuItem("MenuBack", 0f, -8f);
        main.ChallengeMenu = MenuItem("MenuChallenges", -2.2f, 4.3f);
        // MenuCredits is bound to no field, so it can be reached only by its name.
        MenuItem("MenuCredits", 2.2f, 4.3f);
        // Only Start, Quit and Arcade get a button script, and each of them shares the main
        // script's loading panel and progress label.
        foreach (GameObject item in new[] { main.StartMenu, main.QuitMenu, main.ArcadeMenu })
        {
            Lev5MenuButtonScript button = item.AddComponent<Lev5MenuButtonScript>();
            button.LoadingPanelUI = main.LoadingPanelUI;
            button.LoadingProgressUI = main.LoadingProgressUI;
        }

        main.ScrollingItem1 = Make("ScrollingItem1", -38.9f, 14.2f);
        main.ScrollingItem2 = Make("ScrollingItem2", -1.53f, 2.58f);

        main.GooglePlayUI = Label("GooglePlayStatus");
        main.GooglePlayPanelUI = Make("GooglePlayPanel");
        Label("SignInMessage", main.GooglePlayPanelUI).gameObject.AddComponent<Lev5LanguageScript>().UiTextKey = "SignInMessage";
        main.GooglePlayStillLoadingUI = Inactive("GooglePlayStillLoading");
        main.GooglePlayBadgeUI = Make("GooglePlayBadge");
        main.GooglePlayBadgeNumberUI = Make("GooglePlayBadgeNumber", 0f, 0f, main.GooglePlayBadgeUI);
        // The badge number's renderer starts with no sprite, so Show prints no sprite for it until
        // one is set.
        Renderer(main.GooglePlayBadgeNumberUI, null);

        Make("Version").AddComponent<Lev5VersionScript>().VersionTextUI = Make("VersionText", 0f, -4.8f).AddComponent<Text>();
    }

    /// <summary>
    /// A tappable menu item with its English and Italian sprites.
    /// </summary>
    private static GameObject MenuItem(string name, float x, float y)
    {
        GameObject item = Make(name, x, y);
        // The collider has no offset, so Tap aims at the item's own position.
        Box(item, 3f, 1.2f);
        // Both language variants are tagged MenuItems and start enabled; only the _EN or _IT
        // ending of the name tells them apart.
        Renderer(Make(name + "_EN", 0f, 0f, item, "MenuItems"), Blank(name + "_EN"));
        Renderer(Make(name + "_IT", 0f, 0f, item, "MenuItems"), Blank(name + "_IT"));
        return item;
    }

    private static void GPService()
    {
        MainCamera();
        Make("GPService").AddComponent<Lev5GPServiceScript>().mStatusText = Label("StatusText");
    }

    private static void PlayerSelection()
    {
        Analytics();
        GameObject camera = MainCamera();
        camera.AddComponent<AudioSource>();
        Lev5PlayerSelectionScript selection = camera.AddComponent<Lev5PlayerSelectionScript>();
        selection.LoadingPanelUI = Inactive("LoadingPanel");
        selection.LoadingProgressUI = Label("LoadingProgress", selection.LoadingPanelUI);
        selection.PlayerScroller = Make("PlayerScroller");
        // The twelve heroes, ChoosePlayer1 to ChoosePlayer12, sit 4 units apart along the
        // scroller, so hero 3 is at local x 8.
        for (int i = 1; i <= 12; i++)
        {
            GameObject hero = Make("ChoosePlayer" + i, 4f * (i - 1), 0f, selection.PlayerScroller);
            Renderer(hero, Blank("Cartoon_Player" + i));
            Box(hero, 2f, 2f);
            Engine.SetClip(hero.AddComponent<Animator>(), "ShowAnimation", 1f, "AnimationEnd");
            // Each hero also gets its own selection script, sharing the camera script's loading
            // panel, so a tap on a hero reaches a script on that hero.
            Lev5PlayerSelectionScript own = hero.AddComponent<Lev5PlayerSelectionScript>();
            own.LoadingPanelUI = selection.LoadingPanelUI;
            own.LoadingProgressUI = selection.LoadingProgressUI;
        }
        selection.PlayerNameTextUI = Label("PlayerName");
        selection.BottomText = Label("BottomText");
        // The arrows have a Button but no collider, so Tap aims at their position itself.
        selection.BtnLeft = Make("ArrowLeft", -2.4f, 0f).AddComponent<Button>();
        selection.BtnRight = Make("ArrowRight", 2.4f, 0f).AddComponent<Button>();
    }

    private static void Tutorial(bool timeAttack)
    {
        Analytics();
        Lev5TutorialScript tutorial = MainCamera().AddComponent<Lev5TutorialScript>();
        // The two tutorial scenes differ only in this flag.
        tutorial.TimeAttackTutorial = timeAttack;
        tutorial.LoadingPanelUI = Inactive("LoadingPanel");
        tutorial.LoadingProgressUI = Label("LoadingProgress", tutorial.LoadingPanelUI);
        tutorial.SlideScroller = Make("SlideScroller");
        tutorial.UINextButtonText = Label("NextText");
        tutorial.UIBackButton = Make("BackButton");
        tutorial.UIBackButtonText = Label("BackText", tutorial.UIBackButton);
        tutorial.Slide1Text = Label("Slide1Text");
        tutorial.LeftArrow = Make("LeftArrow");
        tutorial.RightArrow = Make("RightArrow");
        tutorial.LeftCover = Make("LeftCover");
        tutorial.RightCover = Make("RightCover");
        tutorial.SlidePanel = Make("SlidePanel");
        tutorial.SlidePowerUpPanel = Make("SlidePowerUpPanel");
    }

    private static void Options()
    {
        Analytics();
        MainCamera();
        Canvas();
        Lev5OptionScript options = Make("Options").AddComponent<Lev5OptionScript>();
        // All twenty labels are separate root objects, each bound to one field; none sits under a
        // panel, so all start active.
        options.AudioTextUI = Label("AudioText");
        options.MusicTextUI = Label("MusicText");
        options.LanguageTextUI = Label("LanguageText");
        options.TutorialTextUI = Label("TutorialText");
        options.RateUsTextUI = Label("RateUsText");
        options.CreditsTextUI = Label("CreditsText");
        options.LanguageSubtitleTextUI = Label("LanguageSubtitleText");
        options.TotalGamesTextUI = Label("TotalGamesText");
        options.RecordTextUI = Label("RecordText");
        options.TotalGames_ValueTextUI = Label("TotalGamesValue");
        options.Record_ValueTextUI = Label("RecordValue");
        options.TotalGamesTextTAUI = Label("TotalGamesTextTA");
        options.RecordTextTAUI = Label("RecordTextTA");
        options.TotalGames_ValueTextTAUI = Label("TotalGamesValueTA");
        options.Record_ValueTextTAUI = Label("RecordValueTA");
        options.ShareFacebookTextUI = Label("ShareFacebookText");
        options.SceneName = Label("SceneName");
        options.StatsLabel = Label("StatsLabel");
        options.StatsLabelArcade = Label("StatsLabelArcade");
        options.StatsLabelTA = Label("StatsLabelTA");
    }

    private static void Achievements()
    {
        MainCamera();
        Canvas();
        // The fourteen icons are laid out three to a row, with index i at column i%3 and row i/3,
        // so shield (0) sits at (-1.5, 3) and nopoints10 (13) at (0, -3).
        string[] icons = { "shield", "clock", "shuttle", "nopoints", "point", "lock", "bolt", "trafficlight", "cloud", "flag", "signs", "dead", "point10", "nopoints10" };
        for (int i = 0; i < icons.Length; i++)
        {
            GameObject achievement = Make("Achievement_" + icons[i], -1.5f + 1.5f * (i % 3), 3f - 1.5f * (i / 3));
            achievement.AddComponent<Image>();
            Lev5AchievementScript script = achievement.AddComponent<Lev5AchievementScript>();
            script.IconSprite = Make("Icon_" + icons[i], 0f, 0f, achievement);
            // Unlike the other sprites here, this icon is loaded by path and is not a Blank.
            script.IconSprite.AddComponent<Image>().sprite = Resources.Load<Sprite>("Themes/Cartoon/PowerUps/lev5icons_" + icons[i]);
            // The lock is a bare child with no renderer or Image.
            script.LockSprite = Make("Lock_" + icons[i], 0f, 0f, achievement);
        }
    }

    private static void Credits()
    {
        Analytics();
        MainCamera();
        Canvas();
        Make("Credits").AddComponent<Lev5CreditsScript>();
        // This label's text is tied to the language key CreditsText.
        Label("CreditsText").gameObject.AddComponent<Lev5LanguageScript>().UiTextKey = "CreditsText";
    }

    private static void EndlessLevel()
    {
        Analytics();
        GameObject camera = MainCamera();
        camera.AddComponent<AudioSource>();
        camera.AddComponent<AudioListener>();
        Lev5Manager manager = camera.AddComponent<Lev5Manager>();
        // Both runners stand at y 2.5, the left one at x -0.9 and the right one at 2.1; the side
        // letter L or R goes into ScreenSize.
        manager.PlayerLeft = Runner("PlayerLeft", -0.9f, "L");
        manager.PlayerRight = Runner("PlayerRight", 2.1f, "R");
        manager.RecordLine = Inactive("RecordLine");
        // RecordLine starts inactive, and its value is a TextMesh rather than a Text, so Show
        // reads it through the TextMesh branch.
        Lev5RecordScript record = manager.RecordLine.AddComponent<Lev5RecordScript>();
        record.RecordValue = Make("RecordValue", 0f, 0f, manager.RecordLine);
        record.RecordValue.AddComponent<TextMesh>();

        manager.CurrentScoreLabel = Label("CurrentScore");
        manager.CurrentRecordLabel = Label("CurrentRecord");
        // PausePanel is bound as CurrentScoreBackGroundPanel, and the pause audio and music labels
        // are its children.
        manager.CurrentScoreBackGroundPanel = Make("PausePanel");
        manager.PauseAudioTextUI = Label("PauseAudioText", manager.CurrentScoreBackGroundPanel);
        manager.PauseMusicTextUI = Label("PauseMusicText", manager.CurrentScoreBackGroundPanel);
        manager.GameOverPanel = Make("GameOverPanel");
        manager.BestLabel = Label("Best", manager.GameOverPanel);
        manager.ScoreLabel = Label("Score", manager.GameOverPanel);
        manager.ChallengeFriendButton = Make("ChallengeFriend", 0f, 0f, manager.GameOverPanel);
        manager.NoAdsButton = Make("NoAdsButton", 0f, 0f, manager.GameOverPanel).AddComponent<Button>();
        manager.ErrorLabel = Label("Error");
        manager.FogLeftItem = Inactive("FogLeft");
        // The position is set after Inactive, which places the object at the origin; each fog sits
        // at y -15 under its own side.
        manager.FogLeftItem.transform.position = new Vector3(-1.5f, -15f, 0f);
        manager.FogRightItem = Inactive("FogRight");
        manager.FogRightItem.transform.position = new Vector3(1.5f, -15f, 0f);
        manager.VerticalBarLeft = Make("VerticalBarLeft");
        manager.VerticalBarRight = Make("VerticalBarRight");
        manager.BackgroundLeft = Make("BackgroundLeft", -1.5f, 0f);
        manager.BackgroundRight = Make("BackgroundRight", 1.5f, 0f);
        Renderer(manager.BackgroundLeft, Blank("background"));
        Renderer(manager.BackgroundRight, Blank("background"));
        manager.listBackgroundColors = new List<Color>
        {
            Lev5UtilityScript.ConvertColor(238f, 68f, 68f, 255f),
            Lev5UtilityScript.ConvertColor(124f, 201f, 124f, 255f),
            Lev5UtilityScript.ConvertColor(61f, 125f, 171f, 255f)
        };

        manager.PowerUpNotification = Make("PowerUpNotification");
        manager.PowerUpNotificationBackGround = Make("PowerUpNotificationBackGround", 0f, 0f, manager.PowerUpNotification);
        manager.PowerUpNotificationBackGround.AddComponent<Image>();
        manager.PowerUpNotificationImage = Make("PowerUpNotificationImage", 0f, 0f, manager.PowerUpNotification);
        manager.PowerUpNotificationImage.AddComponent<Image>();
        manager.PowerUpNotificationArrow = Make("PowerUpNotificationArrow", 0f, 0f, manager.PowerUpNotification);
        manager.PowerUpNotificationText = Label("PowerUpNotificationText", manager.PowerUpNotification);
        manager.CountDownLabel = Label("CountDown");
        manager.NewPointLabel_L1 = Label("NewPointL1");
        manager.NewPointLabel_L2 = Label("NewPointL2");
        manager.NewPointLabel_R1 = Label("NewPointR1");
        manager.NewPointLabel_R2 = Label("NewPointR2");
        manager.NewRecordMessage = Label("NewRecordMessage");
        // These five labels get an Animator with no clip set up, so Show can report the last
        // trigger a script sets on them.
        foreach (Text label in new[] { manager.NewPointLabel_L1, manager.NewPointLabel_L2, manager.NewPointLabel_R1, manager.NewPointLabel_R2, manager.NewRecordMessage })
        {
            label.gameObject.AddComponent<Animator>();
        }
        manager.BackgroundMusic = Make("Music").AddComponent<AudioSource>();
        manager.GooglePlayPanelUI = Make("GooglePlayPanel");

        Lev5MenuScript menu = Canvas();
        // Only this scene fills the canvas script's loading and pause fields.
        menu.LoadingPanelUI = Inactive("LoadingPanel");
        menu.LoadingProgressUI = Label("LoadingProgress", menu.LoadingPanelUI);
        menu.PauseButtonUI = Make("PauseButton");
        menu.PauseButtonUI.AddComponent<Image>().sprite = Resources.Load<Sprite>("Themes/Cartoon/ico_pause");
        // The store and the manager share one NoAdsButton object.
        Make("Store").AddComponent<Lev5IAPManager>().NoAdsButton = manager.NoAdsButton;
        Lev5CountDownScript countDown = Make("CountDownTimer").AddComponent<Lev5CountDownScript>();
        countDown.CountDownLabel = Label("CountDownTimerText", countDown.gameObject);
        countDown.manager = manager;
        // Each bolt starts 20 units below its side and is given a tag of its own.
        Make("BoltLeft", -1.5f, -20f, null, "PowerUpBoltLeft").AddComponent<Lev5BoltScript>();
        Make("BoltRight", 1.5f, -20f, null, "PowerUpBoltRight").AddComponent<Lev5BoltScript>();

        // RLBranch's collider is offset 0.9 to the right and RRBranch's 0.9 to the left of
        // wherever the prefab is placed.
        Engine.RegisterPrefab("Prefab/RLBranch", Branch("RLBranch", 0.9f));
        Engine.RegisterPrefab("Prefab/RRBranch", Branch("RRBranch", -0.9f));
        // The prefab object is built like any scene object and then registered under the path that
        // Resources.Load asks for.
        GameObject powerUp = Make("PowerUp", 0f, 0f, null, "PowerUp");
        powerUp.AddComponent<SpriteRenderer>();
        Box(powerUp, 0.8f, 0.8f, true);
        Engine.SetClip(powerUp.AddComponent<Animator>(), "GetPowerUp", 0.5f, "EndOfAnimation");
        powerUp.AddComponent<Lev5PowerUpScript>();
        Engine.RegisterPrefab("Prefab/PowerUp", powerUp);
    }

    /// <summary>
    /// A runner at y 2.5 with its shield and particles, and the twelve heroes it can be.
    /// </summary>
    private static GameObject Runner(string name, float x, string side)
    {
        GameObject runner = Make(name, x, 2.5f, null, "Player");
        // The runner starts with no sprite; Characters holds Cartoon_Player1 to 12 at indexes 0 to
        // 11, so hero n is Characters[n-1].
        Renderer(runner, null);
        Box(runner, 0.6f, 0.5f);
        Lev5PlayerScript script = runner.AddComponent<Lev5PlayerScript>();
        script.ScreenSize = side;
        script.Characters = new Sprite[12];
        for (int i = 0; i < 12; i++)
        {
            script.Characters[i] = Blank("Cartoon_Player" + (i + 1));
        }
        script.ShieldSprite = Make(name + "Shield", 0f, 0f, runner);
        script.ShieldSpriteNumber = Make(name + "ShieldNumber", 0f, 0f, script.ShieldSprite);
        script.ShieldSpriteNumber.AddComponent<SpriteRenderer>();
        GameObject particles = Make(name + "Particles", 0f, 0f, runner);
        particles.AddComponent<Renderer>();
        script.ParticleObject = particles.AddComponent<ParticleSystem>();
        return runner;
    }

    /// <summary>
    /// An obstacle over one lane: RL reaches right from where it is placed, RR left.
    /// </summary>
    private static GameObject Branch(string name, float reach)
    {
        GameObject branch = Make(name, 0f, 0f, null, "Branch");
        branch.AddComponent<SpriteRenderer>();
        // The box is 1 wide and centred at reach, so RL (0.9) spans local x 0.4 to 1.4 and RR
        // (-0.9) spans -1.4 to -0.4.
        Box(branch, 1f, 0.3f, true).offset = new Vector2(reach, 0f);
        // Each branch has two sprites, named with the endings _1 and _2.
        branch.AddComponent<Lev5BranchScript>().spriteBranches = new[] { Blank(name + "_1"), Blank(name + "_2") };
        return branch;
    }

    /// <summary>
    /// A solid object with a blank sprite, such as a cannon, a box or a bound.
    /// </summary>
    private static GameObject Solid(string name, float x, float y, float width, float height, string tag = "Untagged", bool trigger = false)
    {
        GameObject go = Make(name, x, y, null, tag);
        Renderer(go, Blank(name));
        Box(go, width, height, trigger);
        return go;
    }

    /// <summary>
    /// The ball prefab that a cannon fires, registered as Prefab/ and its name.
    /// </summary>
    private static void Ball<T>(string name) where T : Component, new()
    {
        // Balls carry the Player tag, as the runners do.
        GameObject ball = Make(name, 0f, 0f, null, "Player");
        Renderer(ball, Blank("ball"));
        Box(ball, 0.3f, 0.3f);
        ball.AddComponent<T>();
        // The prefab is registered under Prefab/ followed by its name, so
        // Ball<BallScript>("PlayerBall") gives Prefab/PlayerBall.
        Engine.RegisterPrefab("Prefab/" + name, ball);
    }

    private static void Cannons(float y)
    {
        Solid("CannonLeft", -2.6f, y, 0.4f, 0.4f, "LeftCannons").AddComponent<CannonScript>();
        // The right cannon sits one unit above the left, so Cannons(-3) puts them at y -3 and -2.
        Solid("CannonRight", 2.6f, y + 1f, 0.4f, 0.4f, "RightCannons").AddComponent<CannonScript>();
    }

    private static void Level1()
    {
        MainCamera().AddComponent<CameraScript>();
        // This canvas is made with Make and not Canvas(), so it keeps the Untagged default.
        Make("Canvas").AddComponent<MenuScript>();
        Ball<BallScript>("PlayerBall");
        Cannons(-3f);
        // Level1 adds a higher left cannon and a middle right cannon, for four in all.
        Solid("CannonLeftHigh", -2.6f, 1f, 0.4f, 0.4f, "LeftCannons").AddComponent<CannonScript>();
        Solid("CannonRightMiddle", 2.6f, -1f, 0.4f, 0.4f, "RightCannons").AddComponent<CannonScript>();
        Solid("Line", 0f, 4f, 5f, 0.2f, "Line").AddComponent<LineScript>();
        Solid("Box", 0f, -1f, 0.5f, 0.5f, "Box");
        // Level1's side bounds are solid and untagged; only TriggerBound is a trigger with the
        // Bound tag.
        Solid("BoundLeft", -3.2f, 0f, 0.2f, 10f).AddComponent<BoundScript>();
        Solid("BoundRight", 3.2f, 0f, 0.2f, 10f).AddComponent<BoundScript>();
        Solid("TriggerBound", 1.5f, 1f, 0.2f, 1f, "Bound", true);
    }

    private static void Level2()
    {
        MainCamera().AddComponent<Camera2Script>();
        Ball<BallScript>("PlayerBall");
        Cannons(-3f);
        GameObject line = Solid("Line", 0f, 0.5f, 5f, 0.2f, "Line");
        GameObject box = Solid("BoxPrefab", 0f, 0f, 0.9f, 0.9f, "Box");
        // BoxPrefab stays in the scene at the origin and is also both the registered prefab and
        // the generator's tailPrefab.
        Engine.RegisterPrefab("Prefab/Box", box);
        EmptyBoxScript generator = Solid("Generator", 0f, 0f, 0.5f, 0.5f).AddComponent<EmptyBoxScript>();
        generator.LineObject = line;
        generator.tailPrefab = box;
        Solid("BoundTop", 0f, 11f, 6f, 1f, "Bound");
        Solid("BoundBottom", 0f, -5.5f, 6f, 0.2f, "Bound");
    }

    private static void Level3()
    {
        MainCamera();
        Ball<BallScript>("PlayerBall");
        Lev3LevelManager manager = Make("LevelManager").AddComponent<Lev3LevelManager>();
        manager.TimeText = Label("TimeText");
        // Level3's cannons are untagged and level at y -3, unlike the pair that Cannons() makes.
        Solid("CannonLeft", -2.6f, -3f, 0.4f, 0.4f).AddComponent<Lev3CannonManager>();
        Solid("CannonRight", 2.6f, -3f, 0.4f, 0.4f).AddComponent<Lev3CannonManager>();
        Solid("TopTrigger", 0f, 6.5f, 6f, 0.2f, "Untagged", true);
        GameObject line = Make("LinePrefab", 0f, 0f, null, "Box");
        // A scale of 0.4 on a 2.56 box gives an effective square of 1.024 on a side.
        line.transform.localScale = new Vector3(0.4f, 0.4f, 1f);
        line.AddComponent<SpriteRenderer>();
        Box(line, 2.56f, 2.56f);
        line.AddComponent<Lev3LinePrefab>();
        Engine.RegisterPrefab("Prefab/LinePrefab", line);
    }

    private static void Level4()
    {
        MainCamera();
        GameObject managerObject = Make("LevelManager");
        managerObject.AddComponent<AudioSource>();
        Lev4LevelManager manager = managerObject.AddComponent<Lev4LevelManager>();
        manager.TimeText = Label("TimeText");
        manager.LifeText = Label("LifeText");
        manager.PointText = Label("PointText");
        manager.HSPanel = Make("HSPanel");
        // The high-score panel is given a clip named Flashing, with the event name
        // HighScore_EndFlashingAnimation.
        Engine.SetClip(manager.HSPanel.AddComponent<Animator>(), "Flashing", 1f, "HighScore_EndFlashingAnimation");
        manager.HSPanel.AddComponent<Lev4AnimationScript>();
        manager.GameOverPanel = Make("GameOverPanel");
        manager.GameOverPanel.AddComponent<Lev4MenuScript>();
        manager.HighScoreText = Label("HighScoreText", manager.GameOverPanel);
        foreach (GameObject cannon in new[] { Solid("CannonLeft", -2.6f, -3f, 0.4f, 0.4f, "LeftCannons"), Solid("CannonRight", 2.6f, -1f, 0.4f, 0.4f, "RightCannons") })
        {
            // Each Level4 cannon gets the manager directly, at y -3 on the left and -1 on the
            // right.
            cannon.AddComponent<Lev4CannonScript>().manager = manager;
        }
        // Level4's side bounds are Bound-tagged triggers, unlike Level1's solid ones.
        Solid("BoundLeft", -3.2f, 0f, 0.2f, 10f, "Bound", true);
        Solid("BoundRight", 3.2f, 0f, 0.2f, 10f, "Bound", true);

        GameObject box = Make("LinePrefab4", 0f, 0f, null, "Box");
        box.AddComponent<SpriteRenderer>();
        // No size is set here, so this collider keeps its default size.
        box.AddComponent<BoxCollider2D>();
        box.AddComponent<Lev4LinePrefab>();
        Engine.RegisterPrefab("Prefab/LinePrefab4", box);
        Ball<Lev4BallScript>("Player4");
    }
}
