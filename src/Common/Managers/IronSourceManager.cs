using System;
using UnityEngine;

namespace Common.Managers
{
    /// <summary>
    /// Rewarded ads and the player's ad consent. No ad network is present, so no ad is ever
    /// available and a rewarded ad is never shown.
    /// </summary>
    public class IronSourceManager : BetterSingleton<IronSourceManager>
    {
        public bool AreAnyAdsAvaible()
        {
            return false;
        }

        /// <summary>
        /// Answers at once that the ad was not shown.
        /// </summary>
        public void ShowRewarded(Action<bool> onFinished)
        {
            Debug.Log("[Ads] no rewarded ad available");
            onFinished(false);
        }

        public void OnConsentSpecified(bool consent)
        {
            Debug.Log("[Ads] consent: " + consent);
        }
    }
}
