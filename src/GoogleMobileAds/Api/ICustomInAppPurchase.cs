namespace GoogleMobileAds.Api
{
    /// <summary> Represents a custom in-app purchase. </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary> Gets the product ID of this in-app purchase. </summary>
        string ProductId { get; }

        /// <summary> Records this in-app purchase with the given resolution action. </summary>
        /// <param name="resolution">The resolution action that you've completed.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
