/*
 * Checks the game's persistence and progress rules: save files and player prefs, recharging plays
 * and offers, stars and score records, analytics and the review prompt, layout by screen size,
 * level serialisation and developer tools. Most tests run inside a Game in a using block, drive it
 * with Run commands, then read state from SaveData, SavePlayerData, PlayerPrefs, the scene or the
 * captured log. Several tests write stored values directly before play, so the state the game
 * starts from is set without playing for it.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public class RuleTests
{
    [Fact]
    public void SaveFileValuesSurviveARestartAndAnEditedValueReadsAsItsDefault()
    {
        using var g = new Game();
        // Spending one energy and the offer before restarting shows both were written out: energy
        // reads 7 and the offer 0 afterward.
        SaveData.energy.Use();
        SaveData.airStrikeOffer.Use();
        g.Restart();
        Assert.Equal(7, SaveData.energy.energy);
        Assert.Equal(0, SaveData.airStrikeOffer.offer);

        var file = new ObfuscatedFile("edited");
        file.SetInt("count", 5);
        file.SetString("name", "zed");
        file.Save();
        // The file on disk is named with the GRHash of its key plus .txt, and exactly one such
        // file must exist.
        string path = Directory.GetFiles(g.Dir).Single(f => f.EndsWith(GRHash.GetHash("edited") + ".txt"));
        Assert.Equal(5, new ObfuscatedFile("edited").GetInt("count"));
        byte[] bytes = File.ReadAllBytes(path);
        // One byte of the stored name is replaced and one bit at a fixed offset is flipped, so the
        // file on disk no longer matches what was saved.
        int at = System.Text.Encoding.ASCII.GetString(bytes).IndexOf("zed");
        bytes[at] = (byte)'q';
        int value = 12 + 4 + 1 + 32;
        bytes[value] ^= 1;
        File.WriteAllBytes(path, bytes);
        var edited = new ObfuscatedFile("edited");
        // Both reads fall back to the supplied defaults once the file has been altered.
        Assert.Equal(-1, edited.GetInt("count", -1));
        Assert.Equal("none", edited.GetString("name", "none"));
    }

    [Fact]
    public void SavePlayerDataMasksItsIntsUnderHashedKeys()
    {
        using var g = new Game();
        SavePlayerData.SetInt("lvstars7", 3);
        Assert.False(PlayerPrefs.HasKey("lvstars7"));
        // The value is stored under the GRHash of the key, XORed with 9944321, and the plain key
        // is absent; a key never set reads as 0.
        Assert.Equal(3 ^ 9944321, PlayerPrefs.GetInt(GRHash.GetHash("lvstars7")));
        Assert.Equal(3, SavePlayerData.GetInt("lvstars7"));
        Assert.Equal(0, SavePlayerData.GetInt("never"));
    }

    [Fact]
    public void PlaysAndTheVideoOfferRechargeOverTime()
    {
        using var g = new Game();
        var file = new ObfuscatedFile("recharge");
        file.SetInt("plays_energy", 3);
        file.SetDateTime("plays_recharge", DateTime.UtcNow.AddMinutes(-31));
        var plays = new EnergySystem(file, "plays", 8, 900, "Plays");
        // With 3 plays and the last recharge 31 minutes ago at 900 seconds each, two periods have
        // passed, so energy becomes 3 + 2 = 6 and the next recharge is still ahead.
        plays.Update();
        Assert.Equal(6, plays.energy);
        Assert.True(plays.nextRecharge > DateTime.UtcNow);
        plays.Refill();
        // After a refill, one use starts a fresh 900 second timer.
        plays.Use();
        Assert.InRange((plays.nextRecharge - DateTime.UtcNow).TotalSeconds, 899, 900);
        // Using well past the maximum of 8 leaves energy empty and Use returns false.
        for (int i = 0; i < 8; i++) plays.Use();
        Assert.False(plays.Use());
        Assert.True(plays.energyEmpty);

        file.SetInt("air_airoffer", 0);
        file.SetDateTime("air_airrecharge", DateTime.UtcNow.AddHours(-5));
        var offer = new AirStrikeOffer(file, "air", 1, 3600, "Air");
        // Five hours at 3600 seconds each would give five, but the offer stops at its maximum of
        // 1.
        offer.Update();
        Assert.Equal(1, offer.offer);
        Assert.False(offer.Give());
    }

    /// <summary>A miss, the cannon ball through the armoured zombie's helmet and head, then the other zombie.</summary>
    private static readonly string[] ThreeShotsOnLevel2 = { Game.Aim(-12, 5), "wait 9", Game.Aim(10, -6.2f), "wait 3", Game.Aim(4, -7.5f), "wait 7" };

    [Fact]
    public void StarsFollowTheShotRecordAndUnlocksOnlyMoveForward()
    {
        using var g = new Game();
        g.PlayLevel(1, 2);
        // thm1unlock is preset to 5 and still reads 5 after the win, so winning does not lower it.
        SavePlayerData.SetInt("thm1unlock", 5);
        g.Run(ThreeShotsOnLevel2);
        Assert.True(Game.Active("WinPanel"));
        Assert.Equal(3, SavePlayerData.GetInt("shotslevel1"));
        // Three shots on this level earn two stars.
        Assert.Equal(2, SavePlayerData.GetInt("lvstars1"));
        Assert.Equal(5, SavePlayerData.GetInt("thm1unlock"));
        int score = ScoreManager.GetHighScore("scorelevel1");

        // A worse record of 4 is written before the replay; winning again in three shots brings it
        // back to 3 with the stars unchanged.
        SavePlayerData.SetInt("shotslevel1", 4);
        g.Run("click WinRestartButton", "wait 2.1").Run(ThreeShotsOnLevel2);
        Assert.True(Game.Active("WinPanel"));
        Assert.Equal(3, SavePlayerData.GetInt("shotslevel1"));
        Assert.Equal(2, SavePlayerData.GetInt("lvstars1"));
        // Theme totals match the level's high score and stars, so the second win does not add them
        // twice.
        Assert.Equal(score, SavePlayerData.GetInt("t1total"));
        Assert.Equal(2, SavePlayerData.GetInt("t1stars"));
    }

    [Fact]
    public void EachLevelSendsItsResultOnceAndTheReviewCanBeDeclined()
    {
        using var g = new Game();
        // The counter is preset to 4 so that this win brings up the review prompt.
        PlayerPrefs.SetInt("reviewcounter", 4);
        g.PlayLevel(1, 1).Run(Game.Aim(6, -7.5f), "wait 4", "click CloseThemeButton", "wait 2");
        Assert.True(Game.Active("RatePanelAsk"));
        g.Run("click NoButton", "click EmailButton", "wait 2", "click WinMenuButton", "wait 0.1");
        Assert.True(g.Logged("[email] to contact@studio.example: "));
        Assert.True(g.Logged("[analytics] ReviewPrompt enjoying=false, action=email"));
        // Even after the review steps and the return to the menu, LevelPlayed is logged exactly
        // once.
        Assert.Single(g.Log, l => l.StartsWith("[analytics] LevelPlayed"));
        Assert.True(g.Logged("interstitial shown MainMenu"));
    }

    [Fact]
    public void CameraSizeFollowsTheScreenAndWideScreensWidenTheBackground()
    {
        using var g = new Game();
        // Host.Reset changes the screen size, so scenes are registered and loaded again before
        // play; at 1024 by 768 the camera size is 11.25.
        Host.Reset(g.Dir, 1024, 768);
        Host.Log = g.Log.Add;
        Scenes.Register();
        Host.LoadScene(0);
        g.PlayLevel(1, 1);
        Assert.Equal(11.25f, Camera.main.orthographicSize);

        Host.Reset(g.Dir, 1920, 1080);
        Scenes.Register();
        Host.LoadScene(0);
        Host.Frame();
        // At 1920 by 1080 both backgrounds scale 1.2 horizontally, to three decimals, and the
        // level camera size is 5.
        Assert.Equal(1.2f, Host.Find("MenuBackground(Clone)").transform.localScale.x, 3);
        Assert.Equal(1.2f, Host.Find("CanvasBackground").transform.localScale.x, 3);
        g.PlayLevel(1, 1);
        Assert.Equal(-16.18f, Host.Find("leftObject").transform.position.x);
        Assert.Equal(new Vector3(1.15f, 1, 1), Host.Find("topObject").transform.localScale);
        Assert.Equal(5f, Camera.main.orthographicSize);
    }

    [Fact]
    public void PlacedObjectsWriteTheirDataAndArePlacedAgainFromIt()
    {
        using var g = new Game();
        g.PlayLevel(4, 1);
        Assert.Equal(new Vector3(0, 8, 0), Host.Find("Switch").transform.position);
        // Data from every LevelSaveable except magnets, headed by the LevelSettings data, becomes
        // the level JSON as a list of string-keyed dictionaries.
        var saved = Object.FindObjectsOfType<LevelSaveable>().Where(s => !(s is Magnet)).Select(s => s.GetSaveData())
            .Prepend(Game.Find<LevelSettings>().GetSaveData()).ToList();
        string json = JsonSerializer.Serialize(saved.Select(h => h.Cast<DictionaryEntry>().ToDictionary(e => (string)e.Key, e => e.Value)));
        // Every saveable is destroyed at once so that only reloaded objects are found afterward.
        foreach (var s in Object.FindObjectsOfType<LevelSaveable>()) Object.DestroyImmediate(s.gameObject);
        Level.LoadLevelFromJSON(json, false);
        var again = Object.FindObjectsOfType<LevelSaveable>().Select(s => s.GetSaveData()).ToList();
        // The reloaded list has no LevelSettings entry, hence one fewer.
        Assert.Equal(saved.Count - 1, again.Count);
        foreach (var pair in saved.Skip(1).Zip(again))
        {
            // Entries are paired by position and compared as floats to three decimals, with string
            // values read as 0 so that only numbers are checked.
            foreach (DictionaryEntry e in pair.First) Assert.Equal(Convert.ToSingle(e.Value is string ? 0 : e.Value), Convert.ToSingle(pair.Second[e.Key] is string ? 0 : pair.Second[e.Key]), 3);
        }
        // Loading from JSON also leaves three entries in ProjectileManager.projectiles.
        Assert.Equal(3, ProjectileManager.projectiles.Length);
    }

    [Fact]
    public void DeveloperToolsCountLogAndPush()
    {
        // Setting canShootBullet false before the DevTools scene starts means a true read later
        // shows that scene turned it on.
        ProjectileManager.canShootBullet = false;
        using var g = new Game("DevTools");
        g.Run("wait 0.2");
        Assert.True(ProjectileManager.canShootBullet);
        Assert.True(g.Logged("MeshRenderer: Box1 : BoxMaterial1"));
        Assert.Contains("GameObjects 7", GUILayout.Labels);
        Assert.Contains("Materials 2", GUILayout.Labels);
        // A drag that starts and ends at (700, 500) pushes Box1 left and Box2 right and adds
        // material instances, raising the count from 2 to 4.
        g.Run("drag 700 500 700 500", "wait 2");
        Assert.True(g.Logged("Box2 : BoxMaterial2 (Instance)"));
        Assert.Contains("Materials 4", GUILayout.Labels);
        Assert.True(Host.Find("Box1").rigidbody.velocity.x < 0);
        Assert.True(Host.Find("Box2").rigidbody.velocity.x > 0);
    }
}
