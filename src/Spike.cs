/*
 * After half a second plays its sound once, then shows each sprite in turn, one every speed
 * seconds.
 */
using System.Collections;
using UnityEngine;

public class Spike : SpikeAbstract
{
    public override IEnumerator Show()
    {
        yield return new WaitForSeconds(0.5f);
        if (GameData.save.soundOn)
        {
            audioSource.Play();
        }
        for (int i = 0; i < sprites.Length; i++)
        {
            spriteRenderer.sprite = sprites[i];
            yield return new WaitForSeconds(speed);
        }
    }
}
