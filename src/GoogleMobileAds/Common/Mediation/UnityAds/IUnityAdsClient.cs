/*
 * Passes the user's ad-targeting consent to the Unity Ads mediation adapter through a single
 * setter.
 */
namespace GoogleMobileAds.Common.Mediation.UnityAds
{
    public interface IUnityAdsClient
    {
        /// <summary>
        /// Indicate user's consent regarding the collection, use and sharing of data for ad targeting purposes under GDPR.
        /// </summary>
        void SetGDPRConsentMetaData(bool consent);
    }
}
