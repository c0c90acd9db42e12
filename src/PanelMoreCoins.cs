/*
 * Coin purchase panel that starts purchasing setup when shown. Every frame, it enables the buy
 * buttons only while purchasing reports itself initialised. Coin gains are found by comparing the
 * balance with the count taken at Show; a gain triggers the reward display and a shop refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelMoreCoins : PanelMoveable
{
    public Text textTitle;
    public GameObject panelDark;
    public PanelFreeCoinReward panelReward;
    public PanelBuyCoin[] panelBuyCoin;
    public PanelShop panelShop;

    private int startCoins;

    public void Show()
    {
        // This baseline has to be taken before purchasing starts, so that any coins added
        // afterwards count as a gain.
        startCoins = GameData.Slot.items[ItemType.coin];

        IAPManager.Instance.InitializePurchasing();

        gameObject.SetActive(true);
        textTitle.text = Localisation.GetText("GetMoreCoins");
        panelDark.SetActive(true);
        panelReward.gameObject.SetActive(false);

        StopAllCoroutines();
        StartCoroutine(MoveUp());
    }

    public void Update()
    {
        if (IAPManager.Instance.IsInitialized())
        {
            SetButtons(true);
        }
        else
        {
            SetButtons(false);
        }

        // Any rise in coins, for example from 100 to 600, shows a reward of 500 and moves the
        // baseline, so the same gain is shown only once.
        if (startCoins < GameData.Slot.items[ItemType.coin])
        {
            panelReward.ShowReward(GameData.Slot.items[ItemType.coin] - startCoins, ItemType.coin);
            startCoins = GameData.Slot.items[ItemType.coin];
            panelShop.UpdateValues();
        }
    }

    public void SetButtons(bool isActive)
    {
        for (int i = 0; i < panelBuyCoin.Length; i++)
        {
            panelBuyCoin[i].SetButton(isActive);
        }
    }

    public void ButtonClose_Click()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);

        StopAllCoroutines();
        StartCoroutine(MoveDown());
    }

    public override void EndMoveDown()
    {
        base.EndMoveDown();

        panelDark.SetActive(false);
    }
}
