// The scenes, built in code as the engine would load them: each object with its scripts, wired as
// the scene would wire them; the art is blank.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Register ties the prefabs and the three scene builders together; the public helpers below are
/// shared with Prefabs through its static import.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Layer 9 is where Prefabs.Projectile puts every projectile, so they do not collide with
        // one another; prefabs are registered ahead of the scenes whose builders ask Host.Prefab
        // for them by name.
        Physics.IgnoreLayerCollision(9, 9);
        Prefabs.Register();
        Host.RegisterScene("MainMenu", MainMenuScene);
        Host.RegisterScene("LevelScene", LevelScene);
        Host.RegisterScene("DevTools", DevToolsScene);
    }

    // ---- helpers ----

    public static GameObject Obj(string name, GameObject parent = null, int layer = 0)
    {
        // The layer defaults to 0, and with no parent the object stays at the top of the scene.
        var go = new GameObject(name) { layer = layer };
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    public static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        // Creates a child named name and hands back only the new component; its object is reached
        // through .gameObject.
        return Obj(name, parent).AddComponent<T>();
    }

    public static AudioSource Sound(GameObject go, bool loop = false)
    {
        var audio = go.AddComponent<AudioSource>();
        // Each source gets its own blank clip named after the object, so Sound on the zombie's
        // "Head" part gives "HeadClip".
        audio.clip = new AudioClip { name = go.name + "Clip" };
        audio.loop = loop;
        return audio;
    }

    /// <summary>Makes the object a button whose click runs the calls, as the scene wires onClick.</summary>
    public static GameObject Wire(GameObject go, params UnityAction[] calls)
    {
        // Reuses a Button already on the object, so wiring an object again, or one Fill gave a
        // Button, adds to the same onClick.
        var button = go.GetComponent<Button>() ?? go.AddComponent<Button>();
        // Calls are added in the order given, as the lose panel's offer button gets
        // ShowAirStrikeVideoAd followed by HideOfferButton.
        foreach (var call in calls) button.onClick.AddListener(call);
        return go;
    }

    public static GameObject Wire(string name, GameObject parent, params UnityAction[] calls) { return Wire(Obj(name, parent), calls); }

    /// <summary>
    /// Without a text argument the label starts empty.
    /// </summary>
    public static Text Label(string name, GameObject parent, string text = "")
    {
        var t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>Fills a script's unset public fields with new child objects named after the fields
    /// (with the component the field asks for), blank art, and empty arrays.</summary>
    public static T Fill<T>(T script) where T : Component
    {
        // Only public instance fields are visited, and each is filled at most once per call.
        foreach (var f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Fields that already hold a value are skipped, which covers every value-type field,
            // since a boxed int, float or struct is never null; that is why callers assign what
            // they wire first and call Fill last.
            if (f.GetValue(script) != null) continue;
            Type t = f.FieldType;
            object value = null;
            if (t == typeof(GameObject))
            {
                var go = Obj(f.Name, script.gameObject);
                // A GameObject field with "sound" anywhere in its name, in any case, also gets an
                // AudioSource through Sound.
                if (f.Name.IndexOf("sound", StringComparison.OrdinalIgnoreCase) >= 0) Sound(go);
                value = go;
            }
            else if (t == typeof(Transform)) value = Obj(f.Name, script.gameObject).transform;
            else if (typeof(Component).IsAssignableFrom(t)) value = Fill(Obj(f.Name, script.gameObject).AddComponent(t));
            else if (t == typeof(Sprite) || t == typeof(Material) || t == typeof(AudioClip)) value = Activator.CreateInstance(t);
            else if (t.IsArray)
            {
                // Sprite and Material arrays get one blank element, so index 0 exists; any other
                // array, such as a Transform array, is left with length 0.
                var array = Array.CreateInstance(t.GetElementType(), t == typeof(Sprite[]) || t == typeof(Material[]) ? 1 : 0);
                if (array.Length > 0) array.SetValue(Activator.CreateInstance(t.GetElementType()), 0);
                value = array;
            }
            else if (t == typeof(UnityEvent)) value = new UnityEvent();
            if (value != null) f.SetValue(script, value);
        }
        return script;
    }

    /// <summary>
    /// Eight root objects, one script each; only the main menu calls this, and the level scene adds
    /// its own SoundManager and StoreController.
    /// </summary>
    private static void Managers()
    {
        Add<GameManager>("GameManager");
        Add<AdServiceController>("AdService");
        Add<BannerAdController>("Banner");
        Add<FlurryLoad>("Flurry");
        Add<UnityAnalyticsIntegration>("Analytics");
        Add<LoadChartboost>("Chartboost");
        Add<SoundManager>("SoundManager");
        Add<StoreController>("StoreController");
    }

    /// <summary>The store panel: four packs (the first chosen), the offers, the count, buy and close.</summary>
    private static GameObject Store(GameObject parent, UnityAction close, UnityAction video, UnityAction facebook, UnityAction twitter)
    {
        var store = Add<StorePopup>("Store", parent);
        // Four packs, Pack5, Pack10, Pack50 and Pack100, each carrying its air strike count; only
        // Pack5 starts on, and each is filled after its toggle is set.
        store.items = new[] { 5, 10, 50, 100 }.Select(n =>
        {
            var item = Add<StoreToggleItem>("Pack" + n, store.gameObject);
            item.airStrikeCount = n;
            item.toggle = item.gameObject.AddComponent<Toggle>();
            item.toggle.isOn = n == 5;
            return Fill(item);
        }).ToArray();
        foreach (var item in store.items)
        {
            var chosen = item;
            // Acts as a radio group: say Commands.Toggle flips Pack10 on and invokes this, then
            // Pack10 stays on, the other three are set off and Pack10 plays its sound; toggling
            // the pack already on flips it off, and the loop turns it back on.
            chosen.toggle.onValueChanged.AddListener(() =>
            {
                foreach (var other in store.items) other.toggle.isOn = other == chosen;
                chosen.PlaySound();
            });
        }
        var notAvailable = Add<UIStoreOfferNotAvailable>("VideoNotAvailable", store.gameObject);
        // The Button is set before Fill, so Fill does not make a child for it; the store keeps the
        // object rather than the script.
        notAvailable.button = notAvailable.gameObject.AddComponent<Button>();
        store.videoNotAvailableButton = Fill(notAvailable).gameObject;
        // The share and video buttons are both stored on the store and wired to the caller's
        // actions, while buy calls the store's own BuyButton and close calls the caller's action.
        store.facebookButton = Wire("FacebookButton", store.gameObject, facebook);
        store.twitterButton = Wire("TwitterButton", store.gameObject, twitter);
        store.videoButton = Wire("VideoButton", store.gameObject, video);
        Wire("BuyButton", store.gameObject, store.BuyButton);
        Wire("CloseStoreButton", store.gameObject, close);
        Label("AirStrikeCount", store.gameObject).gameObject.AddComponent<AirStrikeCount>();
        Fill(store);
        return store.gameObject;
    }

    private static GameObject MorePlays(GameObject parent, UnityAction video, UnityAction close)
    {
        // Fill runs first, so that availablePanel holds an object before the video button is made
        // under it.
        var popup = Fill(Add<UIMorePlaysPopup>("MorePlays", parent));
        Wire("PlaysVideoButton", popup.availablePanel, video);
        Wire("ClosePlaysButton", popup.gameObject, close);
        return popup.gameObject;
    }

    // ---- scene 0: the main menu ----

    private static void MainMenuScene()
    {
        // Managers are created first, ahead of every menu object.
        Managers();
        var background = Add<MainMenuLoadBackground>("MenuBackgroundLoader");
        // Both sizes name the same prefab registered in Prefabs.
        background.largeBackground = "MenuBackground";
        background.smallBackground = "MenuBackground";
        Add<GRGameCenter>("GRGameCenter");
        var canvas = Obj("Canvas");
        var image = Add<Image>("CanvasBackground", canvas);
        image.gameObject.AddComponent<RectTransform>();
        // The scaler is pointed at the image on the same canvas object.
        image.gameObject.AddComponent<ScaleImageBackground>().background = image;

        // The theme select panel wakes before the menu, which opens it on its chapter.
        var themes = Obj("ThemeSelect", canvas);
        var chapters = themes.AddComponent<ChapterSelectControl>();
        var menu = Add<MainMenu>("MainMenu");
        Sound(menu.gameObject, true);
        // Tab i gets setChapter[i], so Chapter2Tab's click event calls SetChapter2.
        UnityAction[] setChapter = { chapters.SetChapter1, chapters.SetChapter2, chapters.SetChapter3 };
        var tabs = new ChapterSelectToggle[3];
        for (int i = 0; i < 3; i++)
        {
            var tab = Add<ChapterSelectToggle>("Chapter" + (i + 1) + "Tab", themes);
            tab.gameObject.AddComponent<RectTransform>();
            tab.toggle = tab.gameObject.AddComponent<Toggle>();
            tab.selectedOffset = new Vector2(0, 10);
            tab.selectedColor = new Color(1, 0, 0);
            tab.unSelectedColor = Color.white;
            tab.title = Label("Title", tab.gameObject, "Chapter " + (i + 1));
            tab.clickEvent = new UnityEvent();
            tab.clickEvent.AddListener(setChapter[i]);
            tabs[i] = Fill(tab);
        }
        foreach (var tab in tabs)
        {
            var chosen = tab;
            // Turning Chapter2Tab while Chapter1Tab is on keeps Chapter2Tab on, even if the change
            // switched it off, calls SetToggle(false) on Chapter1Tab and then Chapter2Tab's
            // ToggleChanged.
            chosen.toggle.onValueChanged.AddListener(() =>
            {
                if (!chosen.toggle.isOn) chosen.toggle.isOn = true;
                foreach (var other in tabs.Where(t => t != chosen && t.toggle.isOn)) other.SetToggle(false);
                chosen.ToggleChanged();
            });
        }
        chapters.chapter1Tab = tabs[0];
        chapters.chapter2Tab = tabs[1];
        chapters.chapter3Tab = tabs[2];
        // Stars needed by theme: theme_1 0, theme_2 3, theme_3 6 and theme_4 9, indexed by n - 1.
        int[] starsNeeded = { 0, 3, 6, 9 };
        chapters.themeButtons = Enumerable.Range(1, 4).Select(n =>
        {
            var theme = Add<ThemeButton>("Theme" + n, themes);
            theme.menu = menu;
            theme.themeName = "theme_" + n;
            theme.starUnlockCount = starsNeeded[n - 1];
            theme.themeButton = theme.gameObject.AddComponent<Button>();
            // Picks the method matching the theme's number, so Theme3's button calls Theme3Button.
            theme.themeButton.onClick.AddListener(new UnityAction[] { theme.Theme1Button, theme.Theme2Button, theme.Theme3Button, theme.Theme4Button }[n - 1]);
            theme.unlockedSection = Obj("Unlocked", theme.gameObject);
            theme.totalScore = Label("TotalScore", theme.unlockedSection);
            theme.totalStars = Label("TotalStars", theme.unlockedSection);
            theme.lockedSection = Obj("Locked", theme.gameObject);
            theme.starsToUnlockText = Label("StarsToUnlock", theme.lockedSection);
            return theme;
        }).ToArray();
        Wire("ThemeBackButton", themes, menu.ShowMainMenu);

        var main = Obj("MainPanel", canvas);
        Wire("PlayButton", main, menu.ShowThemeSelect);
        Wire("StoreButton", main, menu.ShowStore);
        Wire("MoreGamesButton", main, menu.ShowMoreGames);
        Wire("SequelButton", main, menu.GetSZ2);
        Wire("LeaderboardButton", main, menu.GameCenter);
        Wire("ExitButton", main, menu.QuitApp);
        // The quit object's button calls its own QuitApp, apart from the menu's ExitButton.
        var quit = Add<QuitButton>("QuitButton", main);
        Wire(quit.gameObject, quit.QuitApp);
        Add<GameCenterButton>("GameCenterButton", main);
        Add<RemoveTapjoyButton>("TapjoyButton", main);
        Add<FacebookLikeButton>("FacebookLike", main);
        Add<FreeOrPaid>("FreeVersionBadge", main);
        // In each pair the second object differs from the first only in the flag set on it.
        Add<FreeOrPaid>("PaidVersionBadge", main).isFree = false;
        Add<MobileOrMac>("MobileOnly", main);
        Add<MobileOrMac>("MacOnly", main).isMobile = false;
        Add<IPhoneOrIPad>("IPadOnly", main);
        Add<AvailableDeviceType>("AllDevices", main);
        Add<AvailableDeviceType>("NotOnAndroid", main).androidOK = false;
        Add<DeactivateOnAwake>("DebugInfo", main);
        Add<OnlyOneInstance>("Logo", main);
        Label("Version", main, "2.0.1").gameObject.AddComponent<AdjustPositionFreeVersion>().posOffset = new Vector3(0, -0.5f, 0);
        Label("PlatformNote", main, "Android").gameObject.AddComponent<MoveObjectByPlatform>().androidOffset = new Vector3(0.5f, 0, 0);
        // "MenuButtonsAndroid" is one of the empty prefabs registered in Prefabs.
        Add<LoadPlatformPrefab>("PlatformButtons", main).android = "MenuButtonsAndroid";
        // Fill creates moreButton first, and Wire then makes its object open the plays popup.
        Wire(Fill(Add<UIEnergyMainMenu>("Plays", main)).moreButton.gameObject, menu.ShowMorePlays);

        var levels = Add<LevelSelectManager>("LevelSelect", canvas);
        levels.scrollRect = levels.gameObject.AddComponent<ScrollRect>();
        levels.scrollObject = Add<RectTransform>("ScrollContent", levels.gameObject);
        // scrollRect and scrollObject are set before Fill, so Fill leaves them.
        Fill(levels);
        Wire("LevelBackButton", levels.gameObject, menu.ShowThemeSelect);
        Add<Chapter2Free>("Chapter1Note", levels.gameObject);
        // Sixty level buttons under the scroll content, named Level1 to Level60 while levelIndex
        // runs 0 to 59; each button's click calls its own Pressed.
        for (int i = 0; i < 60; i++)
        {
            var button = Add<LevelButton>("Level" + (i + 1), levels.scrollObject.gameObject);
            button.levelIndex = i;
            button.levelSelectManager = levels;
            button.theButton = button.gameObject.AddComponent<Button>();
            button.theButton.onClick.AddListener(button.Pressed);
            button.buttonImage = button.gameObject.AddComponent<Image>();
            Fill(button);
        }

        // Every panel the menu shows is assigned before Fill(menu) runs last, so Fill only creates
        // what is still unset.
        menu.mainPanel = main;
        menu.themeSelectPanel = themes;
        menu.levelSelectPanel = levels.gameObject;
        menu.levelSelectManager = levels;
        menu.storePanel = Store(canvas, menu.BackButtonFromStore, menu.ShowAirStrikeVideoAd, menu.ShowFacebook, menu.ShowTwitter);
        menu.morePlaysPanel = MorePlays(canvas, menu.ShowEnergyVideoAd, menu.CloseMorePlaysPopup);
        menu.loadingImage = Obj("Loading", canvas);
        menu.soundSetting = Add<Toggle>("SoundToggle", canvas);
        menu.soundSetting.onValueChanged.AddListener(menu.UpdateSoundSetting);
        Fill(menu);
    }

    // ---- the level scene ----

    private static void LevelScene()
    {
        // The level scene carries just these two managers.
        Add<SoundManager>("SoundManager");
        Add<StoreController>("StoreController");
        var camera = Add<Camera>("Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        Add<LevelSettings>("LevelSettings");
        // With the camera at the origin showing 30 by 20, the view spans x -15 to 15 and y -10 to
        // 10, so this start point is near the top left corner.
        Add<BulletStartPos>("BulletStartPos").transform.position = new Vector3(-14, 9, 0);
        var background = Add<LevelBackground>("LevelBackground");
        background.flashEffects = new[] { new Material { name = "BackgroundMaterial" } };
        Add<LevelLoadBackground>("LevelLoadBackground");
        var strike = Add<AirStrike>("AirStrike");
        // Both air strike points sit at y 12, above the top edge at 10, running from x -16, past
        // the left edge, to the centre.
        strike.point1 = Obj("point1", strike.gameObject).transform;
        strike.point1.position = new Vector3(-16, 12, 0);
        strike.point2 = Obj("point2", strike.gameObject).transform;
        strike.point2.position = new Vector3(0, 12, 0);
        // The play area collider on layer 12 is 40 by 30 at z 10, wider than the view by 5 on each
        // side.
        var playArea = Obj("PlayArea", null, 12);
        playArea.transform.position = new Vector3(0, 0, 10);
        playArea.AddComponent<BoxCollider>().size = new Vector3(40, 30, 1);

        var projectiles = Add<ProjectileManager>("ProjectileManager");
        Sound(projectiles.gameObject);
        projectiles.armJoint = Obj("ArmJoint", projectiles.gameObject).transform;
        projectiles.armJoint.position = new Vector3(-12, -6, 0);
        projectiles.shootPoint = Obj("ShootPoint", projectiles.gameObject).transform;
        // The shoot point sits one unit right of and half a unit above the arm joint.
        projectiles.shootPoint.position = new Vector3(-11, -5.5f, 0);
        // The reticle is set and filled before Fill(projectiles), so Fill leaves it.
        projectiles.reticule = Fill(Add<Reticle>("Reticle", projectiles.gameObject));
        Fill(projectiles);

        var canvas = Obj("Canvas");
        var score = Add<ScoreManager>("Score", canvas);
        Fill(score);
        var level = Add<Level>("Level");
        // Both sound prefabs are among those Prefabs registers.
        level.introSoundPrefab = Host.Prefab("IntroSound");
        level.scoreSoundPrefab = Host.Prefab("ScoreSound");
        Wire("PauseButton", canvas, level.PauseMenu);
        Wire("AirStrikeButton", canvas, level.AskToUseAirStrike);
        level.storePanel = Store(canvas, level.CloseStorePanel, level.ShowAirStrikeVideoAd, level.ShowFacebook, level.ShowTwitter);
        var amazon = Fill(Add<AmazonXStorePopup>("AmazonStore", canvas));
        level.amazonXStorePanel = amazon.gameObject;
        level.morePlaysPopup = MorePlays(canvas, level.ShowEnergyVideoAd, level.CloseMorePlaysPopup);
        var lose = Fill(Add<UILoseMenu>("LosePanel", canvas));
        level.losePanel = lose.gameObject;
        Wire("RetryButton", lose.gameObject, level.ReloadLevel);
        Wire("LoseMenuButton", lose.gameObject, level.MainMenu);
        Wire(lose.airStrikeOfferButton, level.ShowAirStrikeVideoAd, lose.HideOfferButton);
        Wire(lose.storeButton, level.ShowStore);
        // Each name must be a public field of Level, or GetField returns null; the field gets a
        // canvas child named with a capital first letter, so ratePanelAsk becomes "RatePanelAsk".
        foreach (var panel in new[] { "startPanel", "pausePanel", "winPanel", "themePanel", "commonFrontPanel", "ratePanelAsk",
            "ratePanelPositive", "ratePanelNegative", "playsSection", "loadingImage" })
        {
            typeof(Level).GetField(panel).SetValue(level, Obj(char.ToUpper(panel[0]) + panel.Substring(1), canvas));
        }
        // These buttons must come after the panels above: with a panel still null, Obj would put
        // the button at the top of the scene.
        Wire("ResumeButton", level.pausePanel, level.ResumeGameFromPause);
        Wire("RestartButton", level.pausePanel, level.ReloadLevel);
        Wire("MenuButton", level.pausePanel, level.MainMenu);
        Wire("PauseStoreButton", level.pausePanel, level.ShowStore);
        Wire("PauseAirStrikeButton", level.pausePanel, level.AskToUseAirStrike);
        Wire("NextButton", level.winPanel, level.LoadNextLevel);
        Wire("WinRestartButton", level.winPanel, level.ReloadLevel);
        Wire("WinMenuButton", level.winPanel, level.MainMenu);
        Wire("CloseThemeButton", level.themePanel, level.CloseThemeUnlock);
        Wire("YesButton", level.ratePanelAsk, level.AskForReviewPositive);
        Wire("NoButton", level.ratePanelAsk, level.AskForReviewNegative);
        Wire("RateButton", level.ratePanelPositive, level.AskForReviewPositiveToRateScreen);
        Wire("RateCloseButton", level.ratePanelPositive, level.AskForReviewPositiveClose);
        Wire("EmailButton", level.ratePanelNegative, level.AskForReviewNegativeEmail);
        Wire("EmailCloseButton", level.ratePanelNegative, level.AskForReviewNegativeClose);
        level.startHighscore = Label("StartHighscore", level.startPanel);
        level.levelText = Label("LevelText", level.startPanel);
        level.winMessage = Label("WinMessage", level.winPanel);
        level.scoreText = Label("WinScore", level.winPanel);
        level.highscoreText = Label("Highscore", level.pausePanel);
        level.soundSetting = Add<Toggle>("SoundToggle", level.pausePanel);
        level.soundSetting.onValueChanged.AddListener(level.UpdateSoundSetting);
        // Two objects named "AirStrikeText", one on the canvas and one in the pause panel, each
        // with its own Text.
        level.airStrikeText = new[] { canvas, level.pausePanel }.Select(p =>
        {
            var text = Add<AirStrikeText>("AirStrikeText", p);
            text.airStrikeText = text.gameObject.AddComponent<Text>();
            return text;
        }).ToArray();
        // Level is filled last, after all its wired fields are set.
        Fill(level);
    }

    // ---- the developers' test scene ----

    private static void DevToolsScene()
    {
        Add<Camera>("Camera").transform.position = new Vector3(0, 0, -10);
        Add<DetectLeaks>("DetectLeaks");
        Add<Test>("Test");
        Add<DrawGrid>("DrawGrid");
        var push = Add<ExplotionAtMouseclick>("ExplotionAtMouseclick");
        // A push of force 5000 with radius 20.
        push.force = 5000;
        push.radius = 20;
        for (int i = 0; i < 2; i++)
        {
            var box = Obj("Box" + (i + 1));
            // The boxes sit at x -2 and 2, from i * 4 - 2 for i of 0 and 1.
            box.transform.position = new Vector3(i * 4 - 2, 0, 0);
            var body = box.AddComponent<Rigidbody>();
            // The boxes get no gravity, and each gets its own named material.
            body.useGravity = false;
            box.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "BoxMaterial" + (i + 1) };
        }
    }
}
