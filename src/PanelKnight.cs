/*
 * Character carousel over the knight types, with left and right arrows that wrap between horse and
 * unicorn. UpdateKnight redraws the selected knight from the slot's knight data. A health of zero
 * counts as locked: the art is darkened, the unlock price and button are shown, and the select
 * button and both upgrade panels are hidden. The two PanelKnightUpdate panels read knightType from
 * this panel, so it has to be set before they are shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelKnight : MonoBehaviour
{
    public Sprite spriteHorse;
    public Sprite spriteZebra;
    public Sprite spriteUnicorn;
    public Image imageGround;
    public Image imageShadow;
    public Image imageKnight;
    public Image imageLock;
    public Image imageGlass;
    public Image imageFire;

    public Button buttonLeft;
    public Button buttonRight;
    public ButtonSelect buttonSelect;
    public ButtonUnlock buttonUnlock;

    public RectTransform panelUnlockPrice;
    public Text textUnlockPriceCoin;
    public Text textUnlockPriceHorseShoe;

    public PanelKnightUpdate panelKnightHeart;
    public PanelKnightUpdate panelKnightSaveCoin;

    public KnightType knightType;

    public void ButtonLeft_Click()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);
        // Left from horse jumps to unicorn; any other type steps to the previous enum value.
        if (knightType == KnightType.horse)
        {
            knightType = KnightType.unicorn;
        }
        else
        {
            knightType--;
        }
        UpdateKnight();
    }

    public void ButtonRight_Click()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);
        // Right from unicorn wraps back to horse; any other type steps to the next enum value.
        if (knightType == KnightType.unicorn)
        {
            knightType = KnightType.horse;
        }
        else
        {
            knightType++;
        }
        UpdateKnight();
    }

    public void UpdateKnight()
    {
        Sprite spriteKnight = spriteHorse;
        // A knight counts as locked when its health in the slot data is 0.
        bool isLocked = GameData.Slot.knightData[knightType].health == 0;
        // Both accessory images are switched off first and re-enabled per type. The horse shows
        // neither, the zebra shows the glasses, and the unicorn shows glasses and fire.
        imageGlass.gameObject.SetActive(false);
        imageFire.gameObject.SetActive(false);
        switch (knightType)
        {
            case KnightType.zebra:
                spriteKnight = spriteZebra;
                imageGlass.gameObject.SetActive(true);
                break;
            case KnightType.unicorn:
                spriteKnight = spriteUnicorn;
                imageGlass.gameObject.SetActive(true);
                imageFire.gameObject.SetActive(true);
                break;
        }

        imageKnight.sprite = spriteKnight;

        // Unlocked knights are drawn at full colour with the select and upgrade panels. Locked
        // ones are tinted 0.1 grey and show the lock, price and unlock button instead.
        if (!isLocked)
        {
            imageKnight.color = new Color(1f, 1f, 1f);
            imageGround.color = new Color(1f, 1f, 1f);
            imageLock.gameObject.SetActive(false);
            panelUnlockPrice.gameObject.SetActive(false);
            buttonUnlock.Show(false);
            buttonSelect.Show(true);
            panelKnightHeart.Show(true);
            panelKnightSaveCoin.Show(true);
            imageGlass.color = new Color(1f, 1f, 1f);
            imageFire.color = new Color(1f, 1f, 1f);
        }
        else
        {
            imageKnight.color = new Color(0.1f, 0.1f, 0.1f);
            imageGround.color = new Color(0.1f, 0.1f, 0.1f);
            imageLock.gameObject.SetActive(true);
            panelUnlockPrice.gameObject.SetActive(true);
            // Unlock prices come from GameData.knightInfo rather than from the slot data.
            textUnlockPriceCoin.text = GameData.knightInfo[knightType].priceCoin.ToString();
            textUnlockPriceHorseShoe.text = GameData.knightInfo[knightType].priceHorseShoe.ToString();
            buttonUnlock.Show(true);
            buttonSelect.Show(false);
            panelKnightHeart.Show(false);
            panelKnightSaveCoin.Show(false);
            imageGlass.color = new Color(0.1f, 0.1f, 0.1f);
            imageFire.color = new Color(0.1f, 0.1f, 0.1f);
        }
    }
}
