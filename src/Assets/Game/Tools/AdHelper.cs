using System;
using ChartboostSDK;

namespace Assets.Game.Tools
{
    public static class AdHelper
    {
        /// <summary>
        /// Least time between two interstitials.
        /// </summary>
        private static readonly TimeSpan AdsInterval = TimeSpan.FromMinutes(3);

        /// <summary>
        /// Shows an interstitial unless ads were bought off or the last one is less than
        /// AdsInterval ago. The first request only starts the interval, as GetPrevAdsShowTime
        /// stores the current time when none is kept.
        /// </summary>
        public static void ShowInterstetial()
        {
            if (GamePrefs.User.IsDisabledAds)
            {
                return;
            }

            if (DateTime.Now - GamePrefs.User.GetPrevAdsShowTime() < AdsInterval)
            {
                return;
            }

            Chartboost.showInterstitial(CBLocation.Default);
            GamePrefs.User.UpdatePrevAdsShowTime();
        }
    }
}
