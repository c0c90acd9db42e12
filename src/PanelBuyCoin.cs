/*
 * Is one coin-pack button in the shop. Count both labels the pack and picks the store product for
 * price lookup and purchase. SetButton enables or greys the button and appends the price only when
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelBuyCoin : MonoBehaviour
{
    public Button button;
    public Text textButton;
    public Image imageButton;
    public Sprite spriteGreen, spriteGrey;
    public Text textCoin;
    public int count;

    public void Start()
    {
        textCoin.text = count.ToString();
    }

    public void SetButton(bool isActive)
    {
        button.interactable = isActive;
        textButton.text = Localisation.GetText("Buy");
        imageButton.sprite = isActive ? spriteGreen : spriteGrey;
        if (isActive)
        {
            // The price is fetched only when enabled, because callers pass false while the store
            // is unavailable.
            textButton.text += "\r\n" + IAPManager.Instance.GetProductValuePrice(count);
        }
    }

    public void Click()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);
        IAPManager.Instance.BuyProductValue(count);
    }
}
