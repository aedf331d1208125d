/*
 * Air strike store popup: on enable it shows the current count and picks one offer button, and
 * BuyButton starts the purchase for the toggled pack. StoreController calls UpdateStore to refresh
 * the count after a grant.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class StorePopup : MonoBehaviour
{
    public StoreToggleItem[] items;
    public Text airStrikeText;

    public GameObject facebookButton;
    public GameObject twitterButton;
    public GameObject videoButton;
    public GameObject videoNotAvailableButton;
    public GameObject buttonPressSound;

    public void OnEnable()
    {
        SetText();
        SetOffer();
    }

    public void BuyButton()
    {
        SoundManager.PlaySoundFX(buttonPressSound);

        // The first selected item whose size is 5, 10, 50 or 100 starts its purchase and returns;
        // a selected item of any other size is passed over, and if nothing matches no purchase
        // starts.
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].toggle.isOn)
            {
                switch (items[i].airStrikeCount)
                {
                    case 5: IAPController.MakePurchase("stupidzombies.5airstrikes3"); return;
                    case 10: IAPController.MakePurchase("stupidzombies.10airstrikes2"); return;
                    case 50: IAPController.MakePurchase("stupidzombies.50airstrikes3"); return;
                    case 100: IAPController.MakePurchase("stupidzombies.100airstrikes2"); return;
                }
            }
        }
    }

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
        // Every offer button is hidden first, so each branch below leaves exactly one showing.
        twitterButton.SetActive(false);
        facebookButton.SetActive(false);
        videoNotAvailableButton.SetActive(false);

        // The rewarded video takes priority whenever an offer remains and an ad is ready.
        if (SaveData.airStrikeOffer.offer > 0 && AdServiceController.IsIncentiveVideoAvailable())
        {
            videoButton.SetActive(true);
        }
        else
        {
            videoButton.SetActive(false);
            bool fbAvailable = StoreController.FacebookOfferAvailable();
            bool twitAvailable = StoreController.TwitterOfferAvailable();

            if (fbAvailable && twitAvailable)
            {
                // With int bounds the upper bound is excluded, giving 0 or 1: 0 shows Twitter, 1
                // shows Facebook, an even chance.
                int rnd = UnityEngine.Random.Range(0, 2);
                twitterButton.SetActive(rnd == 0 ? true : false);
                facebookButton.SetActive(rnd == 0 ? false : true);
            }
            else if (fbAvailable)
            {
                facebookButton.SetActive(true);
            }
            else if (twitAvailable)
            {
                twitterButton.SetActive(true);
            }
            else
            {
                videoNotAvailableButton.SetActive(true);
            }
        }
    }
}
