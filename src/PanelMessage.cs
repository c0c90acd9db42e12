/*
 * Blinking no-moves message: Update lowers the text alpha by speed per second and reverses
 * direction below 0.2 or above 0.9, so the text pulses between those levels. Show resets the alpha
 * to full and plays a click.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelMessage : MonoBehaviour
{
    public Text text;
    public GameSound gameSound;
    public float speed = 1f;

    public void Init()
    {
        text.text = Localisation.GetText("NoMovesBut");
        gameObject.SetActive(false);
    }

    public void Show(bool isShow)
    {
        gameObject.SetActive(isShow);

        if (isShow)
        {
            text.color = new Color(text.color.r, text.color.g, text.color.b, 1f);
            gameSound.PlaySound(gameSound.audioClick);
        }
    }

    public void Update()
    {
        text.color = new Color(text.color.r, text.color.g, text.color.b,
            text.color.a - speed * Time.deltaTime);

        // The direction flips only while moving toward the exceeded bound, so one overshoot cannot
        // flip it back on the next frame.
        if ((text.color.a < 0.2f && speed > 0) || (text.color.a > 0.9f && speed < 0))
        {
            speed = -speed;
        }
    }
}
