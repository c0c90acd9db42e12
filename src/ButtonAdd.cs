using UnityEngine;
using UnityEngine.UI;

public abstract class ButtonAdd : MonoBehaviour //абстрактная кнопка добавления, наследовать от нее звезды и бонусы
{
    public Sprite spriteGrey;//спрайты состояний, серая -недоступна, зеленая - доступна
    public Sprite spriteGreen;
    public Image imageButton;//компонент манипулирования спрайтами
    public Button button;//компонент управления кликом

    public abstract void Click();//обработка клика в потомках

    public void SetInteractable(bool isInterqactable)//установка состояния
    {
        if (isInterqactable)
        {
            imageButton.sprite = spriteGreen;
            button.interactable = true;
        }
        else
        {
            imageButton.sprite = spriteGrey;
            button.interactable = false;
        }
    }


}
