/*
 * Toggles a glasses view of the board. While it is on, figures and coins on every ground cell are
 * hidden, and spikes that are not active are revealed half-transparent. Clicks on the board are
 * also blocked through game.isClickAllowed. Click flips the state and sprite, then ShowGlasses
 * applies it to the field.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonGlasses : MonoBehaviour//кнопка очков
{
    public Image imageButton;//картинка кнопки
    public Sprite spriteOff;//спрайты выключенных очков
    public Sprite spriteOn;//и включенных
    public Game game;//ссылка на game

    private bool isGlassesOn;//очки включены

    public void Start()//при старте
    {
        imageButton.sprite = spriteOff;//очки выключены
        isGlassesOn = false;
    }

    public void Click()//при клике
    {
        // && binds tighter than ||, so the toggle runs either when glasses are off and clicks are
        // allowed, or when glasses are on and the settings panel is not active in the hierarchy.
        if (game.isClickAllowed && !isGlassesOn || isGlassesOn && !game.panelSettings.gameObject.activeInHierarchy)//если все позволенно
        {//очки выключены, или настройки уже не включены
            game.gameSound.PlaySound(game.gameSound.audioClick);
            game.level.HidePosibleMove();
            isGlassesOn = !isGlassesOn;//меняем  состояние
            imageButton.sprite = isGlassesOn ? spriteOn : spriteOff;//меняем спрайт
            ShowGlasses();//показываем очки
            // Set last, so clicks stay blocked exactly while glasses are on.
            game.isClickAllowed = !isGlassesOn;//если очки вклюены, то клик запрещен
        }


    }

    public void ShowGlasses()//меняем компоненты(ренердер, прозрачность) на игровом поле
    {
        for (int i = 0; i < game.level.field.GetLength(0); i++)
        {
            for (int ii = 0; ii < game.level.field.GetLength(1); ii++)
            {
                // Null cells are skipped.
                if (game.level.field[i, ii] != null)
                {
                    if (game.level.field[i, ii].figure != null)
                        game.level.field[i, ii].figure.gameObject.SetActive(!isGlassesOn);
                    if (game.level.field[i, ii].coin != null)
                        game.level.field[i, ii].coin.gameObject.SetActive(!isGlassesOn);
                    // Only inactive spikes are touched; turning glasses off deactivates them
                    // again, clears the sprite and restores full opacity.
                    if (game.level.field[i, ii].spike != null)
                        if (!game.level.field[i, ii].spike.IsActive)
                        {
                            game.level.field[i, ii].spike.gameObject.SetActive(isGlassesOn);
                            game.level.field[i, ii].spike.spriteRenderer.sprite =
                                isGlassesOn ? game.level.field[i, ii].spike.sprites[game.level.field[i, ii].spike.sprites.Length - 1] : null;
                            game.level.field[i, ii].spike.spriteRenderer.color =
                                isGlassesOn ? new Color(1,1,1,0.5f) : new Color(1, 1, 1, 1);
                        }
                    if (game.level.field[i, ii].spikeLittle != null)
                        if (!game.level.field[i, ii].spikeLittle.IsActive)
                        {
                            game.level.field[i, ii].spikeLittle.gameObject.SetActive(isGlassesOn);
                            game.level.field[i, ii].spikeLittle.spriteRenderer.sprite =
                                isGlassesOn ? game.level.field[i, ii].spikeLittle.sprites[game.level.field[i, ii].spikeLittle.count- 1] : null;
                            game.level.field[i, ii].spikeLittle.spriteRenderer.color =
                               isGlassesOn ? new Color(1, 1, 1, 0.5f) : new Color(1, 1, 1, 1); 
                        }
                }
            }
        }
    }
}
