/*
 * Draws a row of heart icons. The first UpdateHearts call builds the hearts and fixes their
 * number. Later calls show how many remain by greying those past the given count.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGameHeart : MonoBehaviour
{
    public Image heartPrefab;
   
    private Image[] hearts;

    /// <summary>
    /// Only the first call's count sets how many hearts exist; later counts can only grey hearts
    /// out, not add or remove them.
    /// </summary>
    public void UpdateHearts(int heartCount)
    {
        if (hearts == null)
        {
            hearts = new Image[heartCount];
            for (int i = 0; i < hearts.Length; i++)
            {
                hearts[i] = Instantiate(heartPrefab);
                hearts[i].rectTransform.SetParent(transform);
                // Hearts sit 70 units apart from x = 70. Three hearts land at 70, 140 and 210, and
                // the final width set below is 280.
                hearts[i].rectTransform.localPosition = new Vector3(70 + i * 70, 10);
                hearts[i].rectTransform.localScale = Vector3.one;
                ((RectTransform)transform).sizeDelta = new Vector2(140 + i * 70, ((RectTransform)transform).sizeDelta.y);
            }
        }
        else
        {
            // For a count of 1 with 3 hearts, hearts 2 and 3 are tinted grey and heart 1 is white.
            for (int i = 0; i < hearts.Length; i++)
            {
                if (i + 1 > heartCount)
                {
                    hearts[i].color = new Color(0.3f, 0.3f, 0.3f);
                }
                else
                {
                    hearts[i].color = new Color(1, 1, 1);
                }
            }
        }
    }
}
