namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for classes interested in buying default in-app purchases.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
		/// <summary>
		/// Android AppStore public key required for initializing Google Play Billing Library (v3).
		/// Only used if AdMob doesn't initialize it automatically as described here:
        /// https://developers.google.com/admob/unity/iap.
        /// </summary>
		string AndroidPublicKey { get; }

        /// <summary>
        /// Processes the completed in-app purchase.
        /// </summary>
        /// <param name="result">Result.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Verifies the given product is purchasable.
        /// </summary>
        /// <param name="sku">Sku.</param>
        bool IsValidPurchase(string sku);
    }
}
