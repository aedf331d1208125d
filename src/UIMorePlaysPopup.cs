/*
 * On enable shows the earn-plays panel, labelled with the maximum energy as the number of plays,
 * when a rewarded video is ready, and the not-available panel otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

using Random = UnityEngine.Random;

public class UIMorePlaysPopup : MonoBehaviour
{
    public GameObject availablePanel;
    public GameObject notAvailablePanel;
    public Text amountText;

    private int currentAmount;

    void OnEnable()
    {
        if (AdServiceController.IsIncentiveVideoAvailable())
        {
            availablePanel.SetActive(true);
            notAvailablePanel.SetActive(false);
            amountText.text = "Earn " + SaveData.energy.maxEnergy + " Plays";
        }
        else
        {
            availablePanel.SetActive(false);
            notAvailablePanel.SetActive(true);
        }

    }
}
