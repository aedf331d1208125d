/*
 * Keeps one persistent object that creates a MoPub banner at the bottom center and exposes static
 * ShowAd and HideAd calls. mopubVisible records the last requested visibility and stops
 * CreateMopubBanner from creating the banner again while it is set.
 */
using UnityEngine;

public class BannerAdController : MonoBehaviour 
{
    // Banner visiblilty and screen orientation settings
    public static bool isLandscape = true;
    private static bool mopubVisible = false;

    public static string mopubLocation = string.Empty;

    // Stores Instance
    private static BannerAdController instance;

    private void Awake()
    {
        // Singleton pattern
        if (!instance)
        {
            instance = this;
            InitAds();
            // Persist across level loads
            DontDestroyOnLoad(this);
        }
        else
        {
            // Duplicate controllers are removed at once, so only the first creates a banner.
            DestroyImmediate(gameObject);
        }
    }

    private static void InitAds()
    {
        CreateMopubBanner();
    }

    private static void CreateMopubBanner()
    {
        // The banner is created only while mopubVisible is false, and the flag is then set.
        if (!mopubVisible)
        {
            string adUnitId = "YOUR_MOPUB_AD_UNIT_ID";
            MoPub.createBanner(adUnitId, MoPubAdPosition.BottomCenter);
            mopubVisible = true;
        }
    }

    public static void ShowAd()
    {
        MoPub.showBanner(true);
        mopubVisible = true;
    }

    public static void HideAd()
    {
        MoPub.showBanner(false);
        mopubVisible = false;
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }
}
