/*
 * Contract for a platform banner client: CreateBannerView takes the ad unit, size and position,
 * the other methods load, show, hide and destroy the banner, and load and lifecycle changes arrive
 * as events.
 */
using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal interface IBannerClient
    {
        // Banner callback handlers.
        event EventHandler<EventArgs> OnAdLoaded;
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<EventArgs> OnAdOpening;
        event EventHandler<EventArgs> OnAdClosed;
        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Takes one of the predefined AdPosition values rather than coordinates.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize,
            AdPosition position);

        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }
}
