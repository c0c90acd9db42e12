/*
 * Handles the buy button for one knight upgrade. Show enables it only when the slot has enough
 * coins and horseshoes for the parent panel's prices. Click raises the chosen stat and pays both
 * prices. Once health and coin saving both reach their maxima, it unlocks a per-knight
 * achievement, then saves and refreshes the shop.
 */
using UnityEngine;

public class ButtonAddUpdate : ButtonAdd
{
    public PanelKnightUpdate panelKnightUpdate;//ссылка на родительский пэнел, апдейта парамметров
    public PanelShop panelShop;//ссылка на магаз, для обновления виджетов

    public void Show(bool enabled)//включение выключение кнопочки
    {
        gameObject.SetActive(enabled);
        if (enabled)
        {
            gameObject.SetActive(true);
            // Both prices must be covered: for example, 100 coins and 2 horseshoes against a
            // balance of 150 and 1 leaves the button grey.
            bool interactable = panelKnightUpdate.priceCoin <= GameData.Slot.items[ItemType.coin] && //если хватает монет
                panelKnightUpdate.priceHorseShoe <= GameData.Slot.items[ItemType.horseShoe];//и подков
            SetInteractable(interactable);//активируем
        }
    }

    public override void Click()//при клике
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioBuyItem);
        // Update types other than heart and coin change no stat but are still charged the prices
        // below.
        switch (panelKnightUpdate.updateType)//если апдейт здоровья
        {
            case UpdateType.heart:
                GameData.Slot.knightData[panelShop.panelKnight.knightType].health++;//меняем значения
                break;
            case UpdateType.coin:
                GameData.Slot.knightData[panelShop.panelKnight.knightType].coinSave++;
                break;
        }
        GameData.Slot.items[ItemType.coin] -= panelKnightUpdate.priceCoin;//вычитаем цену монеток
        GameData.Slot.items[ItemType.horseShoe] -= panelKnightUpdate.priceHorseShoe;//вычитаем цену подков
        // Only the coin price is reported as spent; horseshoes are not counted.
        GameData.Slot.EventOccur(GameEventType.moneySpent, panelKnightUpdate.priceCoin);//суммируем проеденные монетки
        bool currMax = GameData.Slot.knightData[panelShop.panelKnight.knightType].health == GameData.knightInfo[panelShop.panelKnight.knightType].maxHealth
            && GameData.Slot.knightData[panelShop.panelKnight.knightType].coinSave == GameData.knightInfo[panelShop.panelKnight.knightType].maxCoinSave;//доступ мах здоровья
        if (currMax)//если все имееющиеся параметры макс
        {
            switch (panelShop.panelKnight.knightType)
            {
                case KnightType.horse:
                    // The key is added only once, with value 0, which the achievement buttons show
                    // with the open sprite but without the reward button.
                    if (!GameData.Slot.unlockedAchivments.ContainsKey("Max1"))
                        GameData.Slot.unlockedAchivments.Add("Max1", 0);
                    break;
                case KnightType.zebra:
                    if (!GameData.Slot.unlockedAchivments.ContainsKey("Max2"))
                        GameData.Slot.unlockedAchivments.Add("Max2", 0);
                    break;
                case KnightType.unicorn:
                    if (!GameData.Slot.unlockedAchivments.ContainsKey("Max3"))
                        GameData.Slot.unlockedAchivments.Add("Max3", 0);
                    break;
            }
        }
        // Saves after all slot changes, then refreshes the shop widgets.
        GameData.SaveGame();
        panelShop.UpdateValues();
    }
}
