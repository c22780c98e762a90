/*
 * Platform entry point for ad settings that cover the whole SDK rather than a single ad. It takes
 * the app ID at initialisation, the application volume and mute state applied to ad audio, and
 * whether ads pause while an iOS app is in the background.
 */
namespace GoogleMobileAds.Common
{
    public interface IMobileAdsClient
    {
        /// <summary> Initialize the Google Mobile Ads SDK. </summary>
        /// <param name="appId">Google AdMob App ID.</param>
        void Initialize(string appId);

        /// <summary>
        /// Sets the application volume. This is a value between 0.0f (silent) and 1.0f
        /// (full volume) where 1.0f represents the full volume of the sound.
        /// </summary>
        /// <param name="volume">Volume.</param>
        void SetApplicationVolume(float volume);

        /// <summary>
        /// Setting this to true will mute the application's audio.
        /// </summary>
        /// <param name="muted">If set to <c>true</c> muted.</param>
        void SetApplicationMuted(bool muted);

        /// <summary>
        /// Sets if the underlying app will pause the ad when it goes to the background
        /// </summary>
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
