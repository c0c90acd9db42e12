/*
 * Shows the slot's current knight as the shop button icon, once at Start and again whenever
 * ButtonSelect.Click changes the knight.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonShop : MonoBehaviour
{
    public Sprite spriteHorse;
    public Sprite spriteZebra;
    public Sprite spriteUnicorn;
    public Image imageButton;

    public void Start()
    {
        ChangeButton();
    }

    public void ChangeButton()
    {      
        // A knightType outside these three cases leaves the current sprite unchanged.
        switch (GameData.Slot.knightType)
        {
            case KnightType.horse:
                imageButton.sprite = spriteHorse;
                break;
            case KnightType.zebra:
                imageButton.sprite = spriteZebra;
                break;
            case KnightType.unicorn:
                imageButton.sprite = spriteUnicorn;
                break;
        }
    }
}
