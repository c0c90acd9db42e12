/*
 * A coin pile on a tile that shows one of three sprites by its count and, when taken, plays a
 * sound and floats upward while fading before disabling itself.
 */
using System.Collections;
using UnityEngine;

public class Coin : GroundObject
{
    private int count;

    public Sprite oneCoinSprite;
    public Sprite twoCoinSprite;
    public Sprite threeCoinSprite;

    public AudioSource audioSource;

    public int Count
    {
        get
        {
            return count;
        }
        set
        {
            // Only 1 to 3 pick a sprite; any other value is stored but leaves the previous sprite
            // in place.
            switch (value)
            {
                case 1:
                    spriteRenderer.sprite = oneCoinSprite;
                    break;
                case 2:
                    spriteRenderer.sprite = twoCoinSprite;
                    break;
                case 3:
                    spriteRenderer.sprite = threeCoinSprite;
                    break;
            }
            count = value;
        }
    }

    public void Take()
    {
        if (GameData.save.soundOn)
        {
            audioSource.Play();
        }
        StartCoroutine(Move());
    }

    private IEnumerator Move()
    {
        // Jumps 2 units up at once, then drifts 1.5 more; moving by move * deltaTime covers that
        // stretch in about one second at any frame rate, while alpha drops a fixed 0.007 per
        // frame.
        transform.Translate(new Vector3(0, 2));
        
        float heigh = 1.5f;

        Vector3 destination = new Vector3(transform.position.x, transform.position.y + heigh);

        float distance = Vector3.Distance(destination, transform.position);
        Vector3 move = destination - transform.position;

        while (distance > 0.00001f)
        {
            spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, spriteRenderer.color.a - 0.007f);
            if (distance > move.magnitude * Time.deltaTime)
            {
                transform.Translate(move * Time.deltaTime);
            }
            else
            {
                // The last step lands exactly on the destination so the loop can end.
                transform.Translate(move.normalized * distance);
            }
            distance = Vector3.Distance(destination, transform.position);
            yield return new WaitForEndOfFrame();
        }
        gameObject.SetActive(false);
    }
}
