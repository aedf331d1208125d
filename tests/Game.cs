using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The example's start, run by a test: one game in its own data folder, played by commands.</summary>
public sealed class Game : IDisposable
{
    public readonly List<string> Log = new List<string>();
    public readonly string Dir = Path.Combine(Path.GetTempPath(), "zombietest-" + Guid.NewGuid().ToString("N"));

    private readonly object scene;

    /// <summary>Starts in scene 0, or in the scene of that name.</summary>
    public Game(string sceneName = null)
    {
        scene = sceneName ?? (object)0;
        Start();
    }

    private void Start()
    {
        Host.Reset(Dir);
        Host.Log = Log.Add;
        Scenes.Register();
        Host.LoadScene(scene);
        Host.Frame();
    }

    public Game Run(params string[] lines)
    {
        foreach (var line in lines) Commands.Run(line);
        return this;
    }

    /// <summary>Quits as the engine does and starts again in the same folder.</summary>
    public void Restart()
    {
        Host.Quit();
        Log.Clear();
        Start();
    }

    public string Show(string name)
    {
        int n = Log.Count;
        Commands.Run("show " + name);
        var shown = string.Join("\n", Log.Skip(n));
        Log.RemoveRange(n, Log.Count - n);
        return shown;
    }

    public bool Logged(string part) { return Log.Any(l => l.Contains(part)); }

    public static bool Active(string name) { return Host.Find(name) != null; }

    /// <summary>Whether a live object of that name is there, active or not.</summary>
    public static bool Exists(string name) { return Resources.FindObjectsOfTypeAll(typeof(GameObject)).Any(o => o.name == name); }

    /// <summary>The last line that the banner logged.</summary>
    public string Banner() { return Log.Last(l => l.StartsWith("[banner]")); }

    public static T Find<T>() where T : UnityEngine.Object { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }

    /// <summary>The drag that aims at a world point: the reticle sits 2 left and 1 up of the touch,
    /// and a pixel is 1/50 of a world unit from the screen's centre at (0, 0).</summary>
    public static string Aim(float x, float y) { return "drag 1100 100 " + (x + 17) * 50 + " " + (y + 9) * 50; }

    /// <summary>Opens a level through the menus; the stars and unlocks it needs are saved first.</summary>
    public Game PlayLevel(int theme, int level, int chapter = 1)
    {
        string ch = chapter == 1 ? "" : chapter.ToString();
        if (theme > 1) SavePlayerData.SetInt("t1stars" + ch, 9);
        if (level > 1) SavePlayerData.SetInt("thm" + theme + "unlock" + ch, level - 1);
        Run("click PlayButton");
        if (chapter > 1) Run("toggle Chapter" + chapter + "Tab");
        return Run("click Theme" + theme, "click Level" + level, "wait 2.1");
    }

    public void Dispose()
    {
        var errors = Host.Errors.ToList();
        Host.Log = Console.WriteLine;
        if (Directory.Exists(Dir)) Directory.Delete(Dir, true);
        Assert.Empty(errors);
    }
}
