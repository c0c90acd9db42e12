using UnityEngine;
using UnityEngine.UI;

public class ButtonBonus : MonoBehaviour//кнопка бонуса: ферзь, маг или бутылка
{
    public ItemType type;//какой бонус
    public Image imageButton;//картинка кнопки
    public Text textValue;//сколько бонусов в слоте
    public Game game;//ссылка на game
    public bool isBlinking;//кнопка пульсирует, привлекая внимание

    private float speed = 1.5f;

    public void UpdateValue()//показываем количество бонуса в слоте
    {
        textValue.text = GameData.Slot.items[type].ToString();
    }

    public void Update()//пульсируем, пока сообщение "ходов нет" предлагает бонусы, а бонус есть
    {
        if (!isBlinking && game.panelMessage.gameObject.activeSelf && GameData.Slot.items[type] > 0)
            isBlinking = true;
        else if (isBlinking && !game.panelMessage.gameObject.activeSelf)
            StopBlinking();

        if (isBlinking)
        {
            imageButton.color = new Color(1, 1, 1, imageButton.color.a - speed * Time.deltaTime);
            if ((imageButton.color.a < 0.3f && speed > 0) || (imageButton.color.a > 0.95f && speed < 0))
                speed = -speed;
        }
    }

    public void StopBlinking()//конец пульсации, картинка как была
    {
        isBlinking = false;
        imageButton.color = new Color(1, 1, 1, 1);
    }

    public void Click()//при клике
    {
        game.isButtonPressed = true;
        if (game.isClickAllowed && (GameData.Slot.items[type] > 0 || IsTutorial()))//если бонус есть или это его обучение
        {
            game.level.HidePosibleMove();
            Knight knight = game.level.knight;
            switch (type)
            {
                case ItemType.queen://ферзь и маг включаются, повторный клик - обратно в normal
                    knight.State = knight.State == KnightState.queen ? KnightState.normal : KnightState.queen;
                    break;
                case ItemType.wizard:
                    knight.State = knight.State == KnightState.wizard ? KnightState.normal : KnightState.wizard;
                    break;
                case ItemType.bottle://бутылка лечит
                    knight.Healing();
                    break;
            }
        }
    }

    private bool IsTutorial()//уровни обучения бонусу, где бонус дается даром
    {
        string name = GameData.Level.name;
        switch (type)
        {
            case ItemType.queen:
                return name == "nTutorialBonus" || name == "nTutorial5Q";
            case ItemType.wizard:
                return name == "nTutorialBonus" || name == "nTutorial5W";
            case ItemType.bottle:
                return name == "nTutorialBonus" || name == "nTutorial5B";
        }
        return false;
    }
}
