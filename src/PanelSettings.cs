using UnityEngine;
using UnityEngine.UI;

public abstract class PanelSettings : PanelMoveable 
{

	// Ui Element Music button
	public Button buttonMusic;
	
	// Music on/ off image
	public Image imageMusicOn;
	public Image imageMusicOff;

	// Ui Element effect button
	public Button buttonSound;
	
	// Sound on/ off image
	public Image imageSoundOn;
	public Image imageSoundOff;

	// Settings text
	public Text textSettings;
	// Music and sound text
	public Text textMusic;
	public Text textSound;

	// Display the saved music and effect mode
	public override void Init()
	{
		base.Init();
		textSettings.text = Localisation.GetText("Settings");
		textMusic.text = Localisation.GetText("Music");
		textSound.text = Localisation.GetText("Sound");
		this.ShowButtons();
	}

	public void ShowButtons()
	{
		// music
		imageMusicOn.gameObject.SetActive(GameData.save.musicOn);
		imageMusicOff.gameObject.SetActive(!GameData.save.musicOn);
		
		// sound
		imageSoundOn.gameObject.SetActive(GameData.save.soundOn);
		imageSoundOff.gameObject.SetActive(!GameData.save.soundOn);
	}
	
	// music button
	public virtual void ButtonMusic_Click()
	{
		GameData.save.musicOn = !GameData.save.musicOn;
		GameData.SaveGame();
		this.ShowButtons();
	}
	
	// sounds button
	public virtual void ButtonSound_Click()
	{
		GameData.save.soundOn = !GameData.save.soundOn;
		GameData.SaveGame();
		this.ShowButtons();
	}

	public virtual void Show()
	{
		this.gameObject.SetActive(true);
		base.StopAllCoroutines();
		base.StartCoroutine(MoveUp());
	}

	public virtual void ButtonClose_Click()
	{
		base.StopAllCoroutines();
		base.StartCoroutine(MoveDown());
	}
	
}
