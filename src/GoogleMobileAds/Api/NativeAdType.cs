namespace GoogleMobileAds.Api
{
    /// <summary> Represents the types of native ads. </summary>
    public enum NativeAdType
    {
        /// <summary> Template ad in your app. </summary>
        CustomTemplate
    }
}
