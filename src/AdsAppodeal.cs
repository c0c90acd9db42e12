/*
 * Holds public isFinished and isStopped flags, while Start and ShowInterstitialAd perform no
 * actions.
 */
using UnityEngine;

public class AdsAppodeal : MonoBehaviour
{
    public bool isFinished = false;
    public bool isStopped = false;
    
    void Start()
    {
        if (GameData.save.AdsOn)
        {            
        }
    }
   
    public void ShowInterstitialAd()
    {        
    }
}
