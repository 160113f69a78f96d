// Stands in for the Chartboost ads SDK: an interstitial is not shown, only logged and counted.
using UnityEngine;

namespace ChartboostSDK
{
    public static class Chartboost
    {
        /// <summary>
        /// Host extra: how many interstitials were asked for since the start.
        /// </summary>
        public static int InterstitialsShown { get; private set; }

        public static void ShowInterstitial(string location)
        {
            InterstitialsShown++;
            Debug.Log("Chartboost: interstitial shown at " + location);
        }
    }
}
