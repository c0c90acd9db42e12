/*
 * Rating prompt with rate, later and close choices. Each button only stores an action code and
 * starts the slide down. The choice is applied in EndMoveDown once the panel is off screen, and
 * the game is saved afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelMark : PanelMoveable
{
    public Text textTitle;
    public Text textDescription;
    public Text textButtonRate;
    public Text textButtonLater;
    public Text textButtonNo;
    public GameObject panelDark;

    /// <summary>
    /// The level passed to Show, stored as the new prompt point when the player picks later.
    /// </summary>
    private int level;
    /// <summary>
    /// Action codes are 0 for close, 1 for rate and 2 for later. A button sets the code before the
    /// slide starts, and EndMoveDown reads it.
    /// </summary>
    private int action;

    public void Show(int level)
    {
        this.level = level;
        gameObject.SetActive(true);
        textTitle.text = Localisation.GetText("RateGame");
        textDescription.text = Localisation.GetText("RateGameDesc");
        textButtonRate.text = Localisation.GetText("RateGame");
        textButtonLater.text = Localisation.GetText("RateLater");
        textButtonNo.text = Localisation.GetText("RateNo");
        panelDark.SetActive(true);

        StopAllCoroutines();
        StartCoroutine(MoveUp());
    }

    public void Button_Close()
    {
        action = 0;
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);
        StopAllCoroutines();
        StartCoroutine(MoveDown());
    }

    public void Button_Rate()
    {
        action = 1;
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);
        StopAllCoroutines();
        StartCoroutine(MoveDown());
    }

    public void Button_Later()
    {
        action = 2;
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);
        StopAllCoroutines();
        StartCoroutine(MoveDown());
    }

    public override void EndMoveDown()
    {
        base.EndMoveDown();
        panelDark.SetActive(false);

        switch (action)
        {
            case 0:
                // Close and rate both mark the game as rated, adding the flag only once.
                if (!GameData.Slot.eventData.ContainsKey(GameEventType.gameRate))
                {
                    GameData.Slot.eventData.Add(GameEventType.gameRate, 1);
                }
                break;
            case 1:
                if (!GameData.Slot.eventData.ContainsKey(GameEventType.gameRate))
                {
                    GameData.Slot.eventData.Add(GameEventType.gameRate, 1);
                }
                // After setting the flag, the rate choice opens the store listing through
                // Application.OpenURL.
                Application.OpenURL("market://details?id=com.ralrara.knight");
                break;
            case 2:
                // Later overwrites the stored prompt level only when a gameRateShow entry already
                // exists; otherwise this choice changes nothing.
                if (GameData.Slot.eventData.ContainsKey(GameEventType.gameRateShow))
                {
                    GameData.Slot.eventData[GameEventType.gameRateShow] = level;
                }
                break;
        }

        // The save runs after every choice, including a later choice that changed nothing.
        GameData.SaveGame();
    }
}
