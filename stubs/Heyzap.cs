// Stand-in for the Heyzap ads SDK (HeyzapAds, HZInterstitialAd, HZIncentivizedAd): no ad network. A
// fetched tag is available; showing it reports "show" (then "incentivized_result_complete" for a
// rewarded video) and "hide", and uses it up; showing one that isn't there reports "failed".
using System.Collections.Generic;
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public static void start(string publisherId, int options) { Host.Log("[ads] start"); }

        /// <summary>False: no ad is on screen to take the back press.</summary>
        public static bool onBackPressed()
        {
            Host.Log("[ads] back pressed: no ad on screen");
            return false;
        }
    }

    internal class Placements
    {
        private readonly HashSet<string> fetched = new HashSet<string>();
        private readonly string kind;
        internal System.Action<string, string> listener;

        internal Placements(string kind) { this.kind = kind; }

        internal void Fetch(string tag) { Host.Log("[ads] " + kind + " fetch " + tag); fetched.Add(tag); }

        internal bool IsAvailable(string tag) { return fetched.Contains(tag); }

        /// <summary>
        /// Every listener state is reported synchronously inside show, before it returns, whereas
        /// the real SDK reports these states later, from the native side, as the ad actually opens
        /// and closes.
        /// </summary>
        internal void Show(string tag, bool rewarded)
        {
            if (!fetched.Remove(tag))
            {
                Host.Log("[ads] " + kind + " show " + tag + ": none ready");
                listener?.Invoke("failed", tag);
                return;
            }
            Host.Log("[ads] " + kind + " shown " + tag);
            listener?.Invoke("show", tag);
            if (rewarded) listener?.Invoke("incentivized_result_complete", tag);
            listener?.Invoke("hide", tag);
        }
    }

    public static class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);
        private static Placements ads = new Placements("interstitial");
        internal static void Clear() { ads = new Placements("interstitial"); }
        public static void fetch(string tag) { ads.Fetch(tag); }
        public static bool isAvailable(string tag) { return ads.IsAvailable(tag); }
        public static void show(string tag) { ads.Show(tag, false); }
        public static void setDisplayListener(AdDisplayListener listener) { ads.listener = (s, t) => listener(s, t); }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);
        private static Placements ads = new Placements("rewarded video");
        internal static void Clear() { ads = new Placements("rewarded video"); }
        public static void fetch(string tag) { ads.Fetch(tag); }
        public static bool isAvailable(string tag) { return ads.IsAvailable(tag); }
        public static void show(string tag) { ads.Show(tag, true); }
        public static void setDisplayListener(AdDisplayListener listener) { ads.listener = (s, t) => listener(s, t); }
    }
}
