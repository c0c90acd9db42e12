/*
 * One upgrade row of the knight screen, handling either extra hearts or coin saving depending on
 * updateType. Show asks GetUpdateData for the maximum level, the current level and the price of
 * the next step for the knight chosen in panelKnight. It lights the earned pips, greys the
 * remaining ones and hides pips beyond the maximum. It then shows either the price with the add
 * button or the max label, and the computed prices stay in the public price fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelKnightUpdate : MonoBehaviour
{
    public Image[] update;
    public ButtonAddUpdate buttonAdd;
    public Text textCoin;
    public Image imageCoin;
    public Text textHorseShoe;
    public Image imageHorseShoe;
    public Text textMax;

    public PanelKnight panelKnight;
    public UpdateType updateType;

    /// <summary>
    /// Price of the next upgrade, refreshed on every Show(true); both prices are zero once the
    /// upgrade is at its maximum.
    /// </summary>
    public int priceCoin;
    public int priceHorseShoe;

    public void Show(bool enabled)
    {
        gameObject.SetActive(enabled);

        if (enabled)
        {
            int maxUpdateCount;
            int updateCount;
            // Passing the fields as out arguments writes the prices straight into priceCoin and
            // priceHorseShoe.
            GetUpdateData(out maxUpdateCount, out updateCount, out priceCoin, out priceHorseShoe);

            for (int i = 0; i < update.Length; i++)
            {
                // Example with maxUpdateCount 5, updateCount 2 and 6 images: images 0 and 1 are
                // white, 2 to 4 are grey at 0.3, and 5 is hidden.
                if (i < maxUpdateCount)
                {
                    update[i].gameObject.SetActive(true);
                    if (i < updateCount)
                    {
                        update[i].color = new Color(1f, 1f, 1f);
                    }
                    else
                    {
                        update[i].color = new Color(0.3f, 0.3f, 0.3f);
                    }
                }
                else
                {
                    update[i].gameObject.SetActive(false);
                }
            }

            // Using <= also treats a current level above the maximum as maxed out.
            if (maxUpdateCount <= updateCount)
            {
                textCoin.gameObject.SetActive(false);
                imageCoin.gameObject.SetActive(false);
                textHorseShoe.gameObject.SetActive(false);
                imageHorseShoe.gameObject.SetActive(false);
                buttonAdd.Show(false);
                textMax.gameObject.SetActive(true);
            }
            else
            {
                textCoin.gameObject.SetActive(true);
                textCoin.text = priceCoin.ToString();
                imageCoin.gameObject.SetActive(true);
                // The horseshoe price and icon appear only when that price is above zero, while
                // the coin price is always shown.
                textHorseShoe.gameObject.SetActive(priceHorseShoe > 0);
                textHorseShoe.text = priceHorseShoe.ToString();
                imageHorseShoe.gameObject.SetActive(priceHorseShoe > 0);
                buttonAdd.Show(true);
                textMax.gameObject.SetActive(false);
            }
        }
    }

    public void GetUpdateData(out int maxUpdateCount, out int updateCount, out int priceCoin, out int priceHorseShoe)
    {
        maxUpdateCount = 0;
        updateCount = 0;
        priceCoin = 0;
        priceHorseShoe = 0;

        switch (updateType)
        {
            // For hearts the current level is the knight's health, the same value PanelKnight
            // treats as locked when it is zero.
            case UpdateType.heart:
                maxUpdateCount = GameData.knightInfo[panelKnight.knightType].maxHealth;
                updateCount = GameData.Slot.knightData[panelKnight.knightType].health;
                // The price table is indexed by the current level, with column 0 for coins and
                // column 1 for horseshoes. At the maximum the lookup is skipped and both prices
                // stay 0.
                if (updateCount < maxUpdateCount)
                {
                    priceCoin = GameData.knightInfo[panelKnight.knightType].heartPrice[updateCount, 0];
                    priceHorseShoe = GameData.knightInfo[panelKnight.knightType].heartPrice[updateCount, 1];
                }
                break;
            case UpdateType.coin:
                maxUpdateCount = GameData.knightInfo[panelKnight.knightType].maxCoinSave;
                updateCount = GameData.Slot.knightData[panelKnight.knightType].coinSave;
                if (updateCount < maxUpdateCount)
                {
                    priceCoin = GameData.knightInfo[panelKnight.knightType].saveCoinPrice[updateCount, 0];
                    priceHorseShoe = GameData.knightInfo[panelKnight.knightType].saveCoinPrice[updateCount, 1];
                }
                break;
        }
    }
}
