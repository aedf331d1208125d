/*
 * Runs as one persistent object that starts the Heyzap SDK, prefetches a rewarded video and three
 * interstitial placements, and exposes static helpers that other scripts call to check, fetch and
 * show ads and to toggle the banner through BannerAdController. Rewarded results go through the
 * static videoDone callback: ShowIncentiveVideo stores the caller's delegate, and the incentivized
 * listener calls it with true or false when the SDK reports a result, then fetches the next
 * rewarded video. Both listeners stop main menu music while an ad plays and restart it afterwards.
 */
using UnityEngine;
using Heyzap;

public class AdServiceController : MonoBehaviour 
{
    /// <summary>
    /// Receives true when the rewarded video was watched to the end, and false when it was left
    /// early or no video was cached.
    /// </summary>
    public delegate void VideoDone(bool complete);
   
    // Placement specifc variables
    private const string rewardLocation = "szreward";

    private static AdServiceController instance;
    private static bool waitingForInit;
    private static HZIncentivizedAd.AdDisplayListener rewardedListener;
    private static HZInterstitialAd.AdDisplayListener interstitialListener;
    /// <summary>
    /// Holds the delegate from the latest ShowIncentiveVideo call, so each call replaces the
    /// previous one and only the most recent caller hears the result; it is not cleared after being
    /// called.
    /// </summary>
    private static VideoDone videoDone = null;

    void Awake()
    {
        // The first instance survives scene loads and starts the SDK and listeners once; any later
        // copy, such as one in a reloaded scene, destroys its own GameObject so the SDK is not
        // started twice.
        if(instance == null)
        {
            instance = this;
            GameObject.DontDestroyOnLoad(gameObject);

            // HeyZap
            HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", 0);
            SetHeyZapListeners();
        }
        else
        {
            GameObject.Destroy(gameObject);
        }        
    }

    void Start()
    {
        // Prefetching here lets isAvailable report true by the time the game first asks for these
        // placements.
        HZIncentivizedAd.fetch(rewardLocation);

	    HZInterstitialAd.fetch("StartUp");
		HZInterstitialAd.fetch("MainMenu");
		HZInterstitialAd.fetch("BetweenGame");      
    }

    public void Update()
    {
        // Back Button Check for HeyZap
        if(Input.GetKeyUp(KeyCode.Escape))
        {
            if(HeyzapAds.onBackPressed())
            {
                // HeyZap Ad was shown
                return;
            }
        }
    }

    #region interstitial Ad Handling

    public static bool HasInterstitial(string location)
    {
        return(HZInterstitialAd.isAvailable(location));
    }
    
    public static void CacheInterstitialAd(string location)
    {
        // Fetches only when nothing is cached for the location, so repeated calls do not start
        // extra requests.
        if(!HZInterstitialAd.isAvailable(location))
        {
            HZInterstitialAd.fetch(location);
        }
    }

    public static void ShowInterstitialAd(string location)
    {
        HZInterstitialAd.show(location);
    }

    public static void CacheAndShowInterstitialAd(string location)
    {
        HZInterstitialAd.show(location);
    }

    #endregion

    /// <summary>
    /// Registers one listener per ad type; each gets a state string and the placement tag and
    /// compares the state against fixed names, ignoring any state it does not list.
    /// </summary>
    private void SetHeyZapListeners()
    {    
        HZIncentivizedAd.AdDisplayListener incentivizedListener = ((string adState, string adTag) => 
        {
            if (adState.Equals("show")) 
            {
                // The menu may not exist when the callback fires, for example in another scene, so
                // music is only touched when it does.
                if(MainMenu.instance != null && MainMenu.instance.gameObject != null)
                {
                    SoundManager.StopMusic(MainMenu.instance.gameObject);
                }
            }

            if (adState.Equals("hide"))
            { 
                if(MainMenu.instance != null && MainMenu.instance.gameObject != null)
                {
                    SoundManager.PlayMusic(MainMenu.instance.gameObject);
                }
            }

            if (adState.Equals("click")) 
            {
            }
            if (adState.Equals("failed"))
            { 
            }
            if (adState.Equals("available"))
            { 
            }
            if (adState.Equals("fetched_failed"))
            { 
            }
            // A finished video reports true to the caller, then fetches a new rewarded video so
            // the next request can be served.
            if (adState.Equals("incentivized_result_complete")) 
            {
                if(videoDone != null)
                {
                    videoDone(true);
                }
                HZIncentivizedAd.fetch(rewardLocation);
            }
            
            // A video left early reports false and also refetches the placement.
            if (adState.Equals("incentivized_result_incomplete"))
            { 
                if(videoDone != null)
                {
                    videoDone(false);
                }
                HZIncentivizedAd.fetch(rewardLocation);
            }
        });
        HZIncentivizedAd.setDisplayListener(incentivizedListener);


        HZInterstitialAd.AdDisplayListener displayListener = ((string adState, string adTag) => 
        {    
            if (adState.Equals("show"))
            {
            }
             
            if (adState.Equals("hide"))
            { 
                // adTag is the placement that just closed, so this refetches that same location
                // only if no ad is cached for it.
                if(!HZInterstitialAd.isAvailable(adTag))
                {
                    HZInterstitialAd.fetch(adTag);
                }
            }

            if (adState.Equals("click"))
            { 
            }
             
            if (adState.Equals("failed"))
            { 
                if(!HZInterstitialAd.isAvailable(adTag))
                {
                    HZInterstitialAd.fetch(adTag);
                }
            }

            if (adState.Equals("available"))
            { 
            }
             
            if (adState.Equals("fetched_failed"))
            {
            }

            // Interstitials stop and restart music on the audio events rather than on show and
            // hide.
            if (adState.Equals("audio_starting")) 
            {
                if(MainMenu.instance != null && MainMenu.instance.gameObject != null)
                {
                    SoundManager.StopMusic(MainMenu.instance.gameObject);
                } 
            }
             
            if (adState.Equals("audio_finished")) 
            {
                if(MainMenu.instance != null && MainMenu.instance.gameObject != null)
                {
                    SoundManager.PlayMusic(MainMenu.instance.gameObject);
                }
            }
        });
        HZInterstitialAd.setDisplayListener(displayListener);
    }

    public static bool IsIncentiveVideoAvailable()
    {
        return(HZIncentivizedAd.isAvailable(rewardLocation));
    }

    /// <summary>
    /// With no cached video the callback runs at once with false before this method returns;
    /// otherwise the result arrives later through the listener registered in SetHeyZapListeners.
    /// </summary>
    public static void ShowIncentiveVideo(VideoDone result)
    {
        videoDone = result;
        if(HZIncentivizedAd.isAvailable(rewardLocation))
        {
            HZIncentivizedAd.show(rewardLocation);
        }
        else
        {
            if(videoDone != null)
            {
                videoDone(false);
            }
        }
    }

    /// <summary>
    /// Banner calls are forwarded to BannerAdController, which owns the MoPub banner.
    /// </summary>
    public static void ShowBannerAd()
    {
        BannerAdController.ShowAd();
    }

    public static void HideBannerAd()
    {
        BannerAdController.HideAd();
    }
}
