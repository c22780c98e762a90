namespace GoogleMobileAds.Api
{
    /// <summary> Represents the gender of a user. </summary>
    public enum Gender
    {
        /// <summary> Gender is unknown. </summary>
        Unknown,
        /// <summary> User is male. </summary>
        Male,
        /// <summary> User is female. </summary>
        Female
    }
}
