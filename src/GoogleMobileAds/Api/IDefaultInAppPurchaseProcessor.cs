namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Handles default in-app purchases.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary> Processes this default in-app purchase. </summary>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary> Determines if the purchase for this SKU is valid. </summary>
        bool IsValidPurchase(string sku);

        /// <summary> Gets the Android public key for this app. </summary>
        string AndroidPublicKey { get; }
    }
}
