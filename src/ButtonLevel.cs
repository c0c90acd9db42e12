/*
 * Configures one level-select button from the current save slot. ShowButton decides whether the
 * level can be played, SetButton picks the sprite, the star or horseshoe marks and the label from
 * that decision, and Click stores the level index in GameData and loads the Game scene. A level
 * counts as locked when its name is absent from the slot's openLevelState or, outside bonus mode,
 * when a star threshold in GameData.levelLimit has not been met. An index past the end of
 * GameData.Levels hides the button instead.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ButtonLevel : MonoBehaviour
{
    public Sprite spriteGreenButton;
    public Sprite spriteYellowButton;
    public Sprite spriteOrangeButton;
    public Sprite spriteGreyButton;
    public Text text;
    public Image imageButton;
    public Image imageStar1;
    public Image imageStar2;
    public Image imageStar3;
    public Image imageHorseShoe;
    public Image imageLock;
    public Image imageStar;
    public Text textStar;
    public Button button;
    /// <summary>
    /// Index into GameData.Levels. It stays -1 until ShowButton receives an index in range, and
    /// Click passes it on as the selected level.
    /// </summary>
    private int levelNum = -1;

    public void ShowButton(int levelNum)
    {
        if (levelNum < GameData.Levels.Length)
        {
            this.levelNum = levelNum;

            // The star-requirement badge is hidden by default and is turned back on below only for
            // the level that carries an unmet threshold.
            imageStar.gameObject.SetActive(false);
            textStar.gameObject.SetActive(false);

            bool isLocked = !GameData.Slot.openLevelState.ContainsKey(GameData.Levels[levelNum].name);

            if (!GameData.IsBonusLevel)
            {
                // Each pair maps a level index to the total stars needed to play it. Example: with
                // a pair 10 → 30 and 25 stars in the slot, level 10 shows the badge "30" and
                // locks, level 12 locks without a badge, and level 8 is untouched. A met threshold
                // changes nothing.
                foreach (KeyValuePair<int, int> pair in GameData.levelLimit)
                {
                    if (pair.Value > GameData.Slot.StarsCount)
                    {
                        if (levelNum == pair.Key)
                        {
                            imageStar.gameObject.SetActive(true);
                            textStar.gameObject.SetActive(true);

                            textStar.text = pair.Value.ToString();
                            isLocked = true;
                        }
                        else if (levelNum > pair.Key)
                        {
                            isLocked = true;
                        }                        
                    }
                }
            }

            SetButton(isLocked);
        }
        else
        {
            gameObject.SetActive(false);           
        }
    }

    private void SetButton(bool isLocked)
    {
        gameObject.SetActive(true);

        imageStar1.gameObject.SetActive(!isLocked);
        imageStar2.gameObject.SetActive(!isLocked);
        imageStar3.gameObject.SetActive(!isLocked);
        imageHorseShoe.gameObject.SetActive(!isLocked);
        text.gameObject.SetActive(!isLocked);
        button.interactable = !isLocked;
        imageLock.gameObject.SetActive(isLocked);

        // Reaching here means the level's name was found in openLevelState, because isLocked
        // starts as its absence and is only ever set to true afterwards, so the dictionary lookups
        // below cannot miss.
        if (!isLocked)
        {
            // A level not yet passed is green; a passed one gets yellow in bonus mode or orange
            // otherwise, so an unlocked button always receives one of these sprites.
            if (!GameData.Slot.openLevelState[GameData.Levels[levelNum].name].isPassed)
            {
                imageButton.sprite = spriteGreenButton;
                text.color = new Color(0.96f, 0.96f, 0.62f);
            }

            imageStar1.gameObject.SetActive(!GameData.IsBonusLevel);
            imageStar2.gameObject.SetActive(!GameData.IsBonusLevel);
            imageStar3.gameObject.SetActive(!GameData.IsBonusLevel);
            imageHorseShoe.gameObject.SetActive(GameData.IsBonusLevel);

            if (GameData.IsBonusLevel)
            {
                imageHorseShoe.color = GameData.Slot.openLevelState[GameData.Levels[levelNum].name].horseShoeCount > 0 ? new Color(1, 1, 1, 1) : new Color(0.1f, 0.1f, 0.1f, 0.85f);

                if (GameData.Slot.openLevelState[GameData.Levels[levelNum].name].isPassed)
                {
                    imageButton.sprite = spriteYellowButton;
                    text.color = new Color(1f, 0.95f, 0.72f);
                }                
            }
            else
            {
                // Stars fill left to right: with starsCount 2, stars one and two are white and
                // star three stays dark and translucent.
                imageStar1.color = GameData.Slot.openLevelState[GameData.Levels[levelNum].name].starsCount > 0 ? new Color(1, 1, 1, 1) : new Color(0.1f, 0.1f, 0.1f, 0.85f);
                imageStar2.color = GameData.Slot.openLevelState[GameData.Levels[levelNum].name].starsCount > 1 ? new Color(1, 1, 1, 1) : new Color(0.1f, 0.1f, 0.1f, 0.85f);
                imageStar3.color = GameData.Slot.openLevelState[GameData.Levels[levelNum].name].starsCount > 2 ? new Color(1, 1, 1, 1) : new Color(0.1f, 0.1f, 0.1f, 0.85f);

                if (GameData.Slot.openLevelState[GameData.Levels[levelNum].name].isPassed)
                {
                    imageButton.sprite = spriteOrangeButton;
                    text.color = new Color(1f, 0.9f, 0.75f);
                }               
            }

            // Level indices are zero-based, so index 0 is labelled 1.
            text.text = (levelNum+1).ToString();
        }
        else
        {
            imageButton.sprite = spriteGreyButton;
        }
    }


    public void Click()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);

        GameData.levelSelected = levelNum;
        PanelLoading.Instance.gameObject.SetActive(true);
        SceneManager.LoadScene("Game");
    }
}
