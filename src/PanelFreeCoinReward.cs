/*
 * Plays a reward popup that rises from its starting spot to a center marker while growing, then
 * hides after 1.5 s. Awake records the starting position and hides the panel. ShowReward resets
 * position, scale and colour, and picks the sprite for the item type before each run.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PanelFreeCoinReward : MonoBehaviour {

    public GameObject panelCenter;
    public RectTransform panel;
    public Text text;
    public Image image;
    public Sprite spriteCoin, spriteQueen, spriteWizard, spriteBottle;

    private Vector3 position;
    private float speed = 2;


    public void Awake()
    {
        // Saved before hiding, so every ShowReward restarts from the same place.
        position = panel.transform.position;
        gameObject.SetActive(false);
    }

    public void ShowReward(int count, ItemType type)
    { 
        panel.localScale = new Vector3(0.3f, 0.3f);
        panel.transform.position = position;
        image.color = new Color(1, 1, 1, 1);
        text.text = "+" + count.ToString();

        // Any other item type keeps the previous sprite.
        switch (type)
        {
            case ItemType.coin:
                image.sprite = spriteCoin;
                break;
            case ItemType.queen:
                image.sprite = spriteQueen;
                break;
            case ItemType.wizard:
                image.sprite = spriteWizard;
                break;
            case ItemType.bottle:
                image.sprite = spriteBottle;
                break;
        }

        gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(Show());
    }

    private IEnumerator Show()
    {
        MenuSound.Instance.PlaySound(MenuSound.Instance.audioAchivmentUnlock);
        // Moves up at 150 × speed = 300 units per second until the center's height is reached,
        // then snaps there.
        while (panel.transform.position.y < panelCenter.transform.position.y)
        {
            // Both axes grow from x, so the scale stays uniform.
            panel.localScale = new Vector3(panel.localScale.x + speed * Time.deltaTime, panel.localScale.x + speed * Time.deltaTime);
            panel.transform.Translate(new Vector3(0,1) * 150 * speed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        panel.transform.position = panelCenter.transform.position;
        yield return new WaitForSeconds(1.5f);
        gameObject.SetActive(false);
    }
}
