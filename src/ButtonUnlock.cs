/*
 * Offers to buy the knight shown in the shop panel. Show enables the button only when the slot
 * holds enough coins and horseshoes to cover both prices. Click pays, gives the knight its
 * starting values, records the spending, may grant the Unlocker achievement, saves, and refreshes
 * the shop and info panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonUnlock : MonoBehaviour
{
    public Sprite spriteGrey;
    public Sprite spriteGreen;
    public Image imageButton;
    public Text text;
    public Button button;
    public PanelShop panelShop;
    public PanelKnightInfo panelKnightInfo;

    public void Start()
    {
        text.text = Localisation.GetText("Unlock");
        panelKnightInfo.Init();
    }

    public void Show(bool enabled)
    {
        gameObject.SetActive(enabled);

        if (enabled)
        {
            gameObject.SetActive(true);

            // Both prices must be covered; for example, prices of 500 coins and 2 horseshoes
            // against 600 coins and 1 horseshoe leave the button grey and disabled.
            bool canBuy = GameData.knightInfo[panelShop.panelKnight.knightType].priceCoin <= GameData.Slot.items[ItemType.coin] &&
                          GameData.knightInfo[panelShop.panelKnight.knightType].priceHorseShoe <= GameData.Slot.items[ItemType.horseShoe];

            if (canBuy)
            {
                imageButton.sprite = spriteGreen;
                text.color = new Color(0.96f, 0.96f, 0.62f);
                button.interactable = true;
            }
            else
            {
                imageButton.sprite = spriteGrey;
                text.color = new Color(0.95f, 0.95f, 0.95f);
                button.interactable = false;
            }
        }
    }

    public void Click()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioBuyItem);

        // Zebras start with 2 for both values and other knights with 3. A health above 0 is what
        // the Unlocker check below reads as owned.
        int health = panelShop.panelKnight.knightType == KnightType.zebra ? 2 : 3;
        int save = panelShop.panelKnight.knightType == KnightType.zebra ? 2 : 3;
        GameData.Slot.knightData[panelShop.panelKnight.knightType].health = health;
        GameData.Slot.knightData[panelShop.panelKnight.knightType].coinSave = save;

        GameData.Slot.items[ItemType.coin] -= GameData.knightInfo[panelShop.panelKnight.knightType].priceCoin;
        GameData.Slot.items[ItemType.horseShoe] -= GameData.knightInfo[panelShop.panelKnight.knightType].priceHorseShoe;

        // Only the coin price is reported as moneySpent; horseshoes are deducted but not counted.
        GameData.Slot.EventOccur(GameEventType.moneySpent, GameData.knightInfo[panelShop.panelKnight.knightType].priceCoin);

        if (!GameData.Slot.unlockedAchivments.ContainsKey("Unlocker") && GameData.Slot.knightData[KnightType.zebra].health > 0 &&
                                                                        GameData.Slot.knightData[KnightType.unicorn].health > 0)
        {
            // Value 0 marks a newly unlocked achievement, which MenuLevel.CheckForAchivments later
            // announces and changes to 1.
            GameData.Slot.unlockedAchivments.Add("Unlocker", 0);
        }

        GameData.SaveGame();
        panelShop.UpdateValues();
        panelKnightInfo.Show(panelShop.panelKnight.knightType);
    }
}
