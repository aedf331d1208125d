/*
 * Drives the main menu scene through the Game harness: start-up, the panel chosen on return from a
 * level, theme and level selection, store rewards and purchases, the plays refill, the sound
 * setting, the back key, the scene's helper objects, links and quitting. Several tests set
 * preferences and then reload scene 0 with Host.LoadScene, or restart in the same folder, to check
 * what the menu does with saved values.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// On the first start the main panel shows with music, banner and session logs, and the save
    /// data is initialised. No start-up interstitial is shown then; one is shown only after a
    /// restart in the same folder.
    /// </summary>
    [Fact]
    public void StartOpensTheMainMenuAndAShownStartUpAdOnlyLater()
    {
        using var g = new Game();
        Assert.True(Game.Active("MainPanel"));
        Assert.False(Game.Active("ThemeSelect"));
        Assert.True(Game.Find<MainMenu>().audio.isPlaying);
        Assert.Equal("[banner] shown", g.Banner());
        Assert.True(g.Logged("[flurry] session started") && g.Logged("[analytics] started"));
        Assert.NotNull(Game.Find<ChartboostSDK.Chartboost>());
        Assert.True(SaveData.initialized);
        Assert.False(g.Logged("interstitial shown StartUp"));
        g.Restart();
        Assert.True(g.Logged("interstitial shown StartUp"));
    }

    /// <summary>
    /// fromGame picks the panel on load: 3 opens the store, 1 the level select and 2 the theme
    /// select. With ltli at 20, the level list is scrolled to 1000. After loading, fromGame reads
    /// 0.
    /// </summary>
    [Fact]
    public void FromGamePicksThePanel()
    {
        using var g = new Game();
        PlayerPrefs.SetInt("fromGame", 3);
        Host.LoadScene(0);
        Assert.True(Game.Active("Store"));
        PlayerPrefs.SetInt("ltli", 20);
        PlayerPrefs.SetInt("fromGame", 1);
        Host.LoadScene(0);
        Assert.True(Game.Active("LevelSelect"));
        Assert.Equal(1000, Game.Find<LevelSelectManager>().scrollObject.anchoredPosition.x);
        PlayerPrefs.SetInt("fromGame", 2);
        Host.LoadScene(0);
        Assert.True(Game.Active("ThemeSelect"));
        Assert.Equal(0, PlayerPrefs.GetInt("fromGame"));
    }

    /// <summary>
    /// With 72 stars and 5000 points saved for chapter 2, theme 1 shows them against 180 stars and
    /// theme 2 opens. Choosing theme 2 saves the theme, the chapter and a leaderboard id. With the
    /// stars set back to 0, theme 2 shows as locked needing 3 stars, and a click on it is refused.
    /// </summary>
    [Fact]
    public void ThemeSelectShowsCompletionLocksAndChoosesATheme()
    {
        using var g = new Game();
        SavePlayerData.SetInt("t1stars2", 72);
        SavePlayerData.SetInt("t1total2", 5000);
        g.Run("click PlayButton", "toggle Chapter2Tab");
        string shown = g.Show("ThemeSelect");
        Assert.Contains("subtitle \"10% Complete\"", shown);
        Assert.Contains("Theme1\n    Unlocked\n      TotalScore \"5000\"\n      TotalStars \"72/180\"", shown);
        g.Run("click Theme2");
        Assert.Equal("theme_2", PlayerPrefs.GetString("theme"));
        Assert.Equal("2", PlayerPrefs.GetString("chapter"));
        Assert.Equal("666646", PlayerPrefs.GetString("gcleaderboard"));
        Assert.True(Game.Active("LevelSelect"));

        SavePlayerData.SetInt("t1stars2", 0);
        g.Run("key escape", "toggle Chapter2Tab");
        Assert.Contains("Theme2 [locked]\n    Locked\n      StarsToUnlock \"3\"", g.Show("ThemeSelect"));
        g.Run("click Theme2");
        Assert.True(g.Logged("nothing named Theme2 can be pressed"));
        Assert.True(Game.Active("ThemeSelect"));
    }

    /// <summary>
    /// thm1unlock 1 opens levels 1 and 2 and leaves level 3 locked, and level 1 shows two stars
    /// from lvstars0. The header's star total reads 0/180 with t1stars unset, while its score shows
    /// t1total. Opening level 2 saves the zero-based index 1 and the name level1.
    /// </summary>
    [Fact]
    public void LevelSelectShowsLocksStarsTotalsAndLoadsTheLevel()
    {
        using var g = new Game();
        SavePlayerData.SetInt("thm1unlock", 1);
        SavePlayerData.SetInt("lvstars0", 2);
        SavePlayerData.SetInt("t1total", 9000);
        g.Run("click PlayButton", "click Theme1");
        string shown = g.Show("LevelSelect");
        Assert.Contains("Level1\n      levelNumber \"1\"\n      star1\n      star2\n    Level2", shown);
        Assert.Contains("Level3 [locked]", shown);
        Assert.Contains("chapterTitle \"Chapter 1\"\n  stageTitle \"Stage 1\"\n  totalScore \"9000\"\n  totalStars \"0/180\"", shown);
        g.Run("click Level3");
        Assert.True(g.Logged("nothing named Level3 can be pressed"));
        g.Run("click Level2", "wait 0.1");
        Assert.NotNull(Game.Find<Level>());
        Assert.Equal("level1", PlayerPrefs.GetString("ltl"));
        Assert.Equal(1, PlayerPrefs.GetInt("ltli"));
    }

    /// <summary>
    /// Each reward is taken once: the video, then one social button and then the other each add an
    /// air strike, so the count goes 1, 2, 3, 4. A used reward's button can no longer be pressed.
    /// The video's countdown reads between 58:00 and 59:59. A purchase that is not paid leaves the
    /// count at 4 while still playing the button sound.
    /// </summary>
    [Fact]
    public void StoreOffersRewardsOnceAndRefusesPurchases()
    {
        using var g = new Game();
        g.Run("click StoreButton", "click VideoButton", "wait 0.1");
        Assert.Equal(2, StoreController.AirStrikeCount());
        Assert.True(g.Logged("[alert] Congratulations!: You earned an Air Strike. [OK]"));
        g.Run("alert OK", "click StoreButton", "click VideoButton");
        Assert.True(g.Logged("nothing named VideoButton can be pressed"));
        Assert.Equal(2, StoreController.AirStrikeCount());
        string social = Game.Active("FacebookButton") ? "Facebook" : "Twitter";
        string other = social == "Facebook" ? "Twitter" : "Facebook";
        g.Run("click " + social + "Button", "alert OK", "click StoreButton", "click " + social + "Button");
        Assert.True(g.Logged("nothing named " + social + "Button can be pressed"));
        Assert.Equal(3, StoreController.AirStrikeCount());
        g.Run("click " + other + "Button", "alert OK", "click StoreButton", "click VideoNotAvailable");
        Assert.True(g.Logged("[analytics] FacebookOffer") && g.Logged("[analytics] TwitterOffer"));
        Assert.True(g.Logged("nothing named VideoNotAvailable can be pressed"));
        Assert.Matches("Available in 5[89]:[0-5][0-9]", g.Show("VideoNotAvailable"));
        g.Run("toggle Pack50", "click BuyButton");
        Assert.True(g.Logged("[billing] " + Prefs.IAP_50AIRSTRIKES + ": not paid"));
        Assert.True(Game.Find<StorePopup>().buttonPressSound.audio.isPlaying);
        Assert.Contains("AirStrikeCount \"4\"", g.Show("Store"));
        g.Run("click CloseStoreButton");
        Assert.False(Game.Active("Store"));
    }

    /// <summary>
    /// With Billing.paysForTest set, buying the ten pack adds 10 to the starting 1, giving 11.
    /// </summary>
    [Fact]
    public void PaidPurchaseAddsThePack()
    {
        using var g = new Game();
        Billing.paysForTest = true;
        g.Run("click StoreButton", "toggle Pack10", "click BuyButton");
        Assert.Equal(11, StoreController.AirStrikeCount());
        Assert.Contains("You have 11 Air Strikes", g.Show("Store"));
    }

    /// <summary>
    /// After one play is used, the plays video refills energy to 8 and closes the panel.
    /// </summary>
    [Fact]
    public void MorePlaysVideoRefillsThePlays()
    {
        using var g = new Game();
        SaveData.energy.Use();
        g.Run("click moreButton");
        Assert.Contains("amountText \"Earn 8 Plays\"", g.Show("MorePlays"));
        g.Run("click PlaysVideoButton");
        Assert.Equal(8, SaveData.energy.energy);
        Assert.False(Game.Active("MorePlays"));
    }

    /// <summary>
    /// Flipping the toggle silences the music and sound effects, and after a restart the toggle
    /// shows [on] with the music still silent. In level 2 a shot at (1, -9) leaves the crate quiet.
    /// Flipping the toggle from the pause panel brings back sound effects, and the next shot makes
    /// the crate play.
    /// </summary>
    [Fact]
    public void SoundSettingIsRemembered()
    {
        using var g = new Game();
        var menu = Game.Find<MainMenu>();
        g.Run("toggle SoundToggle");
        Assert.False(menu.audio.isPlaying);
        Assert.False(SoundManager.SoundFX());
        g.Restart();
        Assert.Contains("SoundToggle [on]", g.Show("Canvas"));
        Assert.False(Game.Find<MainMenu>().audio.isPlaying);
        g.PlayLevel(1, 2).Run(Game.Aim(1, -9), "wait 0.6");
        Assert.False(Host.Find("Crate").audio.isPlaying);
        g.Run("click PauseButton", "toggle SoundToggle", "click ResumeButton", Game.Aim(1, -9), "wait 1.2");
        Assert.True(SoundManager.SoundFX());
        Assert.True(Host.Find("Crate").audio.isPlaying);
    }

    /// <summary>
    /// The level select's back button and escape both return to theme select, and escape there
    /// returns to the main panel. At that point the ad layer logs that no ad is on screen.
    /// </summary>
    [Fact]
    public void EscapeGoesAPanelBack()
    {
        using var g = new Game();
        g.Run("click PlayButton", "click Theme1", "click LevelBackButton");
        Assert.True(Game.Active("ThemeSelect"));
        g.Run("click Theme1", "key escape");
        Assert.True(Game.Active("ThemeSelect"));
        g.Run("key escape");
        Assert.True(Game.Active("MainPanel"));
        Assert.True(g.Logged("[ads] back pressed: no ad on screen"));
    }

    /// <summary>
    /// Checks which helper objects the menu removes or keeps, that DebugInfo stays present but
    /// inactive, and the positions, velocity, offset and scale the helpers set. Reloading with
    /// fbLiked set removes the like button and leaves one OnlyOneInstance. With chapter 2 saved,
    /// the chapter 1 note stays hidden.
    /// </summary>
    [Fact]
    public void SceneHelpersKeepOrRemoveTheirObjects()
    {
        using var g = new Game();
        foreach (var gone in new[] { "PaidVersionBadge", "MacOnly", "IPadOnly", "NotOnAndroid", "GameCenterButton", "TapjoyButton", "GRGameCenter" })
        {
            Assert.False(Game.Exists(gone), gone);
        }
        foreach (var kept in new[] { "FreeVersionBadge", "MobileOnly", "AllDevices", "Logo", "FacebookLike", "MenuButtonsAndroid(Clone)", "MenuBackground(Clone)" })
        {
            Assert.True(Game.Active(kept), kept);
        }
        Assert.True(Game.Exists("DebugInfo") && !Game.Active("DebugInfo"));
        Assert.Equal(new Vector3(0, -0.5f, 0), Host.Find("Version").transform.position);
        Assert.Equal(new Vector3(0.5f, 0, 0), Host.Find("PlatformNote").transform.position);
        Assert.Equal(new Vector3(0, 0, 1.1f), Host.Find("MenuBackground(Clone)").transform.position);
        Assert.Equal(Vector3.zero, Host.Find("rotor").transform.position);
        Assert.NotEqual(Vector3.zero, Host.Find("Cloud").rigidbody.velocity);
        Assert.Equal(new Vector2(50, 50), Host.Find("CanvasBackground").GetComponent<RectTransform>().offsetMax);
        Assert.Equal(Vector3.one, Host.Find("MenuBackground(Clone)").transform.localScale);
        PlayerPrefs.SetInt("fbLiked", 1);
        PlayerPrefs.SetString("chapter", "2");
        Host.LoadScene(0);
        Host.Frame();
        Assert.Null(Host.Find("FacebookLike"));
        Assert.Single(Object.FindObjectsOfType<OnlyOneInstance>());
        g.Run("click PlayButton", "click Theme1");
        Assert.False(Game.Active("Chapter1Note"));
    }

    /// <summary>
    /// The more-games and sequel buttons each open a store link, and the button press is logged
    /// with the version. The leaderboard button adds no log line and opens no panel. QuitButton
    /// requests the quit only after a wait of up to 0.3 s, while ExitButton after a restart
    /// requests it at once.
    /// </summary>
    [Fact]
    public void LinksQuitAndTheLeaderboardButton()
    {
        using var g = new Game();
        g.Run("click MoreGamesButton", "click SequelButton");
        Assert.True(g.Logged("OpenURL: http://market.android.com/developer?pub="));
        Assert.Contains(g.Log, l => l.StartsWith("[analytics] ButtonPress") && l.EndsWith(" version=2.0.1"));
        Assert.True(g.Logged("OpenURL: https://play.google.com/store/apps/details?id="));
        int lines = g.Log.Count;
        g.Run("click LeaderboardButton");
        Assert.Equal(lines, g.Log.Count);
        Assert.True(Game.Active("MainPanel"));
        Assert.False(Game.Active("ThemeSelect") || Game.Active("LevelSelect") || Game.Active("Store") || Game.Active("MorePlays"));
        g.Run("click QuitButton");
        Assert.False(Host.QuitRequested);
        g.Run("wait 0.3");
        Assert.True(Host.QuitRequested);
        g.Restart();
        g.Run("click ExitButton");
        Assert.True(Host.QuitRequested);
    }
}
