namespace GoogleMobileAds.Api
{
    /// <summary> Handles custom in-app purchases. </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary> Processes this custom in-app purchase. </summary>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
