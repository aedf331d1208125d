/*
 * Store popup that, each time it is enabled, refreshes its air strike count line and shows either
 * the video offer button or its not-available counterpart, depending on whether a rewarded video
 * is ready.
 */
using UnityEngine;
using UnityEngine.UI;

public class AmazonXStorePopup : MonoBehaviour
{
    public Text airStrikeText;

    public GameObject videoButton;
    public GameObject videoNotAvailableButton;
    public GameObject buttonPressSound;

    public void OnEnable()
    {
        SetText();
        SetOffer();
    }

    /// <summary>
    /// Refreshes only the count line; the offer buttons keep the state chosen in OnEnable.
    /// </summary>
    public void UpdateStore()
    {
        SetText();
    }

    void SetText()
    {
        airStrikeText.text = "You have " + StoreController.AirStrikeCount() + " Air Strikes";
    }

    void SetOffer()
    {
        if (AdServiceController.IsIncentiveVideoAvailable())
        {
            videoButton.SetActive(true);
            videoNotAvailableButton.SetActive(false);
        }
        else
        {
            videoButton.SetActive(false);
            videoNotAvailableButton.SetActive(true);
        }
    }
}
