namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Used to identify the type of native ad.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Identifies CustomTemplate ad.
        /// </summary>
        CustomTemplate
    }
}
