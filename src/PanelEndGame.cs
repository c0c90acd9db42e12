/*
 * Ends a tic-tac-toe round. Show applies a 10-coin win or loss, with the loss never pushing coins
 * below 0. It saves, plays the matching sound and slides the result panel in. After OK slides the
 * panel out, EndMoveDown may show an interstitial after a win and reloads the TicTacToe scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PanelEndGame : PanelMoveable
{
    public Text textMessage, textReward, textCoin;

    public PanelTicTacToe panelTicTacToe;
    public GameObject panelDark;
    public TicTacToeSounds sounds;
    /// <summary>
    /// Kept from Show so that EndMoveDown, which runs later, knows the outcome.
    /// </summary>
    private bool isWin;

    public void Show(bool isWin)
    {
        this.isWin = isWin;
        Music.Instance.gameObject.SetActive(false);
        textMessage.text = isWin ? Localisation.GetText("Victory") + "!" : Localisation.GetText("Defeat") + "!";
        textReward.text = isWin ? Localisation.GetText("Reward") + ":" : Localisation.GetText("YourLoss") + ":";
        textCoin.text = isWin ? "+10" : "-10";

        if (isWin)
        {
            sounds.PlaySound(sounds.audioVictory);
            GameData.Slot.items[ItemType.coin] += 10;
        }
        else
        {
            sounds.PlaySound(sounds.audioDefeat);
            // With 7 coins a loss leaves 0 rather than -3.
            if (GameData.Slot.items[ItemType.coin] >= 10)
                GameData.Slot.items[ItemType.coin] -= 10;
            else
                GameData.Slot.items[ItemType.coin] = 0;
        }

        GameData.SaveGame();

        panelDark.SetActive(true);
        gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(MoveUp());
    }

    public void ButtonOK_Click()
    {
        sounds.PlaySound(sounds.audioClick);
        StopAllCoroutines();
        StartCoroutine(MoveDown());
    }

    public override void EndMoveDown()
    {
        gameObject.SetActive(false);
        if (isWin)
        {
            // Random.Range(0, 2) returns 0 or 1, so a win shows an ad about half the time.
            if (Random.Range(0, 2) == 1)
            {
                panelTicTacToe.adsAdMob.ShowInterstitialAd();
            }
        }
        SceneManager.LoadScene("TicTacToe");
    }
}
