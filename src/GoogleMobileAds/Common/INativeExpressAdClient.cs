#region

using System;

using GoogleMobileAds.Api;

#endregion

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// https://developers.google.com/mobile-ads-sdk/docs/admob/modules#common
    /// </summary>
    internal interface INativeExpressAdClient
    {
        // Ad event fired when an ad is loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // Ad event fired when an ad fails to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Ad event fired when an ad is opening.
        event EventHandler<EventArgs> OnAdOpening;

        // Ad event fired when an ad is closed.
        event EventHandler<EventArgs> OnAdClosed;

        // Ad event fired when the ad is leaving the app.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates the banner view containing the Native Express ad.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads a Native Express ad.
        void LoadAd(AdRequest request);

        // Displays the banner view on the screen.
        void ShowNativeExpressAdView();

        // Hides the banner view from the screen.
        void HideNativeExpressAdView();

        // Destroys the banner view.
        void DestroyNativeExpressAdView();
    }
}
