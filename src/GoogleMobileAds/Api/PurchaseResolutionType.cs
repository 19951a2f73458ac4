using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum for purchase result types.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Value for failure.
        /// </summary>
        Failure,

        /// <summary>
        /// Value for success.
        /// </summary>
        Success,

        /// <summary>
        /// Value for cancelation.
        /// </summary>
        Cancelled,

        /// <summary>
        /// Value for invalid product.
        /// </summary>
        InvalidProduct
    }
}
