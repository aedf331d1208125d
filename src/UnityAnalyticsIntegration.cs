/*
 * Starts the analytics service and sends named custom events through static helpers, each adding a
 * fixed version entry to its parameters.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Cloud.Analytics;

public class UnityAnalyticsIntegration : MonoBehaviour
{
    void Start()
    {
        UnityAnalytics.StartSDK("YOUR_UNITY_ANALYTICS_PROJECT_ID");
    }

    /// <summary>
    /// Sends one event per finished level with its result, score, stars, play time and whether an
    /// air strike was used.
    /// </summary>
    public static void LevelPlayed(int level, string result, int score, int stars, bool airstrike, float gameTime)
    {
        string eventName = "LevelPlayed";

        // Booleans are sent as the strings "true" or "false" rather than as bool values.
        IDictionary<string, object> parameters = new Dictionary<string, object>()
        {
            {"level", level},
            {"result", result},
            {"score", score},
            {"stars", stars},
            {"airstrike", airstrike ? "true" : "false"},
            {"gameTime", gameTime},
            {"version", "2.0.1"}
        };

        UnityAnalytics.CustomEvent(eventName, parameters);
    }

    /// <summary>
    /// Sends the level and how many air strikes remain after one is used.
    /// </summary>
    public static void UsedAirStrike(int level, int airStrikesRemaining)
    {
        string eventName = "UsedAirStrike";

        IDictionary<string, object> parameters = new Dictionary<string, object>()
        {
            {"level", level},
            {"airStrikesRemaining", airStrikesRemaining},
            {"version", "2.0.1"}

        };

        UnityAnalytics.CustomEvent(eventName, parameters);
    }

    public static void ReviewPrompt(bool enjoying, string action)
    {
        string eventName = "ReviewPrompt";

        IDictionary<string, object> parameters = new Dictionary<string, object>()
        {
            {"enjoying", enjoying ? "true" : "false"},
            {"action", action},
            {"version", "2.0.1"}

        };

        UnityAnalytics.CustomEvent(eventName, parameters);
    }

    /// <summary>
    /// Used for events with no data of their own, such as the Facebook and Twitter offers; only the
    /// version entry is sent.
    /// </summary>
    public static void CustomEvent(string eventName)
    {
        IDictionary<string, object> parameters = new Dictionary<string, object>()
        {
            {"version", "2.0.1"}
        };

        UnityAnalytics.CustomEvent(eventName, parameters);
    }
}
