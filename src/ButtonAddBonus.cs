using UnityEngine;

public class ButtonAddBonus : ButtonAdd //кнопка добавления бонуса
{
    public PanelShop panelShop;//ссылка на магаз
    public PanelShopBonus panelBonus;//ссылка на панель бонуса

    public override void Click()//при клике
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioBuyItem);//играем звук и
        GameData.Slot.items[panelBonus.type]++;//добавляем бонус
        GameData.Slot.items[ItemType.coin] -= GameData.itemPrice[panelBonus.type];//вычитаем монетки
        GameData.Slot.EventOccur(GameEventType.moneySpent, GameData.itemPrice[panelBonus.type]);//считаем потраченные монетки
        GameData.Slot.CheckForAchivments(GameEventType.bonusCollect);//проверяем достижения калекционера
        GameData.SaveGame();//сэйвим
        panelShop.UpdateValues();//обновляем значения в панели магаза
    }


}
