/*
 * Looks up an achievement's sprite by a linear search over the sprites array, comparing each
 * entry's name, and returns null when none matches.
 */
using UnityEngine;

public class AchivmentSprites : MonoBehaviour
{
    public Sprites[] sprites;//спрайты всех ачивок

    public Sprite GetSprite(string achivmentName)//рет.спрайт по имени ачивки
    {
        Sprite s = null;
        for (int i = 0; i < sprites.Length; i++)
        {
            if (sprites[i].name == achivmentName)
            { s = sprites[i].sprite; break; }
        }
        return s;
    }
}
