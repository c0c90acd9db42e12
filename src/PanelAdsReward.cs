/*
 * Offers a rewarded ad between levels. Show sets the texts and slides the panel up. OK starts the
 * ad, and Update polls the Ads object's result every frame. A finished view grants coins, waits
 * 1.5 s and loads the next level. Any other result, or Cancel, loads the next level immediately.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PanelAdsReward : PanelMoveable
{
    public Text textDescription, textReward;
    public Button buttonOK, buttonCancel;
    public GameObject panelReward;
    public GameSound gameSound;
    public Ads ads;
    /// <summary>
    /// Coins granted for a completed ad; shown in both texts.
    /// </summary>
    public int coins = 20;

    public void Show()
    {
        textDescription.text = Localisation.GetText("WatchAndEarn") + " +" + coins.ToString();
        textReward.text = "+" + coins.ToString();
        gameObject.SetActive(true);
        panelReward.SetActive(false);
        StopAllCoroutines();
        StartCoroutine(MoveUp());
    }

    public void ButtonOK_Click()
    {
        gameSound.PlaySound(gameSound.audioClick);
        ads.ShowRewardedAd();
    }

    public void ButtonCancel_Click()
    {
        gameSound.PlaySound(gameSound.audioClick);
        NextLevel();
    }

    public void Update()
    {
        // Polled each frame because the ad result arrives asynchronously on the Ads object.
        if (ads.isFinished)
        {
            if (ads.showResult == ShowResult.Finished)
            {
                GetReward();
            }
            else
            {
                NextLevel();
            }
        }
    }

    public void GetReward()
    {
        // Resets the shared Ads flags first, so Update does not grant the reward again on later
        // frames.
        ads.showResult = ShowResult.Failed;
        ads.isFinished = false;
        gameSound.PlaySound(gameSound.audioStarDrop);
        // Both buttons are locked during the 1.5 s pause, so no second action can start.
        buttonCancel.interactable = false;
        buttonOK.interactable = false;
        panelReward.SetActive(true);
        GameData.Slot.items[ItemType.coin] += coins;
        GameData.SaveGame();
        StopAllCoroutines();
        StartCoroutine(Wait());
    }

    private System.Collections.IEnumerator Wait()
    {
        yield return new WaitForSeconds(1.5f);
        NextLevel();
    }

    public void NextLevel()
    {
        // Advances the selected level and then reloads the Game scene, which reads it.
        GameData.levelSelected++;
        PanelLoading.Instance.gameObject.SetActive(true);
        SceneManager.LoadScene("Game");
    }
}
