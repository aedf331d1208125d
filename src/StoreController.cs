/*
 * Static store logic for air strikes: it reads and writes the saved count, grants one strike for
 * each social offer once, tracked by a PlayerPrefs flag, refreshes open StorePopups after a grant,
 * and shows an earned alert through the coroutine host kept in instance.
 */
using System.Collections;
using UnityEngine;

public class StoreController : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; ShowEarnedMessage needs it to run its coroutine.
    /// </summary>
    private static StoreController instance;
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public static bool VideoOfferAvailable()
    {
        // Ad is always on
        return true;
    }

    public static bool FacebookOfferAvailable()
    {
        if (PlayerPrefs.HasKey("fbLiked"))
            return false;

        return true;
    }

    public static bool TwitterOfferAvailable()
    {

        if (PlayerPrefs.HasKey("twitterLiked"))
            return false;

        return true;
    }

    /// <summary>
    /// A missing saved value is seeded with one air strike and saved, so a new player starts with
    /// 1.
    /// </summary>
    public static int AirStrikeCount()
    {
        GRSavableInt count = GRSavableInt.Get("air");

        if (count == null)
        {
            count = new GRSavableInt();
            count.Value = 1;
            count.Save("air");
        }
        return count.Value;
    }

    /// <summary>
    /// Saves under the same key AirStrikeCount reads, creating the entry if it is absent.
    /// </summary>
    public static void SetAirStrikeCount(int newCount)
    {
        GRSavableInt count = GRSavableInt.Get("air");

        if (count == null)
        {
            count = new GRSavableInt();
        }
        count.Value = newCount;
        count.Save("air");
    }

    /// <summary>
    /// Only StorePopup instances are refreshed here; AmazonXStorePopup and AirStrikeText update on
    /// their own enable or start.
    /// </summary>
    public static void UpdateStrikeCount()
    {
        StorePopup[] store = FindObjectsOfType<StorePopup>();
        for (int i = 0; i < store.Length; i++)
        {
            store[i].UpdateStore();
        }
    }

    public static void FacebookOffer()
    {
        // The flag is written before the page opens, so repeated taps grant at most one strike.
        if (!PlayerPrefs.HasKey("fbLiked"))
        {
            AddAirStrike();
            PlayerPrefs.SetInt("fbLiked", 1);

            UnityAnalyticsIntegration.CustomEvent("FacebookOffer");
            Application.OpenURL("http://www.facebook.com/examplestudio");
            ShowEarnedMessage();
        }
    }
    public static void TwitterOffer()
    {
        if (!PlayerPrefs.HasKey("twitterLiked"))
        {
            AddAirStrike();
            PlayerPrefs.SetInt("twitterLiked", 1);

            UnityAnalyticsIntegration.CustomEvent("TwitterOffer");
            Application.OpenURL("http://twitter.com/#!/examplestudio");
            ShowEarnedMessage();
        }

    }


    public static void ShowEarnedMessage()
    {
        instance.StartCoroutine(instance.DoShowEarnedMessage());
    }

    /// <summary>
    /// Yielding the number 2 waits one frame before the native alert appears.
    /// </summary>
    public IEnumerator DoShowEarnedMessage()
    {
        yield return 2;
        EtceteraAndroid.showAlert("Congratulations!", "You earned an Air Strike.", "OK");
    }

    /// <summary>
    /// Reading the count seeds 1 when nothing is saved, so the first grant to a new player saves 2.
    /// </summary>
    public static void AddAirStrike()
    {
        int count = AirStrikeCount();
        count++;

        SetAirStrikeCount(count);
        UpdateStrikeCount();
    }


}
