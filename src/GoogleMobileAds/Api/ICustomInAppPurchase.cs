namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Provides information about custom in-app purchase.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the product ID for the custom in-app purchase.
        /// </summary>
        /// <value>The product ID.</value>
        string ProductId { get; }

        /// <summary>
        /// Records the result of purchase.
        /// </summary>
        /// <param name="resolution">Purchase result.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
