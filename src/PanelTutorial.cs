using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Tutorial
{
	// game level 
	public string levelName;
	
	// text message
	public string[] messages;
	
	// tutorial images
	public Sprite[] sprites;
}

public class PanelTutorial : PanelMoveable 
{
	
	// tutorials for the game levels
	public Tutorial[] tutorial;
	
	// size of image tutorial
	public RectTransform rectTransformImage;
	
	// text "tutorial"
	public Text textTutorial;
	
	// text message
	public Text textMessage;
	
	// sprite tutorial 
	public Image image;
	
	// button "next"
	public Button buttonNext;
	
	// text "next"
	public Text textNext;
	
	// button "previous"
	public Button buttonPrevious;
	
	// text "previous"
	public Text textPrevious;
	
	// button "skip"
	public Button buttonSkip;
	
	// text "skip"
	public Text textSkip;
	
	public GameSound gameSound;
	public Game game;
	
	// tutorial for the current level
	private Tutorial currentTutorial;
	
	// count pages tutorial
	private int pageCount;
	
	// current page tutoriala
	private int currentPage;

	// show tutorial
	public void Show(string levelName)
	{
		this.textNext.text = Localisation.GetText("Next");
		this.textPrevious.text = Localisation.GetText("Previous");
		this.textSkip.text = Localisation.GetText("Skip");
		
		this.currentTutorial = this.GetTutorial(levelName);
		
		// Skip for one item tutorial
		if (this.currentTutorial.messages.Length == 1)
		{
			this.buttonSkip.gameObject.SetActive(false);
		}
		
		this.pageCount = this.currentTutorial.messages.Length;
		this.currentPage = 0;
		this.ChangeTutorialPage(true);
		
		this.gameObject.SetActive(true);
		base.StopAllCoroutines();
		base.StartCoroutine(MoveUp());
	}

	// when the contents of the display panel tutorial
	public void ChangeTutorialContent()
	{
		string pageNumber = this.currentTutorial.messages.Length > 1 ? 
							" " + this.currentPage.ToString() + "/" + this.pageCount.ToString() : 
							string.Empty;
		this.textTutorial.text = Localisation.GetText("Tutorial") + pageNumber;
		this.textMessage.text = Localisation.GetText(this.currentTutorial.messages[this.currentPage - 1]);
		this.image.sprite = this.currentTutorial.sprites[this.currentPage - 1];
		this.rectTransformImage.sizeDelta = new Vector2(this.currentTutorial.sprites[this.currentPage - 1].textureRect.width, 
		                                                this.currentTutorial.sprites[this.currentPage - 1].textureRect.height);
		
		// change next button text
		if (this.currentPage == this.pageCount)
		{
			this.textNext.text = Localisation.GetText("Go");
		}
		else 
		{
			this.textNext.text = Localisation.GetText("Next");
		}
	}

	// button "next" click
	public void ButtonNext_Click()
	{
		this.gameSound.PlaySound(this.gameSound.audioClick);
		if (this.currentPage == this.pageCount)
		{
			this.ButtonSkip_Click();
		}
		else 
		{
			this.ChangeTutorialPage(true);
		}
	}

	// button "previous" click
	public void ButtonPrevious_Click()
	{
		this.gameSound.PlaySound(this.gameSound.audioClick);	
		this.ChangeTutorialPage(false);
	}

	// change page tutorial
	public void ChangeTutorialPage(bool isNext)
	{
		// change current page index
		if (isNext && this.currentPage < this.pageCount)
		{
			this.currentPage++;
		}
		if (isNext == false && this.currentPage > 1)
		{
			this.currentPage--;
		}
		
		// hide and show "previous"
		this.buttonPrevious.gameObject.SetActive(this.currentPage > 1);
		
		// change tutorial content
		this.ChangeTutorialContent();
	}

	// "skip" button click
	public void ButtonSkip_Click()
	{
		this.gameSound.PlaySound(this.gameSound.audioClick);
		base.StopAllCoroutines();
		base.StartCoroutine(MoveDown());
		this.game.isClickAllowed = true;
	}

	// get tutorial for the selected game level
	public Tutorial GetTutorial(string levelName)
	{	
		Tutorial currentTutorial = null;
		for (int i = 0; i < this.tutorial.Length; i++)
		{
			if (this.tutorial[i].levelName == levelName)
			{
				currentTutorial = this.tutorial[i];
				break;
			}
		}
		return currentTutorial;
	}
}
