namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Provides information about in-app purchase result.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the product ID.
        /// </summary>
        /// <value>The product ID.</value>
        string ProductId { get; }

        /// <summary>
        /// This method is used to finish/consume successful purchases.
        /// 
        /// Notes:
        /// 1) Finishing Google Play purchases with this method is currently a no-op.
        /// 2) Non-consumable and subscription Apple Store purchases should not be finished.
        /// </summary>
        void FinishPurchase();
    }
}
