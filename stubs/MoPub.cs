// Stand-in for the MoPub banner SDK: no ad network; it keeps and logs the banner's state.
using UnityEngine;

public enum MoPubAdPosition { BottomCenter }

public static class MoPub
{
    public static bool bannerVisible { get; internal set; }

    public static void createBanner(string adUnitId, MoPubAdPosition position)
    {
        bannerVisible = true;
        Host.Log("[banner] created at " + position);
    }

    public static void showBanner(bool show)
    {
        if (bannerVisible != show) Host.Log(show ? "[banner] shown" : "[banner] hidden");
        bannerVisible = show;
    }
}
