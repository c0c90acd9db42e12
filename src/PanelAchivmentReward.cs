/*
 * Shows the contents of a Prize on the achievement reward panel. Each of the four item counts and
 * up to five level slots goes through SetPrize, which shows or hides an image and text pair
 * together. A slot is visible only when it has something to show.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelAchivmentReward : MonoBehaviour
{
    public Text textCoin,
                textQueen,
                textWizard,
                textBottle;
    public Image  imageCoin,
                  imageQueen,
                  imageWizard,
                  imageBottle;

    /// <summary>
    /// Parallel arrays indexed together; Show reads indices 0 to 4, so each needs at least five
    /// elements.
    /// </summary>
    public Text[] textLevel;
    public Image[] imageLevel;


    public void Show(Prize prize)
    {
        gameObject.SetActive(true);
        SetPrize(imageCoin, textCoin, "+" + prize.coins.ToString(), prize.coins > 0);
        SetPrize(imageQueen, textQueen, "+" + prize.queen.ToString(), prize.queen > 0);
        SetPrize(imageWizard, textWizard, "+" + prize.wizard.ToString(), prize.wizard > 0);
        SetPrize(imageBottle, textBottle, "+" + prize.bottle.ToString(), prize.bottle > 0);

        // Every slot is hidden first, then re-shown only if the prize has a level at that index.
        // Stale levels from an earlier prize are cleared this way, and levels past the fifth are
        // never displayed.
        for (int i = 0; i < 5; i++)
        {
            SetPrize(imageLevel[i], textLevel[i], string.Empty, false);
            if (prize.levels != null)
            {
                if (i < prize.levels.Length)
                {
                    // GetLevelNum's result is shifted by one for display, so a result of 0 shows
                    // as "1".
                    SetPrize(imageLevel[i], textLevel[i], (GameData.GetLevelNum(prize.levels[i], true) + 1).ToString(), true);
                }
            }
        }
    }

    private void SetPrize(Image imagePrize, Text textPrize,  string text, bool isEnabled)
    {
        imagePrize.gameObject.SetActive(isEnabled);
        textPrize.gameObject.SetActive(isEnabled);
        // Text is written only for visible slots, so hidden slots keep whatever text they last
        // had.
        if (isEnabled)
            textPrize.text = text;
    }
}
