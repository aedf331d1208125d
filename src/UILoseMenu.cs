using UnityEngine;

public class UILoseMenu : MonoBehaviour
{ 
	public GameObject airStrikeOfferButton;
    public GameObject storeButton;

    /// <summary>
    /// The offer button is made active in both branches. Only the store button depends on video
    /// availability.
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
            airStrikeOfferButton.SetActive(true);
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
