// Stand-in for the MoPub banner SDK: no ad network; it logs the banner's state at each call.
using UnityEngine;

public enum MoPubAdPosition { BottomCenter }

public static class MoPub
{
    public static void createBanner(string adUnitId, MoPubAdPosition position) { Host.Log("[banner] created at " + position); }

    public static void showBanner(bool show) { Host.Log(show ? "[banner] shown" : "[banner] hidden"); }
}
