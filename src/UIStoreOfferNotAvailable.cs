using System;
using UnityEngine;
using UnityEngine.UI;

public class UIStoreOfferNotAvailable : MonoBehaviour
{
    public Button button;
    public Text availableInText;

    void OnEnable()
    {
        // The button stays disabled for as long as this panel is shown.
        button.interactable = false;
    }

    void Update()
    {
        availableInText.text = "Currently not available.";

        // Seconds holds only the seconds part of the span; TotalMinutes keeps the hours in the minutes.
        TimeSpan ts = SaveData.airStrikeOffer.nextRecharge - DateTime.UtcNow;
        int secs = ts.Seconds;
        if (ts.TotalSeconds >= 0)
        {
            // For example, 2 minutes 5 seconds left shows "Available in 2:05".
            availableInText.text = "Available in " + (int)ts.TotalMinutes + ":" + ((secs < 10) ? "0" + secs : secs.ToString());
        }
        else
        {
            availableInText.text = "Currently not available.";
        }
    }
}
