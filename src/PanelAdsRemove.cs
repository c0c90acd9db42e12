/*
 * Offers a one-off purchase that turns ads off. Show starts the purchase service and slides the
 * panel up. Update then polls each frame, enabling the buy button only when the store is ready and
 * the product is not owned. Once ownership is detected, AdsOn is cleared and saved. On the next
 * frame the panel plays a sound, stops polling, closes itself and hides the shop's remove-ads
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelAdsRemove : PanelMoveable
{
    public Text textTitle, textDescription, textButton;
    public Sprite spriteGrey, spriteGreen;
    public Button button;
    public Image imageButton;
    public GameObject panelDark;
    public PanelShop panelShop;

    /// <summary>
    /// Cleared after the ads-off branch runs once, so the sound and close happen a single time.
    /// </summary>
    private bool checkForUpdate = true;

    public void Show()
    {
        // Starts store setup before the panel is shown, so Update can later see IsInitialized turn
        // true.
        IAPManager.Instance.InitializePurchasing();
        gameObject.SetActive(true);
        textTitle.text = Localisation.GetText("RemoveAds");
        textDescription.text = Localisation.GetText("RemoveAdsDesc");
        StopAllCoroutines();
        StartCoroutine(MoveUp());
        panelDark.SetActive(true);
    }

    public void Update()
    {
        if (checkForUpdate)
        {
            if (GameData.save.AdsOn)
            {
                if (IAPManager.Instance.IsInitialized())
                {
                    if (IAPManager.Instance.IsOwned(IAPManager.productAdsRemove))
                    {
                        // Only flips the flag here. The else branch below does the closing work on
                        // the following frame.
                        GameData.save.AdsOn = false;
                        GameData.SaveGame();
                    }
                    else
                    {
                        SetButton(true);
                    }
                }
                else
                {
                    SetButton(false);
                }
            }
            else
            {
                SetButton(false);
                MenuSound.Instance.PlaySound(MenuSound.Instance.audioAchivmentUnlock);
                checkForUpdate = false;
                Close();
                panelShop.buttonRemoveAds.gameObject.SetActive(false);
            }
        }
    }

    private void Close()
    {
        StopAllCoroutines();
        StartCoroutine(MoveDown());
    }

    private void SetButton(bool isActive)
    {
        button.interactable = isActive;
        imageButton.sprite = isActive ? spriteGreen : spriteGrey;
        textButton.text = Localisation.GetText("Remove");
        if (isActive)
        {
            // The price is appended only when the button is enabled, meaning the store is
            // initialized.
            textButton.text += "\r\n" + IAPManager.Instance.GetProductIDPrice(IAPManager.productAdsRemove);
        }
    }

    public void ButtonClose_Click()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);
        Close();
    }

    /// <summary>
    /// Clears the dark overlay only after the slide-down animation ends.
    /// </summary>
    public override void EndMoveDown()
    {
        base.EndMoveDown();
        panelDark.SetActive(false);
    }

    public void ButtonRemove_Click()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);
        IAPManager.Instance.BuyProductID(IAPManager.productAdsRemove);
    }
}
