/*
 * Drives the paged achievements list. Init sets the captions, computes the page count and moves to
 * page 1. The arrow handlers step the page, and ShowAchivmentButtons fills the fixed button array
 * with achievements starting at that page's offset. Collecting a reward writes to the current save
 * slot, grants items and levels, refreshes other panels and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelAchivments : MonoBehaviour
{
    public ButtonAchivment[] buttonAchivment;
    public Button buttonLevelLeft, buttonLevelRight, buttonGetReward;
    public Text textGetReward, textName, textDescription, textReward;
    public PanelAchivmentReward panelAchivmentReward;
    public PanelInfo panelInfo;
    public MenuLevel menuLevel;
    /// <summary>
    /// The achievement whose reward ButtonGetReward_Click collects; it is read there but set from
    /// outside this class.
    /// </summary>
    public ButtonAchivment buttonAchivmentCurrent;
    public Text textHeader;

    /// <summary>
    /// One-based once Init runs. The field starts at 0 so that the first forward step in Init lands
    /// on page 1.
    /// </summary>
    private int currentAchivmentPage = 0;
    private int achivmentPageCount;

    public void Init()
    {
        textReward.text = Localisation.GetText("Reward") + ":";
        textGetReward.text = Localisation.GetText("GetReward");
        textHeader.text = Localisation.GetText("Achivments");

        // For example, 13 achievements over 6 buttons gives ceil(2.17) = 3 pages.
        achivmentPageCount = Mathf.CeilToInt(GameData.avialableAchivments.Length / (float)buttonAchivment.Length);
        currentAchivmentPage = 0;
        ChangeAchivmentPage(true);
    }

    public void ButtonHelp_Click()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);
        panelInfo.Show(PanelType.achivments);
    }

    public void ButtonAchLeft_Click()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);
        ChangeAchivmentPage(false);
    }

    public void ButtonAchRight_Click()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);
        ChangeAchivmentPage(true);
    }

    private void ChangeAchivmentPage(bool isForward)
    {
        // Steps are clamped to the range 1 to achivmentPageCount, and the arrow buttons are
        // disabled at either end.
        if (isForward && currentAchivmentPage != achivmentPageCount)
            currentAchivmentPage++;
        if (!isForward && currentAchivmentPage != 1)
            currentAchivmentPage--;

        if (currentAchivmentPage == achivmentPageCount)
            buttonLevelRight.interactable = false;
        else
            buttonLevelRight.interactable = true;

        if (currentAchivmentPage == 1)
            buttonLevelLeft.interactable = false;
        else
            buttonLevelLeft.interactable = true;

        ShowAchivmentButtons();
    }

    public void ShowAchivmentButtons()
    {
        // Equals (page - 1) * buttons: on page 2 with 6 buttons, the buttons show indices 6 to 11.
        // Any index past the end is passed to ShowButton unchanged.
        int offset = currentAchivmentPage * buttonAchivment.Length - buttonAchivment.Length;
        for (int i = 0; i < buttonAchivment.Length; i++)
        {
            buttonAchivment[i].ShowButton(i + offset);

            // Selecting the first button on each page makes it the current achievement in view.
            if (i == 0)
                buttonAchivment[i].Select();

        }
    }

    public void ButtonGetReward_Click()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioBuyItem);
        // Sets this achievement's entry to 2 before refreshing the button, so ChangeAchivmentState
        // sees the new value.
        GameData.Slot.unlockedAchivments[buttonAchivmentCurrent.achivment.name] = 2;
        buttonAchivmentCurrent.ChangeAchivmentState();
        buttonAchivmentCurrent.Select();
        if (buttonAchivmentCurrent.achivment.prize.levels != null)
        {
            for (int i = 0; i < buttonAchivmentCurrent.achivment.prize.levels.Length; i++)
            {
                // Each reward level is added only if absent, so collecting again never replaces an
                // existing LevelState.
                if (!GameData.Slot.openLevelState.ContainsKey(buttonAchivmentCurrent.achivment.prize.levels[i]))
                    GameData.Slot.openLevelState.Add(buttonAchivmentCurrent.achivment.prize.levels[i], new LevelState());
            }

            // The event entry is created only once, so repeated level rewards leave an existing
            // count as is.
            if (!GameData.Slot.eventData.ContainsKey(GameEventType.newBonusLevelNotWatched))
                GameData.Slot.eventData.Add(GameEventType.newBonusLevelNotWatched, 1);

        }

        GameData.Slot.items[ItemType.coin] += buttonAchivmentCurrent.achivment.prize.coins;
        GameData.Slot.items[ItemType.queen] += buttonAchivmentCurrent.achivment.prize.queen;
        GameData.Slot.items[ItemType.wizard] += buttonAchivmentCurrent.achivment.prize.wizard;
        GameData.Slot.items[ItemType.bottle] += buttonAchivmentCurrent.achivment.prize.bottle;
        // Runs after the items are added, so the achievement check sees the new totals. SaveGame
        // comes last so every change above is stored together.
        GameData.Slot.CheckForAchivments(GameEventType.bonusCollect);
        menuLevel.panelLevel.ChangeLevelType();
        menuLevel.panelShop.UpdateValues();
        GameData.SaveGame();
    }
}
