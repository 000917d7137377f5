/*
 * Contract for a native ad loader: LoadAd takes a request, and a loaded custom template or a load
 * failure is raised as an event.
 */
using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal interface IAdLoaderClient
    {
        // Native events.
        event EventHandler<CustomNativeEventArgs> onCustomNativeTemplateAdLoaded;
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        void LoadAd(AdRequest request);
    }
}
