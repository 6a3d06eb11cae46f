namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The gender options that can be used with a publisher provided ad.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// The gender is unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// The user is a male.
        /// </summary>
        Male = 1,

        /// <summary>
        /// The user is a female.
        /// </summary>
        Female = 2,
    }
}
