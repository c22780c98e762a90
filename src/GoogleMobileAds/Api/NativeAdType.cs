namespace GoogleMobileAds.Api
{
    /// <summary> Represents different types of native ads. </summary>
    public enum NativeAdType
    {
        /// <summary> Indicates ad with custom format. </summary>
        CustomTemplate
    }
}
