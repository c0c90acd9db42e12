/*
 * Shows the first count sprites with a sound on each, so sprites needs at least count entries.
 */
using System.Collections;
using UnityEngine;

public class SpikeLittle : SpikeAbstract
{
    public override IEnumerator Show()
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < count; i++)
        {
            if (GameData.save.soundOn)
            {
                audioSource.Play();
            }
            spriteRenderer.sprite = sprites[i];
            yield return new WaitForSeconds(speed);
        }
    }
}
