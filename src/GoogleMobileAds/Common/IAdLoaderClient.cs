#region

using System;

using GoogleMobileAds.Api;

#endregion

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// https://developers.google.com/mobile-ads-sdk/docs/admob/modules#common
    /// </summary>
    internal interface IAdLoaderClient
    {
        // Ad event fired when an ad fails to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Ad event fired when a custom native template ad is loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Loads an ad.
        void LoadAd(AdRequest request);
    }
}
