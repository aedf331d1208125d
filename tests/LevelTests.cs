/*
 * Plays levels end to end through the Game harness. Menu clicks, waits, drags built by Game.Aim
 * and key presses go in, and the tests read back scene objects, static manager fields, saved
 * values and log lines. Each test owns a Game in a fresh temporary folder, and disposing it fails
 * the test if the host recorded errors. Restart reloads in the same folder, so saved data such as
 * the air strike count carries over, while PlayLevel seeds the stars and unlocks a level needs.
 * The "wait 2.1" inside PlayLevel outlasts the start panel, which the first test shows gone after
 * about two seconds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// At 0.1 s the start panel still covers level 1, so shooting is blocked and three projectile
    /// images show the shots left. Two seconds later the panel is gone and shooting is allowed.
    /// Energy reads 7 once the level is open, one below the 8 that MorePlaysVideoRefillsThePlays
    /// fills it to.
    /// </summary>
    [Fact]
    public void LevelLoadsFromItsData()
    {
        using var g = new Game();
        g.Run("click PlayButton", "click Theme1", "click Level1", "wait 0.1");
        Assert.Equal(10f, Camera.main.orthographicSize);
        Assert.True(Game.Active("StartPanel"));
        Assert.Contains("LevelText \"Level 1\"", g.Show("StartPanel"));
        Assert.Contains("StartHighscore \"high score 0\"", g.Show("StartPanel"));
        Assert.Equal(new Vector3(6, -7.8f, -0.1f), Host.Find("Zombie").transform.position);
        Assert.Equal(4, Object.FindObjectsOfType<LevelBoxCollider>().Length);
        Assert.Equal(3, Object.FindObjectsOfType<Transform>().Count(t => t.name == "ProjectileImage(Clone)"));
        Assert.False(ProjectileManager.canShootBullet);
        g.Run("wait 2");
        Assert.False(Game.Active("StartPanel"));
        Assert.True(ProjectileManager.canShootBullet);
        Assert.Equal(7, SaveData.energy.energy);
    }

    /// <summary>
    /// The touch at (1150, 150) is the end point Game.Aim(6, -6) would give: 1150 / 50 - 17 = 6 and
    /// 150 / 50 - 9 = -6, which is where the reticle is expected. The same point is fed over three
    /// frames with different flags. Aiming is checked after the second frame and the shot after the
    /// third, with its speed read one frame later.
    /// </summary>
    [Fact]
    public void DragAimsAndReleaseFires()
    {
        using var g = new Game();
        g.PlayLevel(1, 1);
        var reticle = Game.Find<Reticle>();
        var arm = Game.Find<ProjectileManager>().armJoint;
        Input.SetTouch(1150, 150, true, true, false);
        Host.Frame();
        Input.SetTouch(1150, 150, false, true, false);
        Host.Frame();
        Assert.Equal(1, reticle.spriteRenderer.color.a);
        Assert.Equal(new Vector3(6, -6, 0), reticle.transform.position);
        Assert.NotEqual(Quaternion.identity.eulerAngles, arm.eulerAngles);
        Input.SetTouch(1150, 150, false, false, true);
        Host.Frame();
        Assert.Equal(0, reticle.spriteRenderer.color.a);
        Assert.Single(Object.FindObjectsOfType<Projectile>());
        Assert.Equal(2, ProjectileManager.projectileCount);
        Host.Frame();
        Assert.True(Game.Find<Projectile>().rigidbody.velocity.x > 20);
        Assert.Equal(2, Object.FindObjectsOfType<Transform>().Count(t => t.name == "ProjectileImage(Clone)"));
    }

    /// <summary>
    /// Game.Aim(6, -7.5) lands 0.3 above the zombie's (6, -7.8) position from the first test. It
    /// counts as a body shot worth 1000 that frees the torso but keeps the head jointed. The retry
    /// aims 0.8 higher, at -6.7, and the score reads 2000 with the head's joint and trigger
    /// removed.
    /// </summary>
    [Fact]
    public void BodyShotAndHeadShot()
    {
        using var g = new Game();
        g.PlayLevel(1, 1).Run(Game.Aim(6, -7.5f), "wait 1");
        Assert.Equal(1000, ScoreManager.GetScore());
        Assert.NotNull(Host.Find("Points1000(Clone)"));
        Assert.NotNull(Host.Find("Spatter(Clone)"));
        Assert.False(Host.Find("Torso").rigidbody.isKinematic);
        Assert.NotNull(Host.Find("Head").GetComponent<HingeJoint>());

        g.Run("click PauseButton", "click RestartButton", "wait 2.1", Game.Aim(6, -6.7f), "wait 1");
        Assert.Equal(2000, ScoreManager.GetScore());
        Assert.Null(Host.Find("Head").GetComponent<HingeJoint>());
        Assert.Null(Host.Find("HeadTrigger"));
    }

    /// <summary>
    /// KillZombie is called directly on the armoured zombie of level 2. The first call, with its
    /// fifth argument true, knocks off the helmet and returns false. The second, with it false,
    /// drops the static armour and turns the loose pieces on as non-kinematic. Only the third
    /// returns true and scores 1000.
    /// </summary>
    [Fact]
    public void ArmourTakesTheHelmetThenTheBodyArmour()
    {
        using var g = new Game();
        g.PlayLevel(1, 2);
        var armoured = Host.Find("ZombieArmor").GetComponent<Zombie>();
        Assert.False(armoured.KillZombie(false, 20, Vector3.forward, armoured.transform.position, true, true));
        Assert.Null(armoured.helmet.transform.parent);
        Assert.True(armoured.staticArmor.active);
        Assert.False(armoured.KillZombie(false, 20, Vector3.forward, armoured.transform.position, false, true));
        Assert.False(armoured.staticArmor.active);
        Assert.True(armoured.armor.All(a => a.gameObject.active && !a.isKinematic));
        Assert.True(armoured.KillZombie(false, 20, Vector3.forward, armoured.transform.position, false, true));
        Assert.Equal(1000, ScoreManager.GetScore());

        // After the restart a real shot at (10, -7.5) must drop the static armour within 100
        // frames while the torso stays kinematic. The cap keeps the loop finite, and the assert
        // after it reports the case where the armour never drops.
        g.Restart();
        g.PlayLevel(1, 2).Run(Game.Aim(10, -7.5f));
        armoured = Host.Find("ZombieArmor").GetComponent<Zombie>();
        for (int i = 0; i < 100 && armoured.staticArmor.active; i++) Host.Frame();
        Assert.False(armoured.staticArmor.active);
        Assert.True(armoured.torsoSprite.rigidbody.isKinematic);
    }

    /// <summary>
    /// A single hit wins level 1 at 7000. The theme panel opens first, and the win panel appears 3
    /// s after it is closed. The saved keys use the zero-based level index, so level 1 is stored
    /// under lvstars0 and scorelevel0, and winning it unlocks one more level of theme 1.
    /// </summary>
    [Fact]
    public void WinScoresBonusStarsUnlockAndTotals()
    {
        using var g = new Game();
        g.PlayLevel(1, 1).Run(Game.Aim(6, -7.5f), "wait 4");
        Assert.True(Game.Active("ThemePanel"));
        g.Run("click CloseThemeButton", "wait 3");
        Assert.Contains("WinMessage \"New High Score!\"\n  WinScore \"7000\"", g.Show("WinPanel"));
        Assert.Equal(7000, ScoreManager.GetHighScore("scorelevel0"));
        Assert.Equal(3, SavePlayerData.GetInt("lvstars0"));
        Assert.Equal(1, SavePlayerData.GetInt("shotslevel0"));
        Assert.Equal(1, SavePlayerData.GetInt("thm1unlock"));
        Assert.Equal(7000, SavePlayerData.GetInt("t1total"));
        Assert.Equal(3, SavePlayerData.GetInt("t1stars"));
        Assert.True(g.Logged("[analytics] LevelPlayed level=0, result=win, score=7000, stars=3"));

        // The replay spends a missed shot first, so the win scores 4000. The message changes to
        // Level Cleared!, and the saved high score, stars and theme total keep the better run's
        // values. NextButton then records level1 as the last level and opens Level 2.
        g.Run("click WinRestartButton", "wait 2.1", Game.Aim(-12, 5), "wait 12", Game.Aim(6, -7.5f), "wait 6");
        Assert.Contains("WinMessage \"Level Cleared!\"\n  WinScore \"4000\"", g.Show("WinPanel"));
        Assert.Equal(7000, ScoreManager.GetHighScore("scorelevel0"));
        Assert.Equal(3, SavePlayerData.GetInt("lvstars0"));
        Assert.Equal(3, SavePlayerData.GetInt("t1stars"));
        Assert.Equal(7000, SavePlayerData.GetInt("t1total"));
        g.Run("click NextButton", "wait 0.1");
        Assert.Equal("level1", PlayerPrefs.GetString("ltl"));
        Assert.Contains("LevelText \"Level 2\"", g.Show("StartPanel"));
    }

    /// <summary>
    /// Three shots are fired away from the zombie at (-12, 5), and frames run until none is live.
    /// The lose panel then appears between 4.9 and 5.1 s later and stops time. The first loss
    /// offers an air strike that raises the count from 1 to 2 and removes the offer. After the
    /// retry and a second loss, the store button shows and the offer does not.
    /// </summary>
    [Fact]
    public void SpentShotsLoseAfterFiveSeconds()
    {
        using var g = new Game();
        g.PlayLevel(1, 1).Run(Game.Aim(-12, 5), Game.Aim(-12, 5), Game.Aim(-12, 5));
        while (ProjectileManager.LiveProjectiles()) Host.Frame();
        g.Run("wait 4.9");
        Assert.False(Game.Active("LosePanel"));
        g.Run("wait 0.2");
        Assert.True(Game.Active("LosePanel"));
        Assert.True(Game.Active("airStrikeOfferButton"));
        Assert.False(Game.Active("storeButton"));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(g.Logged("[analytics] LevelPlayed level=0, result=lose"));
        g.Run("click airStrikeOfferButton");
        Assert.Equal(2, StoreController.AirStrikeCount());
        Assert.False(Game.Active("airStrikeOfferButton"));
        Assert.True(Game.Active("LosePanel"));
        g.Run("click RetryButton", "wait 2.1", Game.Aim(-12, 5), Game.Aim(-12, 5), Game.Aim(-12, 5));
        while (ProjectileManager.LiveProjectiles()) Host.Frame();
        g.Run("wait 5.1");
        Assert.True(Game.Active("storeButton"));
        Assert.False(Game.Active("airStrikeOfferButton"));
    }

    /// <summary>
    /// Escape pauses at time scale 0, and a second escape leaves the pause panel open. The harness
    /// refuses NextButton mid-level. Restarting from pause logs a quit result and shows the start
    /// panel again, and the menu button after that removes the level and returns to level select
    /// scrolled to 2000.
    /// </summary>
    [Fact]
    public void PauseResumeRestartAndMenu()
    {
        using var g = new Game();
        g.PlayLevel(1, 1).Run("key escape");
        Assert.True(Game.Active("PausePanel"));
        Assert.Equal(0f, Time.timeScale);
        g.Run("key escape");
        Assert.True(Game.Active("PausePanel"));
        g.Run("click ResumeButton");
        Assert.False(Game.Active("PausePanel"));
        Assert.Equal(1f, Time.timeScale);
        g.Run("click NextButton");
        Assert.True(g.Logged("nothing named NextButton can be pressed"));
        g.Run("click PauseButton", "click RestartButton", "wait 0.1");
        Assert.True(Game.Active("StartPanel"));
        Assert.True(g.Logged("[analytics] LevelPlayed level=0, result=quit"));
        g.Run("wait 2", "key escape", "click MenuButton", "wait 0.1");
        Assert.Null(Game.Find<Level>());
        Assert.True(Game.Active("LevelSelect"));
        Assert.Equal(2000, Game.Find<LevelSelectManager>().scrollObject.anchoredPosition.x);
    }

    /// <summary>
    /// Level 3, logged as level 2, starts with one air strike. Confirming the alert drops ten bombs
    /// and spends it, and within 3 s no zombie is left; the win panel follows with two stars saved.
    /// The zero count survives the restart, so the same button then opens the store with time
    /// stopped. MainMenuToStore is called directly, and closing the store after that lands on the
    /// main panel.
    /// </summary>
    [Fact]
    public void AirStrikeKillsEveryZombieAndCostsOne()
    {
        using var g = new Game();
        g.PlayLevel(1, 3).Run("click AirStrikeButton");
        Assert.True(g.Logged("[alert] Use an Air Strike? You have 1. [Yes] [No]"));
        g.Run("alert Yes");
        Assert.Equal(10, Object.FindObjectsOfType<AirStrikeBomb>().Length);
        Assert.Equal(0, StoreController.AirStrikeCount());
        Assert.True(g.Logged("[analytics] UsedAirStrike level=2, airStrikesRemaining=0"));
        g.Run("wait 3");
        Assert.Equal(0, ZombieManager.GetZombieCount());
        Assert.Empty(Object.FindObjectsOfType<Zombie>());
        g.Run("wait 6");
        Assert.True(Game.Active("WinPanel"));
        Assert.Equal(2, SavePlayerData.GetInt("lvstars2"));
        g.Restart();
        Assert.Equal(0, StoreController.AirStrikeCount());
        g.PlayLevel(1, 3).Run("click AirStrikeButton");
        Assert.True(Game.Active("Store"));
        Assert.Equal(0f, Time.timeScale);
        Game.Find<Level>().MainMenuToStore();
        g.Run("wait 0.1", "click CloseStoreButton");
        Assert.True(Game.Active("MainPanel"));
    }

    /// <summary>
    /// The store opened from the pause panel keeps time at 0 throughout. A video reward closes it
    /// back to the pause panel, and the level's counter reads x2. One social reward, using
    /// whichever of the two buttons is shown, makes it x3. Resume restores time scale 1.
    /// </summary>
    [Fact]
    public void StoreInALevelPausesAndShowsTheCountInTheLevel()
    {
        using var g = new Game();
        g.PlayLevel(1, 1).Run("click PauseButton", "click PauseStoreButton");
        Assert.Equal(0f, Time.timeScale);
        g.Run("click VideoButton");
        Assert.Contains("AirStrikeText \"x2\"", g.Show("Canvas"));
        Assert.False(Game.Active("Store"));
        Assert.True(Game.Active("PausePanel"));
        Assert.Equal(0f, Time.timeScale);
        g.Run("alert OK", "click PauseStoreButton");
        g.Run("click " + (Game.Active("FacebookButton") ? "FacebookButton" : "TwitterButton"));
        Assert.Contains("AirStrikeText \"x3\"", g.Show("Canvas"));
        Assert.Equal(0f, Time.timeScale);
        g.Run("click ResumeButton");
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>
    /// Clearing the incentivized ad leaves no video ready. Pressing the button then closes the
    /// store without an earned alert, from the menu and from a level alike, and the count stays at
    /// 1.
    /// </summary>
    [Fact]
    public void AVideoThatIsNotReadyEarnsNothing()
    {
        using var g = new Game();
        g.Run("click StoreButton");
        Heyzap.HZIncentivizedAd.Clear();
        g.Run("click VideoButton", "wait 0.1");
        Assert.False(Game.Active("Store"));
        Assert.False(g.Logged("You earned"));
        Assert.Equal(1, StoreController.AirStrikeCount());
        g.Restart();
        g.PlayLevel(1, 1).Run("click PauseButton", "click PauseStoreButton");
        Heyzap.HZIncentivizedAd.Clear();
        g.Run("click VideoButton", "wait 0.1");
        Assert.Contains("AirStrikeText \"x1\"", g.Show("Canvas"));
        Assert.False(g.Logged("You earned"));
    }

    /// <summary>
    /// reviewcounter starts at 3, and the first win raises it to 4. The next win opens the rating
    /// prompt and saves the version string. Saying yes and rating logs both steps, and a further
    /// win shows the win panel with no prompt.
    /// </summary>
    [Fact]
    public void ReviewPromptOnTheFifthWin()
    {
        using var g = new Game();
        PlayerPrefs.SetInt("reviewcounter", 3);
        g.PlayLevel(1, 1).Run(Game.Aim(6, -7.5f), "wait 4", "click CloseThemeButton", "wait 3");
        Assert.Equal(4, PlayerPrefs.GetInt("reviewcounter"));
        g.Run("click WinRestartButton", "wait 2.1", Game.Aim(6, -7.5f), "wait 6");
        Assert.True(Game.Active("RatePanelAsk"));
        Assert.Equal(2, StoreController.AirStrikeCount());
        Assert.Equal("2.0.1", PlayerPrefs.GetString("reviewversion"));
        g.Run("click YesButton", "click RateButton");
        Assert.True(g.Logged("[analytics] ReviewPrompt enjoying=true, action=rate"));
        Assert.True(g.Logged("[review] store review page opened"));
        g.Run("wait 2", "click WinRestartButton", "wait 2.1", Game.Aim(6, -7.5f), "wait 6");
        Assert.False(Game.Active("RatePanelAsk"));
        Assert.True(Game.Active("WinPanel"));
    }

    /// <summary>
    /// With adCounter zeroed in the menu, opening level 1 leaves it at 2 and each restart adds 1,
    /// so it reads 2 + 9 = 11 after nine restarts without an interstitial. The tenth restart shows
    /// the between-game interstitial and puts the counter back to 0. The banner is hidden in play
    /// and shown again on pause.
    /// </summary>
    [Fact]
    public void BetweenGameAdsCountNewLevelsAndRetries()
    {
        using var g = new Game();
        g.PlayLevel(1, 2).Run("click PauseButton", "click MenuButton", "wait 0.1");
        Level.adCounter = 0;
        g.Run("click Level1", "wait 2.1");
        Assert.Equal(2, Level.adCounter);
        Assert.Equal("[banner] hidden", g.Banner());
        for (int i = 0; i < 9; i++) g.Run("click PauseButton", "click RestartButton", "wait 0.1");
        Assert.Equal(11, Level.adCounter);
        Assert.False(g.Logged("interstitial shown BetweenGame"));
        g.Run("click PauseButton", "click RestartButton", "wait 0.1");
        Assert.True(g.Logged("interstitial shown BetweenGame"));
        Assert.Equal(0, Level.adCounter);
        g.Run("wait 2", "key escape");
        Assert.Equal("[banner] shown", g.Banner());
    }
}
