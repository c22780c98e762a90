namespace GoogleMobileAds.Api
{
    /// <summary> Represents the position of a banner ad on the screen. </summary>
    public enum AdPosition
    {
        /// <summary> Indicates that the ad should be positioned at the top of the screen. </summary>
        Top,

        /// <summary> Indicates that the ad should be positioned at the bottom of the screen. </summary>
        Bottom,

        /// <summary> Indicates that the ad should be positioned at the top-left of the screen. </summary>
        TopLeft,

        /// <summary> Indicates that the ad should be positioned at the top-right of the screen. </summary>
        TopRight,

        /// <summary> Indicates that the ad should be positioned at the bottom-left of the screen. </summary>
        BottomLeft,

        /// <summary> Indicates that the ad should be positioned at the bottom-right of the screen. </summary>
        BottomRight,

        /// <summary> Indicates that the ad should be positioned at the center of the screen. </summary>
        Center
    }
}
