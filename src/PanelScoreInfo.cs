/*
 * Displays a localised score explanation over a dark backdrop: Show enables both and slides the
 * panel up, the confirm button plays a click and slides it down, and EndMoveDown hides the
 * backdrop once that slide ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelScoreInfo : PanelMoveable 
{
	// Game Name
	public Text textHeader;
	
	// Info
	public Text textInfo;

	// Got it
	public Text textButton;

	// Dark panel
	public GameObject panelDark;

	// Init buttons
	public override void Init()
	{
		base.Init();

		// localisation
		this.textHeader.text = Localisation.GetText("Score2");
		this.textInfo.text = Localisation.GetText("ScoreInfo");
		this.textButton.text = Localisation.GetText("GotIt");
	}

	public void Show()
	{
		// Show panel
		this.panelDark.SetActive(true);
		this.gameObject.SetActive(true);
		base.StopAllCoroutines();
		base.StartCoroutine(this.MoveUp());		
	}

	public void ButtonGotIt_Click()
	{
		SoundBehaviour sound = MenuSound.Instance;
		sound.PlaySound(sound.audioClick);
		// Cancels any unfinished slide-up so the two movements do not overlap.
		base.StopAllCoroutines();
		base.StartCoroutine(MoveDown());		
	}

	// End animation hide panel prefab
	public override void EndMoveDown()
	{
		base.EndMoveDown();
		panelDark.SetActive(false);

	}
}
