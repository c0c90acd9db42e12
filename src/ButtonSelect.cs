/*
 * Drives the select button on a knight panel. Show marks the panel's knight as Selected (yellow,
 * not clickable) when it matches the slot's knightType and otherwise offers Select in green. Click
 * writes that knight into the slot, saves, redraws this button and asks the linked ButtonShop to
 * swap its icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSelect : MonoBehaviour
{
    public Sprite spriteYellow;
    public Sprite spriteGreen;
    public Text text;
    public Image imageButton;
    public Button button;
    public ButtonShop buttonShop;
    public PanelKnight panelKnight;

    public void Show(bool enabled)
    {
        gameObject.SetActive(enabled);

        if (enabled)
        {
            gameObject.SetActive(true);

            bool isSelected = GameData.Slot.knightType == panelKnight.knightType;

            if (isSelected)
            {
                imageButton.sprite = spriteYellow;
                text.text = Localisation.GetText("Selected");
                text.color = new Color(1f, 0.95f, 0.72f);
            }
            else
            {
                imageButton.sprite = spriteGreen;
                text.text = Localisation.GetText("Select");
                text.color = new Color(0.96f, 0.96f, 0.62f);
            }

            // A knight that is already selected cannot be chosen again, so the button stays
            // disabled until the slot's knight changes and Show runs again.
            button.interactable = !isSelected;
        }
    }

    public void Click()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);

        GameData.Slot.knightType = panelKnight.knightType;
        GameData.SaveGame();

        Show(true);
        buttonShop.ChangeButton();
    }
}
