// Stand-in for the Etcetera Android plugin (native alerts, review page, e-mail composer): each call is
// logged; the host answers the alert on screen, which raises alertButtonClickedEvent with the title.
using System;
using UnityEngine;

public static class EtceteraAndroid
{
    internal static string[] buttons;

    public static void showAlert(string title, string message, string positiveButton)
    {
        Show(title, message, positiveButton);
    }

    public static void showAlert(string title, string message, string positiveButton, string negativeButton)
    {
        Show(title, message, positiveButton, negativeButton);
    }

    private static void Show(string title, string message, params string[] titles)
    {
        buttons = titles;
        Host.Log("[alert] " + title + (title.Length > 0 ? ": " : "") + message.Replace("\n", " ") + " [" + string.Join("] [", titles) + "]");
    }

    /// <summary>For the host: presses a button of the alert on screen; false when there is none.</summary>
    public static bool PressAlertButton(string title)
    {
        if (buttons == null || Array.IndexOf(buttons, title) < 0) return false;
        buttons = null;
        EtceteraAndroidManager.Raise(title);
        return true;
    }

    public static void openReviewPageInPlayStore(bool openInBrowser) { Host.Log("[review] store review page opened"); }

    public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
    {
        Host.Log("[email] to " + toAddress + ": " + subject);
    }
}

public static class EtceteraAndroidManager
{
    public static event Action<string> alertButtonClickedEvent;

    internal static void Raise(string title) { alertButtonClickedEvent?.Invoke(title); }
}
