// Stand-in for the Chartboost SDK: a component with no network; no Chartboost view is ever on screen.
using UnityEngine;

namespace ChartboostSDK
{
    public class Chartboost : MonoBehaviour
    {
        public static bool isImpressionVisible() { return false; }
        public static bool isAnyViewVisible() { return false; }
    }
}
