/*
 * Paged level picker that switches between normal and bonus levels through the shared
 * GameData.IsBonusLevel flag. ChangeLevelType refreshes the header and toggle label and jumps to
 * the page derived from the highest opened level. It also handles the bonus help pop-up and the
 * marker for unseen bonus levels. Paging goes through ChangeLevelPage, which steps the 1-based
 * page, sets the arrows and hands each ButtonLevel its level index; the range label is then
 * computed from how many buttons ended up hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelLevel : MonoBehaviour
{
    public ButtonLevel[] buttonLevel;
    public Button buttonLevelLeft;
    public Button buttonLevelRight;
    public Text textBonusButton;
    public Text textPanelHeader;
    public Text textLevelNum;
    public PanelInfo panelInfo;
    public Button buttonHelp;
    public Image imageAtt;

    /// <summary>
    /// The 1-based page currently shown, kept between 1 and levelPageCount by ChangeLevelPage.
    /// </summary>
    private int currentLevelPage;
    private int levelPageCount;

    public void Init()
    {
        GameData.IsBonusLevel = false;
        ChangeLevelType();
    }

    public void ChangeHeader()
    {
        textPanelHeader.text = GameData.IsBonusLevel ?
            Localisation.GetText("BonusLevels") : Localisation.GetText("Levels");
    }

    public void ChangeLevelType()
    {
        ChangeHeader();

        // Rounded up so that a partial last page counts; for example, 23 levels on 10 buttons
        // gives 3 pages.
        levelPageCount = Mathf.CeilToInt((float)GameData.Levels.Length / buttonLevel.Length);

        if (GameData.IsBonusLevel)
        {
            textBonusButton.text = Localisation.GetText("Levels");
        }
        else
        {
            textBonusButton.text = Localisation.GetText("BonusLevels");
        }

        int maxNum = 0;
        // Scans every opened level name and keeps the highest number GetLevelNum returns for the
        // current level type.
        foreach (string levelName in GameData.Slot.openLevelState.Keys)
        {
            int num = GameData.GetLevelNum(levelName, GameData.IsBonusLevel);
            if (num > maxNum)
            {
                maxNum = num;
            }
        }

        // ChangeLevelPage(true) then adds one unless this is already the last page. For example,
        // maxNum 14 with 10 buttons gives 1 here and page 2 on screen.
        currentLevelPage = Mathf.FloorToInt((float)maxNum / buttonLevel.Length);

        ChangeLevelPage(true);

        if (GameData.IsBonusLevel)
        {
            buttonHelp.gameObject.SetActive(true);
            // The bonus explanation opens automatically until PanelInfo has recorded it as
            // watched.
            if (!GameData.Slot.eventData.ContainsKey(GameEventType.bonusLevelInfoWatch))
            {
                panelInfo.Show(PanelType.level);
            }
            imageAtt.gameObject.SetActive(false);
            // Opening the bonus list clears the unseen-bonus marker, saving only when the marker
            // was present.
            if (GameData.Slot.eventData.ContainsKey(GameEventType.newBonusLevelNotWatched))
            {
                GameData.Slot.eventData.Remove(GameEventType.newBonusLevelNotWatched);
                GameData.SaveGame();
            }
        }
        else
        {
            buttonHelp.gameObject.SetActive(false);
            // In the normal list the attention image flags bonus levels that have not been viewed
            // yet.
            imageAtt.gameObject.SetActive(GameData.Slot.eventData.ContainsKey(GameEventType.newBonusLevelNotWatched));
        }
    }

    public void ButtonBonusLevel_Click()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);
        GameData.IsBonusLevel = !GameData.IsBonusLevel;
        ChangeLevelType();
    }

    public void ButtonHelp_Click()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);
        panelInfo.Show(PanelType.level);
    }

    public void ButtonLevelLeft_Click()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);
        ChangeLevelPage(false);
    }

    public void ButtonLevelRight_Click()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);
        ChangeLevelPage(true);
    }

    private void ChangeLevelPage(bool isForward)
    {
        // Forward stops at levelPageCount and backward stops at 1, and the arrow at that end is
        // made non-interactable.
        if (isForward && currentLevelPage != levelPageCount)
        {
            currentLevelPage++;
        }

        if (!isForward && currentLevelPage != 1)
        {
            currentLevelPage--;
        }

        if (currentLevelPage == levelPageCount)
        {
            buttonLevelRight.interactable = false;
        }
        else
        {
            buttonLevelRight.interactable = true;
        }

        if (currentLevelPage == 1)
        {
            buttonLevelLeft.interactable = false;
        }
        else
        {
            buttonLevelLeft.interactable = true;
        }

        ShowLevelButtons();
        ShowTextLevelNum();
    }

    private void ShowTextLevelNum()
    {
        int num = 0;
        for (int i = 0; i < buttonLevel.Length; i++)
        {
            // Buttons that ShowButton left inactive are counted so the range label can be trimmed
            // on a partial last page.
            if (!buttonLevel[i].gameObject.activeSelf)
            {
                num++;
            }
        }

        // Example with 10 buttons, page 3 and 3 hidden buttons: the first level is 21 and the last
        // is 27.
        int firstLevelNum = currentLevelPage * buttonLevel.Length - buttonLevel.Length + 1;
        int lastLevelNum = currentLevelPage * buttonLevel.Length - num;
        textLevelNum.text = firstLevelNum.ToString() + " - " + lastLevelNum.ToString();
    }

    public void ShowLevelButtons()
    {
        // Zero-based index of the page's first level: page 1 starts at 0 and page 2 at
        // buttonLevel.Length.
        int deltaLevel = currentLevelPage * buttonLevel.Length - buttonLevel.Length;

        for (int i = 0; i < buttonLevel.Length; i++)
        {
            buttonLevel[i].ShowButton(i + deltaLevel);
        }
    }
}
