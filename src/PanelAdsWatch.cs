/*
 * Handles the menu's timed rewarded ad with a 900-second cooldown. Update refreshes the button
 * every frame: it is enabled with a "get reward" caption once the cooldown is over and an ad is
 * ready, otherwise disabled with a countdown. Clicking stamps the watch time, saves and shows the
 * ad. When Update sees a finished result, GetReward picks a random prize, records it and shows it
 * through the free-coins panel.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class PanelAdsWatch : MonoBehaviour
{
    public PanelFreeCoins panelFreeCoin;
    public Text textTitle, textDescription, textReward, textRandom, textButton;
    public Button buttonGet;
    public Image imageButton;
    public Sprite spriteGreen, spriteGrey;
    public Ads ads;

    public void Start()
    {
        textTitle.text = Localisation.GetText("Advertising");
        textDescription.text = Localisation.GetText("AdvertisingDesc");
        textReward.text = Localisation.GetText("Reward") + ":";
        textRandom.text = Localisation.GetText("RandomPrize");
    }

    public void Update()
    {
        string text = Localisation.GetText("GetReward");
        TimeSpan time = DateTime.Now - GameData.save.dateTimeAdsWatch;

        // At exactly 900 s, or after 900 s with no ad ready, the button stays disabled with the
        // plain "get reward" caption and no countdown.
        if (time.TotalSeconds > 900 && ads.IsReadyRewarded())
        {
            SetActiveButton(true, text);
        }
        else
        {
            if (time.TotalSeconds < 900)
            {
                var t = new TimeSpan(0, 0, 900) - time;
                // Pads to two digits, so 125 s left shows "02:05".
                string seconds = t.Seconds > 9 ? t.Seconds.ToString() : "0" + t.Seconds.ToString();
                string minutes = t.Minutes > 9 ? t.Minutes.ToString() : "0" + t.Minutes.ToString();
                text = minutes + ":" + seconds;
            }
            SetActiveButton(false, text);
        }

        if (ads.showResult == ShowResult.Finished)
        {
            GetReward();
        }
    }

    public void SetActiveButton(bool isActive, string text)
    {
        buttonGet.interactable = isActive;
        imageButton.sprite = isActive ? spriteGreen : spriteGrey;
        textButton.text = text;
    }

    public void GetReward()
    {
        // Resets the result first so Update does not award the prize again next frame.
        ads.showResult = ShowResult.Failed;
        // An integer in the range 0 to 125. The bands are: 0–10 gives 15 coins, 11–70 gives 20
        // coins, 71–95 gives 25 coins, 96–110 gives 1 bottle, 111–120 gives 1 wizard and 121–125
        // gives 1 queen.
        int randomValue = UnityEngine.Random.Range(0, 126);
        int value = 15;
        ItemType type = ItemType.coin;
        if (randomValue > 10 && randomValue <= 70)
            value = 20;
        else if (randomValue > 70 && randomValue <= 95)
            value = 25;
        else if (randomValue > 95)
        {
            value = 1;
            if (randomValue <= 110)
                type = ItemType.bottle;
            else if (randomValue > 110 && randomValue <= 120)
                type = ItemType.wizard;
            else if (randomValue > 120)
                type = ItemType.queen;
        }

        GameData.Slot.items[type] += value;
        GameData.Slot.EventOccur(GameEventType.adsWatch, 1);
        GameData.Slot.CheckForAchivments(GameEventType.bonusCollect);
        GameData.SaveGame();
        panelFreeCoin.panelShop.UpdateValues();
        panelFreeCoin.panelFreeCoinReward.ShowReward(value, type);
    }

    public void ButtonGet_Click()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);
        // The cooldown starts when the ad is requested, not when it finishes, and is saved right
        // away.
        GameData.save.dateTimeAdsWatch = DateTime.Now;
        GameData.SaveGame();
        ads.ShowRewardedAd();
    }
}
