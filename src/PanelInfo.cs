/*
 * One-time help pop-up for the achievements, shop and bonus level screens. Show fills the body
 * text for the given PanelType and slides the panel up over a dark backdrop. The button slides it
 * away and records a watched event for that type, which PanelLevel checks before opening the bonus
 * pop-up automatically.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelInfo : PanelMoveable
{
    public Text textHeader;
    public Text textInfo;
    public Text textButton;
    public GameObject panelDark;

    /// <summary>
    /// Kept from Show so that the button knows which watched event to record.
    /// </summary>
    private PanelType type;

    public override void Init()
    {
        base.Init();

        textHeader.text = Localisation.GetText("HelpfulInfo");
        textButton.text = Localisation.GetText("GotIt");
    }

    public void Show(PanelType type)
    {
        this.type = type;

        switch (type)
        {
            case PanelType.achivments:
                textInfo.text = Localisation.GetText("AchivmentInfo");
                break;
            case PanelType.shop:
                textInfo.text = Localisation.GetText("ShopInfo");
                break;
            case PanelType.level:
                textInfo.text = Localisation.GetText("BonusLevelInfo");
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

        // This defaults to the achievements event, so any type other than shop or level records
        // it.
        GameEventType et = GameEventType.achivmentInfoWatch;
        switch (type)
        {
            case PanelType.shop:
                et = GameEventType.shopInfoWatch;
                break;
            case PanelType.level:
                et = GameEventType.bonusLevelInfoWatch;
                break;
        }

        // Only the first acknowledgement is added and saved; later presses leave the data
        // unchanged and skip the save.
        if (!GameData.Slot.eventData.ContainsKey(et))
        {
            GameData.Slot.eventData.Add(et, 1);
            GameData.SaveGame();
        }
    }

    public override void EndMoveDown()
    {
        base.EndMoveDown();

        panelDark.SetActive(false);
    }
}
