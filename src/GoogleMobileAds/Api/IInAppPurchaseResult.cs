namespace GoogleMobileAds.Api
{
    /// <summary> Represents a completed in-app purchase. </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary> Gets the product ID of this in-app purchase. </summary>
        string ProductId { get; }

        /// <summary> Finishes the purchase once you're finished with it. </summary>
        void FinishPurchase();
    }
}
