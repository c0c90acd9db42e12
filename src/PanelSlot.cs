/*
 * Slide-up panel holding the slot buttons; Init localises the close label and sets the slide
 * target 130 units below the main panel's current y.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelSlot : PanelMoveable
{
	public RectTransform panelMain;
	public Text textClose;
	public AudioSource audioSource;
	public ButtonSlot[] slots;
	
	public override void Init()
	{
		base.Init();
		
		// localisation
		this.textClose.text = Localisation.GetText("Close");
		
		// get panel default position
		this.SetDestinationY(this.panelMain.position.y - 130f);
	}

	public void Show()
	{
		this.gameObject.SetActive(true);
		base.StopAllCoroutines();
		base.StartCoroutine(MoveUp());
	}
	
	public void ButtonClose_Click()
	{
		// The close click uses this panel's own AudioSource, so the saved sound setting is checked
		// here.
		if (GameData.save.soundOn == true) 
		{
			this.audioSource.Play();
		}
		base.StopAllCoroutines();
		base.StartCoroutine(MoveDown());
	}
}
