/*
 * Game over panel that slides up with a localised message and plays its own sound when sound is
 * enabled. Both the menu and replay buttons pick an interstitial ad, except on the listed tutorial
 * levels, then show the loading overlay and load the next scene. Replay also records the replay
 * event and saves before loading.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PanelLose : PanelMoveable
{
    public Text textGameOver;
    public Text textMessage;
    public GameSound gameSound;
    public AudioSource audioSource;
    public Ads ads;
    public AdsAdMob adsAdMob;

    public void Show(string message)
    {
        textGameOver.text = Localisation.GetText("GameOver");
        textMessage.text = Localisation.GetText(message);

        gameObject.SetActive(true);
        // The panel's own AudioSource plays only when sound is enabled in the save.
        if (GameData.save.soundOn)
        {
            audioSource.Play();
        }

        StopAllCoroutines();
        StartCoroutine(MoveUp());
    }

    public void ButtonMenu_Click()
    {
        gameSound.PlaySound(gameSound.audioClick);

        ShowAds();
        PanelLoading.Instance.gameObject.SetActive(true);
        // Unlike the replay button, returning to the menu from here loads the scene without saving
        // first.
        SceneManager.LoadScene("MenuLevel");
    }

    public void ButtonReply_Click()
    {
        gameSound.PlaySound(gameSound.audioClick);

        ShowAds();
        GameData.Slot.EventOccur(GameEventType.replay, 1);
        GameData.SaveGame();
        PanelLoading.Instance.gameObject.SetActive(true);
        SceneManager.LoadScene("Game");
    }

    private void ShowAds()
    {
        if (GameData.Level.name != "nTutorial0" &&
                GameData.Level.name != "nTutorial1" &&
                GameData.Level.name != "nTutorialLittleSpike" &&
                GameData.Level.name != "nTutorialSpike" &&
                GameData.Level.name != "nTutorialBonus" &&
                GameData.Level.name != "nTutorialKing" &&
                GameData.Level.name != "nTutorialBishop" &&
                GameData.Level.name != "nTutorialRook" &&
                GameData.Level.name != "nTutorial5Q" &&
                GameData.Level.name != "nTutorial5W" &&
                GameData.Level.name != "nTutorial5B")
        {
            // With both music and sound switched off, the AdMob interstitial is always chosen.
            if (!GameData.save.musicOn && !GameData.save.soundOn)
            {
                adsAdMob.ShowInterstitialAd();
            }
            else
            {
                // The integer upper bound is excluded, so rnd ranges from 1 to 99. Values from 51
                // up call ads.ShowAd, and the rest use AdMob.
                int rnd = Random.Range(1, 100);
                if (rnd > 50f)
                {
                    ads.ShowAd();
                }
                else
                {
                    adsAdMob.ShowInterstitialAd();
                }
            }
        }
    }
}
