/*
 * Contract for a platform native ad loader. Implementations receive a request through LoadAd and
 * report the result through the two events, either a load failure or a loaded custom native
 * template ad.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        #region GADUCustomNativeAdLoaderDelegate

        /// <summary> Event raised when a native ad is received. </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        #endregion

        /// <summary> Start loading ad. </summary>
        /// <param name="request">Ad request.</param>
        void LoadAd(AdRequest request);
    }
}
