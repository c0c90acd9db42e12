/*
 * Stand-ins for the ad plug-ins: Unity Ads (UnityEngine.Advertisements) and the Google Mobile Ads
 * types the scripts use (GoogleMobileAds.Api). Every ad is ready, showing one prints its placement,
 * and a rewarded ad ends as watched.
 */
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed = 0,
        Skipped = 1,
        Finished = 2
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId)
        {
            // Always true here, where Unity Ads answers true only once the placement has an ad
            // ready to show.
            return true;
        }

        public static void Show(string placementId)
        {
            Console.WriteLine("ad " + placementId);
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Show(placementId);
            // The callback runs at once with Finished, unlike Unity Ads, which reports the real
            // result after the ad closes.
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            Console.WriteLine("interstitial " + adUnitId);
        }

        public void Destroy()
        {
            loaded = false;
        }
    }
}
