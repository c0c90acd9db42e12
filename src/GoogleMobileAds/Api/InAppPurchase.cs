#region


using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

#endregion

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Purchase resolution type.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Purchase failed.
        /// </summary>
        Failure = 0,

        /// <summary>
        /// Purchase succeeded.
        /// </summary>
        Success = 1,

        /// <summary>
        /// Purchase cancelled.
        /// </summary>
        Cancelled = 2,

        /// <summary>
        /// Purchase InvalidProduct.
        /// </summary>
        InvalidProduct = 3,
    }

    /// <summary>
    /// IInAppPurchase wrapper interface.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets product id.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Finishes the purchase.
        /// </summary>
        void FinishPurchase();
    }

    /// <summary>
    /// Interface for custom in-app purchase processor.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes the in app purchase.
        /// </summary>
        /// <param name='purchase'>
        /// Purchase.
        /// </param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }

    /// <summary>
    /// Interface for default in-app purchase processor.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes the completed in app purchase.
        /// </summary>
        /// <param name='result'>
        /// Result.
        /// </param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Determines whether is a valid purchase with specified sku.
        /// </summary>
        /// <returns>
        /// <c>true</c> if is valid purchase with specified sku; otherwise, <c>false</c>.
        /// </returns>
        /// <param name='sku'>
        /// Product sku.
        /// </param>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Gets the android public key.
        /// </summary>
        /// <value>
        /// The android public key.
        /// </value>
        string AndroidPublicKey { get; }
    }

    /// <summary>
    /// In-App purchase.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets product id.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Records the resolution.
        /// </summary>
        /// <param name='resolution'>
        /// Resolution.
        /// </param>
        void RecordResolution(PurchaseResolutionType resolution);
    }

    /// <summary>
    /// Native template used to load a custom native template ad.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Custom native template ad.
        /// </summary>
        CustomTemplate = 0,
    }
}
