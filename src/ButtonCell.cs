using UnityEngine;
using UnityEngine.UI;

public class ButtonCell : MonoBehaviour
{
    public Sprite spriteGrey;//спрайты состояний клетки
    public Sprite spriteOrange;
    public Sprite spriteYellow;
    public Sprite spriteGreen;
    public Sprite spriteCross;
    public Sprite spriteZero;
    public Button button;//ссылка на кнопку
    public Image imageButon;//ссылка на фоновую картиньку
    public Image imageMove;//ссылка на хода-иконку, копирует вперед на фоне кнопки
    public PanelTicTacToe panelTicTacToe;//ссылка на панель2х-игроков

    private int state;//состояние кнопки

    public int State//при установке состояния, задаем остальные компоненты в соответствии со значением
    {
        set
        {
            switch (value)
            {
                case -2:
                    imageButon.sprite = spriteGrey;
                    button.interactable = false;
                    imageMove.gameObject.SetActive(false);
                    break;
                case 0:
                    imageButon.sprite = spriteYellow;
                    button.interactable = true;
                    imageMove.gameObject.SetActive(false);
                    break;
                case -1:
                    imageButon.sprite = spriteOrange;
                    button.interactable = true;
                    imageMove.gameObject.SetActive(true);
                    imageMove.sprite = spriteCross;
                    break;
                case 1:
                    imageButon.sprite = spriteGreen;
                    button.interactable = true;
                    imageMove.gameObject.SetActive(true);
                    imageMove.sprite = spriteZero;
                    break;
            }
            state = value;
        }
        get { return state; }
    }

    public void Click()//при клике
    {
        if (state == 0 && panelTicTacToe.IsKnightTurn)//если все ок
        {
            panelTicTacToe.sound.PlaySound(panelTicTacToe.sound.audioClick);
            State = 1;
            panelTicTacToe.IsKnightTurn = false;
        }
    }
}
