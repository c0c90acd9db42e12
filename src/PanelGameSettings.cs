/*
 * In-game settings panel that adds menu and replay buttons to the shared settings behaviour and
 * plays a click sound before each inherited button's handling. Leaving for the menu or replaying
 * first picks an interstitial ad, except on the listed tutorial levels. It then saves the game,
 * shows the loading overlay and loads the target scene, so the save happens before the scene is
 * replaced.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PanelGameSettings : PanelSettings
{
    public Game game;
    public GameSound gameSound;
    public AdsAdMob adsAdMob;
    public Ads ads;

    public void ButtonMenu_Click()
    {
        gameSound.PlaySound(gameSound.audioClick);
        ShowAds();
        GameData.SaveGame();
        // PanelLoading.Instance is assigned in PanelLoading.Init, which has to have run before
        // either button is pressed.
        PanelLoading.Instance.gameObject.SetActive(true);
        SceneManager.LoadScene("MenuLevel");
    }

    public void ButtonReply_Click()
    {
        gameSound.PlaySound(gameSound.audioClick);
        ShowAds();
        // The replay event is recorded before saving so that the saved slot already includes it.
        GameData.Slot.EventOccur(GameEventType.replay, 1);
        GameData.SaveGame();
        PanelLoading.Instance.gameObject.SetActive(true);
        SceneManager.LoadScene("Game");
    }

    public override void EndMoveDown()
    {
        base.EndMoveDown();
        // Clicks on the game are allowed again only once the panel has fully slid off screen and
        // the base handling has deactivated it.
        game.isClickAllowed = true;
    }

    public override void ButtonMusic_Click()
    {
        gameSound.PlaySound(gameSound.audioClick);
        base.ButtonMusic_Click();
    }

    public override void ButtonSound_Click()
    {
        gameSound.PlaySound(gameSound.audioClick);
        base.ButtonSound_Click();
    }
    public override void ButtonClose_Click()
    {
        gameSound.PlaySound(gameSound.audioClick);
        base.ButtonClose_Click();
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
            // With both music and sound switched off, the AdMob interstitial is always the one
            // shown.
            if (!GameData.save.musicOn && !GameData.save.soundOn)
            {
                adsAdMob.ShowInterstitialAd();                
            }
            else
            {
                // The integer overload of Random.Range excludes its upper bound, so rnd is 1 to
                // 99. Values 51 to 99 (49 of the 99) call ads.ShowAd, and the rest go to AdMob.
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
