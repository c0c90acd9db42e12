/*
 * Loads one Google Mobile Ads interstitial at Start when ads are enabled. It uses the video unit
 * when music or sound is on and the other unit otherwise. It shows the ad on request at most once
 * per three minutes of the shared GameData.dateTimeAdsWatch, and destroys it with the component.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;

public class AdsAdMob : MonoBehaviour
{
    private InterstitialAd interstitial;
    private string adVideoUnitID = "YOUR_ADMOB_VIDEO_UNIT_ID";
    private string adNoVideoUnitID = "YOUR_ADMOB_NO_VIDEO_UNIT_ID";

    void Start()
    {        
        if (GameData.save.AdsOn)
        {
            interstitial = new InterstitialAd((GameData.save.musicOn || GameData.save.soundOn) ? adVideoUnitID : adNoVideoUnitID);

            AdRequest request = new AdRequest.Builder().Build();
            interstitial.LoadAd(request);
        }
    }

    public void ShowInterstitialAd()
    {
        if (GameData.save.AdsOn)
        {
            if (interstitial.IsLoaded())
            {
                if ((DateTime.Now - GameData.dateTimeAdsWatch).TotalMinutes > 3)
                {
                    interstitial.Show();
                    GameData.dateTimeAdsWatch = DateTime.Now;
                }
            }
        }
    }

    public void OnDestroy()
    {
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
    }
}
