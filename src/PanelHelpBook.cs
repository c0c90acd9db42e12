/*
 * Paged tutorial viewer that slides up over a dark backdrop and shows one localised message and
 * sprite per page from the assigned Tutorial. Pages count from 1: Show resets the page to 0 and
 * immediately steps forward, so the viewer opens on page 1 with the arrows already set. Every page
 * change goes through ChangeTutorialPage, which keeps the page in range, toggles the arrows and
 * refreshes the content.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelHelpBook : PanelMoveable
{
    public Tutorial tutorial;
    public RectTransform rectTransformImage;
    public Text textTutorial;
    public Text textMessage;
    public Image image;
    public Button buttonNext;
    public Text textNext;
    public Button buttonPrevious;
    public Text textPrevious;
    public MenuSound sound;
    public GameObject darkPanel;

    private int pageCount;
    /// <summary>
    /// While the viewer is shown this is 1-based; it is 0 only briefly inside Show.
    /// </summary>
    private int currentPage;

    public void Show()
    {
        textNext.text = Localisation.GetText("Next");
        textPrevious.text = Localisation.GetText("Previous");
        pageCount = tutorial.messages.Length;
        currentPage = 0;
        ChangeTutorialPage(true);

        darkPanel.SetActive(true);
        gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(MoveUp());
    }

    public void ChangeTutorialContent()
    {
        textTutorial.text = Localisation.GetText("Tutorial") + " " +
            currentPage.ToString() + "/" + pageCount.ToString();
        // Messages and sprites are indexed with currentPage - 1, so page 1 uses element 0.
        textMessage.text = Localisation.GetText(tutorial.messages[currentPage - 1]);
        image.sprite = tutorial.sprites[currentPage - 1];
        // The image is resized to the sprite's texture rectangle, so each page shows its picture
        // at native pixel size.
        rectTransformImage.sizeDelta = new Vector2(tutorial.sprites[currentPage - 1].textureRect.width,
            tutorial.sprites[currentPage - 1].textureRect.height);
    }

    public void ButtonNext_Click()
    {
        sound.PlaySound(sound.audioClick);
        ChangeTutorialPage(true);
    }

    public void ButtonPrevious_Click()
    {
        sound.PlaySound(sound.audioClick);
        ChangeTutorialPage(false);
    }

    public void ChangeTutorialPage(bool isNext)
    {
        // Example with 3 pages: a Next click on page 3 leaves it at 3 and hides Next, and a
        // Previous click on page 1 leaves it at 1 and hides Previous.
        if (isNext && currentPage < pageCount)
        {
            currentPage++;
        }
        if (!isNext && currentPage > 1)
        {
            currentPage--;
        }

        buttonPrevious.gameObject.SetActive(currentPage > 1);
        buttonNext.gameObject.SetActive(currentPage < pageCount);
        ChangeTutorialContent();
    }

    public void ButtonClose_Click()
    {
        sound.PlaySound(sound.audioClick);
        StopAllCoroutines();
        StartCoroutine(MoveDown());
    }

    public override void EndMoveDown()
    {
        base.EndMoveDown();
        // The backdrop is hidden only after the slide-down ends, so it stays visible during the
        // animation.
        darkPanel.SetActive(false);
    }
}
