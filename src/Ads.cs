/*
 * Wraps the Unity Advertisements placements. ShowAd plays the "video" placement. ShowRewardedAd
 * plays "rewardedVideo" and reports the outcome through the public showResult and isFinished
 * fields, which a caller reads once isFinished turns true.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class Ads : MonoBehaviour
{
    public ShowResult showResult;
    public bool isFinished = false; 
    
    public bool IsReady()
    {
        return Advertisement.IsReady("video");
    }

    public bool IsReadyRewarded()
    {
        return Advertisement.IsReady("rewardedVideo");
    }

    public void ShowAd()
    {
        if (GameData.save.AdsOn)
        {
            if (IsReady())
            {
                if (GameData.save.musicOn || GameData.save.soundOn)
                {
                    // GameData.dateTimeAdsWatch is also updated by AdsAdMob, so an ad shown by
                    // either class holds this one back for five minutes.
                    if ((DateTime.Now - GameData.dateTimeAdsWatch).TotalMinutes > 5)
                    {
                        Advertisement.Show("video");
                        GameData.dateTimeAdsWatch = DateTime.Now;
                    }
                }
            }
        }
    }

    public void ShowRewardedAd()
    {
        // Starts as Failed so that, when no rewarded ad is ready, isFinished is raised with Failed
        // still stored.
        showResult = ShowResult.Failed;
        if (IsReadyRewarded())
        {
            ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };

            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            isFinished = true;
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        showResult = result;
        isFinished = true;
    }
}
