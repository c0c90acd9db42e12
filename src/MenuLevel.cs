/*
 * Runs the level-menu scene. It initialises every panel and switches among the level, shop and
 * achievement panels. Each frame it updates two attention icons, announces one pending achievement
 * and maps Escape to closing the topmost open panel. Achievement entries in the slot hold 0 for
 * unlocked but not yet shown and 1 once the popup has been opened; CheckForAchivments moves them
 * from 0 to 1, and CheckForPrizes lights imageAtt while any 1 remains. Google Play achievements
 * are reported when unlocked and again at each scene start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class MenuLevel : MonoBehaviour
{
    public PanelLevel panelLevel;
    public PanelShop panelShop;
    public PanelAchivments panelAchivments;
    public PanelStarCoin panelStarCoin;
    public PanelMenuSettings panelSettings;
    public PanelAchivmentUnlocked panelAchivmentUnlocked;
    public PanelInfo panelInfo;
    public PanelScoreInfo panelScoreInfo;
    public PanelHelpBook panelHelpBook;
    public PanelMark panelMark;
    public PanelLoading panelLoading;

    public Button buttonTicTacToeHidden;
    public Button buttonTicTacToe;
    public GameObject darkPanel;
    public Image imageAtt;
    public Image imageAttShop;

    private void Start()
    {
        panelHelpBook.Init();
        panelInfo.Init();
        panelScoreInfo.Init();
        panelLevel.Init();
        panelShop.Init();
        panelAchivments.Init();
        panelSettings.Init();
        panelAchivmentUnlocked.Init();
        panelMark.Init();
        panelLoading.Init();

        // The TicTacToe button is replaced by its hidden placeholder until the slot has the
        // TicTacToe achievement.
        buttonTicTacToe.gameObject.SetActive(GameData.Slot.unlockedAchivments.ContainsKey("TicTacToe"));
        buttonTicTacToeHidden.gameObject.SetActive(!GameData.Slot.unlockedAchivments.ContainsKey("TicTacToe"));
        ChangePanel(PanelType.level);

        // Both attention icons start hidden; CheckForPrizes and CheckShop turn them on from Update
        // when their conditions hold.
        imageAtt.gameObject.SetActive(false);
        imageAttShop.gameObject.SetActive(false);
        CheckForRate();
        OpenOpenedAchievments();
    }

    public void CheckForRate()
    {
        // Nothing is offered once gameRate is recorded. Otherwise gameRateShow defaults to 1, and
        // the first rateOnLevel entry whose level is open and whose value exceeds gameRateShow
        // opens the rating panel. For example, with entries 5 and 15, level 5 opened and
        // gameRateShow 1, the panel is shown with 5.
        if (!GameData.Slot.eventData.ContainsKey(GameEventType.gameRate))
        {
            if (!GameData.Slot.eventData.ContainsKey(GameEventType.gameRateShow))
            {
                GameData.Slot.eventData.Add(GameEventType.gameRateShow, 1);
            }

            for (int i = 0; i < GameData.rateOnLevel.Length; i++)
            {
                string levelName = GameData.levels[GameData.rateOnLevel[i]].name;

                if (GameData.Slot.openLevelState.ContainsKey(levelName) && GameData.Slot.eventData.ContainsKey(GameEventType.gameRateShow)
                   && GameData.Slot.eventData[GameEventType.gameRateShow] < GameData.rateOnLevel[i])
                {
                    panelMark.Show(GameData.rateOnLevel[i]);
                    break;
                }
            }
        }
    }

    public void ButtonLevel_Click()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);
        ChangePanel(PanelType.level);
    }

    public void ButtonShop_Click()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);
        ChangePanel(PanelType.shop);

        // The shop explanation appears on every visit until the slot holds a shopInfoWatch event.
        if (!GameData.Slot.eventData.ContainsKey(GameEventType.shopInfoWatch))
        {
            panelInfo.Show(PanelType.shop);
        }
    }

    public void ButtonAchivments_Click()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);
        ChangePanel(PanelType.achivments);

        if (!GameData.Slot.eventData.ContainsKey(GameEventType.achivmentInfoWatch))
        {
            panelInfo.Show(PanelType.achivments);
        }
    }

    public void ButtonHome_Click()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);
        SceneManager.LoadScene("MenuMain");
    }

    public void ButtonSettings_Click()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);
        panelSettings.Show();
    }

    public void ButtonHelpBook_Click()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);
        panelHelpBook.Show();
    }

    public void ButtonScoreInfo_Click()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);
        panelScoreInfo.Show();
    }

    /// <summary>
    /// Each case activates one of the three main panels and hides the other two; other PanelType
    /// values change nothing.
    /// </summary>
    private void ChangePanel(PanelType type)
    {
        switch (type)
        {
            case PanelType.level:
                panelShop.gameObject.SetActive(false);
                panelAchivments.gameObject.SetActive(false);
                panelLevel.gameObject.SetActive(true);
                panelLevel.ChangeHeader();

                break;
            case PanelType.shop:
                panelLevel.gameObject.SetActive(false);
                panelAchivments.gameObject.SetActive(false);
                panelShop.gameObject.SetActive(true);
                break;
            case PanelType.achivments:
                panelShop.gameObject.SetActive(false);
                panelLevel.gameObject.SetActive(false);
                panelAchivments.gameObject.SetActive(true);
                break;
        }
    }

    public void Update()
    {
        // These checks are polled every frame, so the icons and achievement popups follow changes
        // made by any panel without explicit notification.
        CheckShop();
        CheckForAchivments();
        CheckForPrizes();
        

        // Escape closes the first open dialog in a fixed order: settings, then the shop
        // sub-panels, then the info, help, rating and score panels. With none open, it returns to
        // the main menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (panelSettings.isActiveAndEnabled)
            {
                panelSettings.ButtonClose_Click();
            }
            else if (panelShop.panelAdsRemove.isActiveAndEnabled)
            {
                panelShop.panelAdsRemove.ButtonClose_Click();
            }
            else if (panelShop.panelMoreCoins.isActiveAndEnabled)
            {
                panelShop.panelMoreCoins.ButtonClose_Click();
            }
            else if (panelShop.panelFreeCoins.isActiveAndEnabled)
            {
                panelShop.panelFreeCoins.ButtonClose_Click();
            }
            else if (panelInfo.isActiveAndEnabled)
            {
                panelInfo.ButtonGotIt_Click();
            }
            else if (panelHelpBook.isActiveAndEnabled)
            {
                panelHelpBook.ButtonClose_Click();
            }
            else if (panelMark.isActiveAndEnabled)
            {
                panelMark.Button_Close();
            }                
            else if (panelScoreInfo.isActiveAndEnabled)
            {
                panelScoreInfo.ButtonGotIt_Click();
            }
            else
            {
                ButtonHome_Click();
            }
        }
    }

    public void CheckForAchivments()
    {
        // Achievements are announced one at a time. Nothing is shown while darkPanel is active,
        // and the break limits each frame to the first entry still at 0, so further ones wait for
        // later frames.
        if (!darkPanel.activeInHierarchy)
        {
            foreach (KeyValuePair<string, int> pair in GameData.Slot.unlockedAchivments)
            {
                if (pair.Value == 0)
                {
                    OpenAchivment(pair.Key);
                    OpenGooglePlayAchievment(GameData.GetAchivment(pair.Key).googlePlayAchievmentID);
                    break;
                }
            }
        }       
    }

    public void OpenAchivment(string achivmentName)
    {
        // Marking the entry 1 and saving before showing the popup keeps the same achievement from
        // being announced again on the next frame.
        GameData.Slot.unlockedAchivments[achivmentName] = 1;
        GameData.SaveGame();

        panelAchivmentUnlocked.Show(achivmentName);
        panelAchivments.ShowAchivmentButtons();
    }

    public void CheckForPrizes()
    {
        // The icon's active state changes only when it disagrees with whether any achievement
        // holds value 1.
        if (!imageAtt.isActiveAndEnabled && GameData.Slot.unlockedAchivments.ContainsValue(1))
        {
            imageAtt.gameObject.SetActive(true);
        }
        else if (imageAtt.isActiveAndEnabled && !GameData.Slot.unlockedAchivments.ContainsValue(1))
        {
            imageAtt.gameObject.SetActive(false);
        }
    }

    public void CheckShop()
    {
        // The shop icon shows while the shop info has never been watched and the coin total is
        // above the first entry of the horse's saveCoinPrice table; otherwise it is hidden.
        if ((!GameData.Slot.eventData.ContainsKey(GameEventType.shopInfoWatch)) && (GameData.Slot.items[ItemType.coin] > GameData.knightInfo[KnightType.horse].saveCoinPrice[0, 0]))
        {
            if (!imageAttShop.isActiveAndEnabled)
            {
                imageAttShop.gameObject.SetActive(true);
            }                
        }
        else if (imageAttShop.isActiveAndEnabled)
        {
            imageAttShop.gameObject.SetActive(false);
        }
    }

    public void ButtonTicTacToe_Click()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);

        panelLoading.gameObject.SetActive(true);
        SceneManager.LoadScene("TicTacToe");
    }

    public void OpenGooglePlayAchievment(string AchievmentID)
    {
        if (Social.localUser.authenticated)
        {
            // Reports 100 percent progress, which completes the achievement. The result callback
            // is ignored, and nothing is sent when the local user is not signed in.
            Social.ReportProgress(AchievmentID, 100.0f, (bool success) => { });
        }
    }

    public void OpenOpenedAchievments()
    {
        // Every unlocked achievement is reported again at each scene start, including ones still
        // waiting for their popup.
        foreach (var pair in GameData.Slot.unlockedAchivments)
        {
            OpenGooglePlayAchievment(GameData.GetAchivment(pair.Key).googlePlayAchievmentID);
        }

        int levelCount = GameData.GetOpenLevelCount(GameData.slotSelected);

        foreach (var pair in GameData.googleAchievements)
        {
            // googleAchievements maps an achievement ID to a level count that must be exceeded; a
            // threshold of 10 is reported once 11 levels are open, not at 10.
            if (levelCount > pair.Value)
            {
                OpenGooglePlayAchievment(pair.Key);
            }
        }
    }
}
