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

        public static void showInterstitial(CBLocation location)
        {
            InterstitialsShown++;
            Debug.Log("Chartboost: interstitial shown at " + location);
        }
    }

    /// <summary>
    /// A named place in the game where an ad may show.
    /// </summary>
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");

        private readonly string _name;

        private CBLocation(string name)
        {
            _name = name;
        }

        public override string ToString()
        {
            return _name;
        }
    }
}
