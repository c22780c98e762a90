/*
 * Platform-side access to one loaded custom native template ad. Assets are looked up by string
 * key, as text or as raw image bytes, and GetAvailableAssetNames lists the valid keys. Clicks and
 * impressions on the ad are forwarded through PerformClick and RecordImpression rather than
 * handled on the Unity side.
 */
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    public interface ICustomNativeTemplateClient
    {
        #region INativeTemplateClient

        /// <summary> Gets native ad's template ID. </summary>
        string GetTemplateId();

        /// <summary> Gets asset of type byte[] with a key. </summary>
        /// <param name="key">Key name.</param>
        byte[] GetImageByteArray(string key);

        /// <summary> Gets a list of available asset names. </summary>
        List<string> GetAvailableAssetNames();

        /// <summary> Gets text with a key. </summary>
        /// <param name="key">Key name.</param>
        string GetText(string key);

        /// <summary> Perform a click on the underlying template asset with key. </summary>
        /// <param name="assetName">Asset name.</param>
        void PerformClick(string assetName);

        /// <summary> Records an impression. </summary>
        void RecordImpression();

        #endregion
    }
}
