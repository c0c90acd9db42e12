/*
 * Drives one achievement button in the achievements panel. ShowButton binds it to an entry of
 * GameData.avialableAchivments, reads the saved state from the slot's unlockedAchivments
 * dictionary and picks the button sprite. Select then fills the shared panel's texts and reward
 * widgets for that entry. The panel's buttonAchivmentCurrent field holds the shared selection, so
 * only one button stays highlighted.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonAchivment : MonoBehaviour
{
    public Image imageButton;//картинка кнопки
    public Image imageAchivment;//картинка ачивки, представление
    public Sprite spriteOpen;//спрайты состояний кнопки
    public Sprite spriteClose;
    public Sprite spriteTaken;
    public PanelAchivments panelAchivments;//ссылка на панель с ачивками
    public AchivmentSprites achivmentSprites;//ссылка на спрайты всех ачивок
    public Achivment achivment;//ссылка на текущую ачивку, кнопки

    private int num;//номер ачивки
    private bool isOpenAchivment;//открыта ли ачивка
    /// <summary>
    /// Holds -1 when the name is absent from unlockedAchivments, otherwise the stored value; in
    /// Select, 1 shows the reward button and 2 shows the reward panel.
    /// </summary>
    private int achivmentState;//состояние ачивки

    public void ShowButton(int achivmentNum)//визуализируем кнопку
    {
        // An index past the end of the list hides the button, so a fixed pool of buttons can cover
        // any shorter list.
        if (achivmentNum < GameData.avialableAchivments.Length)
        {
            num = achivmentNum;
            SetButton();
        }
        else gameObject.SetActive(false);
    }

    private void SetButton()//установка кнопки
    {
        gameObject.SetActive(true);
        achivment = GameData.avialableAchivments[num];
        imageAchivment.sprite = achivmentSprites.GetSprite(achivment.name);
        isOpenAchivment = GameData.Slot.unlockedAchivments.ContainsKey(achivment.name);
        ChangeAchivmentState();
        // Unselected buttons are tinted light grey; Select sets pure white on the chosen one.
        imageButton.color = new Color(0.8f, 0.8f, 0.8f);
    }

    public void ChangeAchivmentState()//смена состояния ачивки
    {
        if (isOpenAchivment)
            achivmentState = GameData.Slot.unlockedAchivments[achivment.name];
        else achivmentState = -1;
        // Values 0 and 1 show the open sprite, 2 shows the taken sprite, and -1 or any other value
        // shows the closed one.
        switch (achivmentState)
        {
            case 0:
            case 1:
                imageButton.sprite = spriteOpen;
                break;
            case 2:
                imageButton.sprite = spriteTaken;
                break;
            default:
                imageButton.sprite = spriteClose;
                break;
        }
    }

    public void Select()//метод выбора кнопки
    {
        // Dims the previously selected button before this one becomes current at the end of the
        // method; if that button is this one, the next line restores white.
        if (panelAchivments.buttonAchivmentCurrent != null)
            panelAchivments.buttonAchivmentCurrent.imageButton.color = new Color(0.8f, 0.8f, 0.8f);
        imageButton.color = new Color(1, 1, 1);
        panelAchivments.textName.text = Localisation.GetText(achivment.name);
        panelAchivments.textDescription.text = Localisation.GetText(achivment.name + "desc");
        panelAchivments.textName.gameObject.SetActive(!isOpenAchivment);
        panelAchivments.textDescription.gameObject.SetActive(isOpenAchivment);
        panelAchivments.textReward.gameObject.SetActive(isOpenAchivment);
        if (achivmentState==1)
        {
            panelAchivments.buttonGetReward.gameObject.SetActive(true);
            panelAchivments.panelAchivmentReward.gameObject.SetActive(false);
        }
        else if (achivmentState==2)
        {
            panelAchivments.panelAchivmentReward.Show(achivment.prize);
            panelAchivments.buttonGetReward.gameObject.SetActive(false);
        }
        else
        {
            panelAchivments.panelAchivmentReward.gameObject.SetActive(false);
            panelAchivments.buttonGetReward.gameObject.SetActive(false);
        }
        panelAchivments.buttonAchivmentCurrent = this;
    }

    public void Click()//сигнал от UI кнопки
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioClick);
        Select();
    }

}
