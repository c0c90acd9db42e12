/*
 * Represents one save slot on the main menu. ShowSlot redraws it either as a New Game label or as
 * a summary of the stored slot. The clear button swaps that summary for an OK/Cancel confirmation,
 * and OK clears the slot through GameData before redrawing. Click creates the slot if needed,
 * makes it the selected one, updates launch bookkeeping and tutorial entries, saves and loads the
 * MenuLevel scene.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonSlot : MonoBehaviour
{
    /// <summary>
    /// Index into GameData.save.slot; players see it as slot + 1.
    /// </summary>
    public int slot;
    public Button button;
    public Text textNewGame;
    public Text textSlot;

    public Image imageStar;
    public Text textStars;
    public Image imageCoin;
    public Text textCoins;
    public Image imageHorseShoe;
    public Text textHorseShoe;
    public Button buttonClear;
    public Button buttonOK;
    public Button buttonCancel;
    public Text textDelete;
    public AudioSource audioSource;

    private void Start()
    {
        textNewGame.text = Localisation.GetText("NewGame");
        textDelete.text = Localisation.GetText("AreYouShure");

        ShowSlot();
    }

    private void ShowSlot()
    {
        button.interactable = true;

        bool isNewGame = GameData.save.slot[slot] == null;

        if (!isNewGame)
        {
            textSlot.text = Localisation.GetText("Slot") + " " + (slot + 1) + "       " + Localisation.GetText("Level") + ": " + GetNormalLevelsOpen();
            // Each level can earn three stars, so the maximum is three times the level count; for
            // example, 40 levels give "x/120".
            textStars.text = GameData.save.slot[slot].StarsCount + "/" + (GameData.levels.Length * 3);
            textCoins.text = GameData.save.slot[slot].items[ItemType.coin].ToString();
            textHorseShoe.text = GameData.save.slot[slot].items[ItemType.horseShoe].ToString();
        }

        textNewGame.gameObject.SetActive(isNewGame);
        textSlot.gameObject.SetActive(!isNewGame);
        imageStar.gameObject.SetActive(!isNewGame);
        textStars.gameObject.SetActive(!isNewGame);
        imageCoin.gameObject.SetActive(!isNewGame);
        textCoins.gameObject.SetActive(!isNewGame);
        imageHorseShoe.gameObject.SetActive(!isNewGame);
        textHorseShoe.gameObject.SetActive(!isNewGame);
        buttonClear.gameObject.SetActive(!isNewGame);

        buttonOK.gameObject.SetActive(false);
        buttonCancel.gameObject.SetActive(false);
        textDelete.gameObject.SetActive(false);
    }

    public void ButtonClear_Click()
    {
        if (GameData.save.soundOn)
        {
            audioSource.Play();
        }

        // While the confirmation is visible, the main slot button is disabled so the slot cannot
        // be entered during the delete prompt. ShowSlot re-enables it.
        button.interactable = false;

        textNewGame.gameObject.SetActive(false);
        textSlot.gameObject.SetActive(false);
        imageStar.gameObject.SetActive(false);
        textStars.gameObject.SetActive(false);
        imageCoin.gameObject.SetActive(false);
        textCoins.gameObject.SetActive(false);
        imageHorseShoe.gameObject.SetActive(false);
        textHorseShoe.gameObject.SetActive(false);
        buttonClear.gameObject.SetActive(false);

        buttonOK.gameObject.SetActive(true);
        buttonCancel.gameObject.SetActive(true);
        textDelete.gameObject.SetActive(true);
    }

    public void ButtonOk_Click()
    {
        if (GameData.save.soundOn)
        {
            audioSource.Play();
        }

        GameData.ClearSlot(slot);
        ShowSlot();
    }

    public void ButtonCancel_Click()
    {
        if (GameData.save.soundOn)
        {
            audioSource.Play();
        }

        ShowSlot();
    }

    public void Click()
    {
        // MenuMain.ButtonStartClick calls this directly when all slots are empty, so the sound
        // plays only when this component is active and enabled.
        if (GameData.save.soundOn && isActiveAndEnabled)
        {
            audioSource.Play();
        }

        if (GameData.save.slot[slot] == null)
        {
            GameData.CreateSlot(slot);
        }

        GameData.slotSelected = slot;


        TimeSpan timeSinceLaunch = DateTime.Now - GameData.Slot.gameLaunchDateTime;

        // After a gap of more than 25 hours the gameLaunch counter resets to 0. Otherwise the
        // elapsed whole minutes are reported; for example, a return after 90.7 minutes calls
        // EventOccur with 90. The timestamp is then moved to now in either case.
        if (timeSinceLaunch.TotalHours > 25)
        {
            GameData.Slot.eventData[GameEventType.gameLaunch] = 0;
        }
        else
        {
            GameData.Slot.EventOccur(GameEventType.gameLaunch, Mathf.FloorToInt((float)timeSinceLaunch.TotalMinutes));
        }

        GameData.Slot.gameLaunchDateTime = DateTime.Now;


        // Makes sure the first tutorial level is always open, and that reaching nTutorialBonus
        // also opens the three nTutorial5 levels. The check on nTutorial5Q keeps the three from
        // being added again on later launches.
        if (!GameData.Slot.openLevelState.ContainsKey("nTutorial0"))
        {
            GameData.Slot.openLevelState.Add("nTutorial0", new LevelState());
        }

        if (GameData.Slot.openLevelState.ContainsKey("nTutorialBonus") && !GameData.Slot.openLevelState.ContainsKey("nTutorial5Q"))
        {
            GameData.Slot.openLevelState.Add("nTutorial5Q", new LevelState());
            GameData.Slot.openLevelState.Add("nTutorial5W", new LevelState());
            GameData.Slot.openLevelState.Add("nTutorial5B", new LevelState());
        }

        // Makes sure a score entry exists, starting at 0, so later lookups of GameEventType.score
        // find a value.
        if (!GameData.Slot.eventData.ContainsKey(GameEventType.score))
        {
            GameData.Slot.eventData.Add(GameEventType.score, 0);
        }


        GameData.SaveGame();
        SceneManager.LoadScene("MenuLevel");
    }

    public int GetNormalLevelsOpen()
    {
        int count = 0;

        // Names starting with 'n' are counted as normal levels; other entries in openLevelState
        // are left out.
        foreach (string levelName in GameData.save.slot[slot].openLevelState.Keys)
        {
            if (levelName[0] == 'n')
            {
                count++;
            }
        }

        return count;
    }
}
