using UnityEngine;

public class UILoseMenu : MonoBehaviour
{ 
	public GameObject airStrikeOfferButton;
    public GameObject storeButton;

    /// <summary>
    /// The offer button shows while the video offer is ready; otherwise the store button does.
    /// </summary>
    void OnEnable()
    {
        if (SaveData.airStrikeOffer.offer > 0 && AdServiceController.IsIncentiveVideoAvailable())
        {
            airStrikeOfferButton.SetActive(true);
            storeButton.SetActive(false);
        }
        else
        {
            airStrikeOfferButton.SetActive(false);
            storeButton.SetActive(true);
        }
    }

    /// <summary>
    /// Hides the offer button only.
    /// </summary>
    public void HideOfferButton()
    {
        airStrikeOfferButton.SetActive(false);
    }
}
