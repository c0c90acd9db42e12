/*
 * Plays a short popup when an achievement unlocks. Init hides the panel and sets its captions.
 * Show dims the menu, sets the achievement's sprite and runs a coroutine that grows the panel,
 * holds it, then shrinks it. At the end the coroutine hides both the panel and the dark overlay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PanelAchivmentUnlocked : MonoBehaviour
{
    public RectTransform panelAchivment;
    public Image imageAchivment;
    public Text textAchivment,
                textUnlocked;
    public MenuLevel menuLevel;
    public AchivmentSprites achivmentSprites;
    /// <summary>
    /// Scale change per second while growing; shrinking uses twice this rate.
    /// </summary>
    public float speed = 2.0f;

    public void Init()
    {
        gameObject.SetActive(false);
        textAchivment.text = Localisation.GetText("Achivment");
        textUnlocked.text = Localisation.GetText("Unlocked");
    }

    public void Show(string achivmentName)
    {
        menuLevel.darkPanel.SetActive(true);
        imageAchivment.sprite = achivmentSprites.GetSprite(achivmentName);
        gameObject.SetActive(true);
        // Calls the private parameterless Show overload, which is the coroutine, not this method
        // recursively.
        StartCoroutine(Show());
    }

    private IEnumerator Show()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioAchivmentUnlock);
        panelAchivment.localScale = new Vector3(0.1f, 0.1f, 1);
        // At speed 2 the scale climbs from 0.1 to 1 in about 0.45 s. It usually overshoots
        // slightly, hence the snap to 1 afterwards.
        while (panelAchivment.localScale.y < 1)
        {
            panelAchivment.localScale = new Vector3(panelAchivment.localScale.x + speed * Time.deltaTime, panelAchivment.localScale.y + speed * Time.deltaTime, 1);
            yield return new WaitForEndOfFrame();
        }
        panelAchivment.localScale = new Vector3(1, 1, 1);
        yield return new WaitForSeconds(1.5f);

        // Shrinking at 4 units per second takes about 0.225 s. There is no snap here, so the final
        // scale may land just under 0.1.
        while (panelAchivment.localScale.y > 0.1f)
        {
            panelAchivment.localScale = new Vector3(panelAchivment.localScale.x - 2 * speed * Time.deltaTime, panelAchivment.localScale.y - 2 * speed * Time.deltaTime, 1);
            yield return new WaitForEndOfFrame();
        }

        gameObject.SetActive(false);
        menuLevel.darkPanel.SetActive(false);
    }
}
