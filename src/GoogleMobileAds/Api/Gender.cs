namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Identifies gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Value for unknown gender.
        /// </summary>
        Unknown,

        /// <summary>
        /// Value for male.
        /// </summary>
        Male,

        /// <summary>
        /// Value for female.
        /// </summary>
        Female,
    }
}
