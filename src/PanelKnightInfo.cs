/*
 * Pop-up that explains the trait of the zebra or the unicorn: Show sets the header, text and icon
 * for the type and slides the panel up over a dark backdrop. The button slides it away, and the
 * backdrop is hidden when the slide ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelKnightInfo : PanelMoveable
{
    public Text textHeader;
    public Text textInfo;
    public Text textButton;
    public Sprite spriteGlasses;
    public Sprite spriteFire;
    public Image image;
    public GameObject panelDark;

    public override void Init()
    {
        base.Init();

        textButton.text = Localisation.GetText("GotIt");
    }

    public void Show(KnightType type)
    {
        // Only zebra and unicorn set the content; any other type keeps the text and image from the
        // previous showing.
        switch (type)
        {
            case KnightType.zebra:
                textHeader.text = Localisation.GetText("Zebra");
                textInfo.text = Localisation.GetText("ZebraInfo");
                image.sprite = spriteGlasses;
                break;
            case KnightType.unicorn:
                textHeader.text = Localisation.GetText("Unicorn");
                textInfo.text = Localisation.GetText("UnicornInfo");
                image.sprite = spriteFire;
                break;
        }

        panelDark.SetActive(true);
        gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(MoveUp());
    }

    public void ButtonGotIt_Click()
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
