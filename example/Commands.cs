// The host's part of what a player does: one typed command a line, each followed by its frames.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    /// <summary>Runs one command; false at quit.</summary>
    public static bool Run(string line)
    {
        var w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        switch (w[0])
        {
            case "quit": return false;
            case "click": Click(w[1]); break;
            case "toggle": Toggle(w[1]); break;
            case "drag": Drag(F(w[1]), F(w[2]), F(w[3]), F(w[4])); break;
            case "key":
                Input.SetKey(KeyCode.Escape, KeyCode.None);
                Host.Frame();
                Input.SetKey(KeyCode.None, KeyCode.Escape);
                break;
            case "alert":
                if (!EtceteraAndroid.PressAlertButton(line.Trim().Substring(6))) Host.Log("no alert with that button");
                break;
            case "wait":
                for (int i = (int)Math.Round(F(w[1]) / Host.FrameStep); i > 1; i--) Host.Frame();
                break;
            case "show":
                if (w.Length == 1) Show(null);
                else if (Active(w[1]) != null) Show(Host.Find(w[1]));
                return true;
            default: Host.Log("unknown command: " + w[0]); return true;
        }
        Host.Frame();
        return true;
    }

    private static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    private static GameObject Active(string name)
    {
        var go = Host.Find(name);
        if (go == null) Host.Log("no active object " + name);
        return go;
    }

    /// <summary>Presses the button of that name that is on screen and can be pressed, and runs
    /// what the scene wired to its click.</summary>
    private static void Click(string name)
    {
        var button = Host.Find(name)?.GetComponent<Button>();
        if (button == null || !button.interactable)
        {
            Host.Log("nothing named " + name + " can be pressed");
            return;
        }
        try
        {
            button.onClick.Invoke();
        }
        catch (Exception e)
        {
            Host.Errors.Add(e.ToString());
            Host.Log("Exception in " + name + ": " + e.Message);
        }
    }

    /// <summary>Flips the toggle and runs what the scene wired to it.</summary>
    private static void Toggle(string name)
    {
        var toggle = Active(name)?.GetComponent<Toggle>();
        if (toggle == null || !toggle.interactable) return;
        toggle.isOn = !toggle.isOn;
        toggle.onValueChanged.Invoke();
    }

    /// <summary>Touches the screen at one pixel, moves to another over a few frames and lets go.</summary>
    private static void Drag(float x1, float y1, float x2, float y2)
    {
        const int moves = 4;
        for (int i = 0; i <= moves; i++)
        {
            Input.SetTouch(x1 + (x2 - x1) * i / moves, y1 + (y2 - y1) * i / moves, i == 0, true, false);
            Host.Frame();
        }
        Input.SetTouch(x2, y2, false, false, true);
    }

    /// <summary>Prints the active objects as a tree, with texts and button and toggle states; the
    /// whole screen also shows the GUI labels of the last frame.</summary>
    public static void Show(GameObject root)
    {
        foreach (var go in root != null ? new[] { root } : Host.Roots) Show(go, 0);
        if (root == null) foreach (var label in GUILayout.Labels) Host.Log("GUI: " + label);
    }

    private static void Show(GameObject go, int depth)
    {
        if (!go.activeInHierarchy) return;
        string line = new string(' ', depth * 2) + go.name;
        var text = go.GetComponent<Text>();
        if (text != null) line += " \"" + text.text + "\"";
        var button = go.GetComponent<Button>();
        if (button != null && !button.interactable) line += " [locked]";
        var toggle = go.GetComponent<Toggle>();
        if (toggle != null) line += toggle.isOn ? " [on]" : " [off]";
        Host.Log(line);
        for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, depth + 1);
    }
}
