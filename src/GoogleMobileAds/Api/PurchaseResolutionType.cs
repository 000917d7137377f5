namespace GoogleMobileAds.Api
{
    /// <summary> Represents a type of resolution for an in-app purchase. </summary>
    public enum PurchaseResolutionType
    {
        /// <summary> The purchase was not successfully resolved. </summary>
        Failure,

        /// <summary> The purchase was successful. </summary>
        Success,

        /// <summary> The purchase was cancelled. </summary>
        Cancelled,

        /// <summary> The purchase was invalid. </summary>
        InvalidProduct
    }
}
