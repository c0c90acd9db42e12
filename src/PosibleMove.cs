/*
 * A move marker shown on a tile in a chosen colour; it starts hidden and, while shown, its alpha
 * pulses down and up at 1.5 per second between about 0.05 and 0.9.
 */
using UnityEngine;

public class PosibleMove : GroundObject
{
    private Color color;
    private float speed = 1.5f;

    public override void Awake()
    {
        base.Awake();
        gameObject.SetActive(false);
        color = new Color(0.5f, 1, 0, 1);
    }

    public void Show(Color color)
    {
        this.color = color;
        this.spriteRenderer.color = color;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Update()
    {
        spriteRenderer.color = new Color(color.r, color.g, color.b, spriteRenderer.color.a - speed * Time.deltaTime);
        if (((spriteRenderer.color.a < 0.05f) && (speed > 0)) || ((spriteRenderer.color.a > 0.9f) && (speed < 0)))
        {
            speed = -speed;
        }
    }
}
