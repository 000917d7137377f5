namespace GoogleMobileAds.iOS
{
    /// <summary> Native ad format that the publisher wants your app to request. </summary>
    public struct NativeAdTypes
    {
        /// <summary>
        /// Each flag requests one native format; several may be set together.
        /// </summary>
        public bool customTemplateAd;

        public bool appInstallAd;

        public bool contentAd;

    }
}
