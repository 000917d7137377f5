using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary> Offers an interface to interact with native custom template ads. </summary>
    internal interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        /// <summary>
        /// Returns raw image bytes for the asset under key.
        /// </summary>
        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        /// <summary>
        /// Reports a click on the named asset.
        /// </summary>
        void PerformClick(string assetName);

        void RecordImpression();
    }
}
