using UnityEngine;
using UnityEngine.UI;

public class ButtonFireEyes : MonoBehaviour
{
    public Image imageButton;//картинка кнопки
    public Button button;//компонент управления кликом
    public Sprite sprite_orange;//спрайты для обозначения состояний кнопки
    public Sprite sprite_grey;
    public Game game;//ссылка на gem

    private bool isActive;//активна
    public bool IsActive//проперти активности, при установке меняем состояние кнопки в соответствии с состоянием
    {
        set
        {
            isActive = value;
            button.interactable = isActive;
            imageButton.sprite = isActive ? sprite_orange : sprite_grey;
            if (!isActive)//если кнопка не активна то "использован"
            {
                game.isBonusUse = true;
                game.bonusUseCount++;
            }

        }
        get { return isActive; }
    }

    public void Strat()//при рестарте страта
    {
        IsActive = true;
    }

    public void Click()//при клике
    {
        game.isButtonPressed = true;
        if (game.isClickAllowed)//если все ок
        {
            game.level.HidePosibleMove();
            game.level.knight.State = game.level.knight.State == KnightState.fireeyes ? //меняем состояние на противоположное
                KnightState.normal : KnightState.fireeyes;//если уже fireEyes - то на normal иначе сам ставим fireEyes
        }
    }
}
