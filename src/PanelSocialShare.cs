using UnityEngine;
using UnityEngine.UI;

public class PanelSocialShare : MonoBehaviour {

	// type of social network
	public SocialType type;
	
	// panel with reward
	public PanelFreeCoins panelFreeCoin;
	
	// title of social network
	public Text textTitle;
	
	// description 
	public Text textDescription;
	
	// title reward button
	public Text textReward;
	
	// button to get a reward
	public Button buttonGet;
	
	// button image
	public Image imageButton;
	
	// sprite green
	public Sprite spriteGreen;
	
	// sprite grey
	public Sprite spriteGrey;
	
	// text on the button
	public Text textButton;
	
	// text thanks
	public Text textDone;
	
	// flag having been already on a social network
	private bool isShared;
	
	// is there a reward
	private bool isReward;
	
	// reference to social networking resource
	private string socialShare;

	public void Start()
	{
		switch (this.type) 
		{	
			case SocialType.facebook :
			this.textTitle.text = "Facebook";
			this.textDescription.text = Localisation.GetText("FacebookDesc");
			if (GameData.Slot.eventData.ContainsKey(GameEventType.facebookShare))
			{
				if (GameData.Slot.eventData[GameEventType.facebookShare] == 1)
				{
					this.isShared = true;	
				}
			}
			this.socialShare = "https://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=com.ralrara.knight";
			break;
			
			case SocialType.twitter :
			this.textTitle.text = "Twitter";
			this.textDescription.text = Localisation.GetText("TwitterDesc");
			if (GameData.Slot.eventData.ContainsKey(GameEventType.twitterShare))
			{
				if (GameData.Slot.eventData[GameEventType.twitterShare] == 1)
				{
					this.isShared = true;	
				}
			}
			this.socialShare = "https://twitter.com/intent/tweet?url=https%3A%2F%2Fplay.google.com%2Fstore%2Fapps%2Fdetails%3Fid%3Dcom.ralrara.knight&text=" + Localisation.GetText("Train");
			break;
		}	
		
		// loc text 
		this.textReward.text = Localisation.GetText("Reward") + ":";
		this.textDone.text = Localisation.GetText("Done");
		this.textButton.text = Localisation.GetText("GetReward");
		
		// fill form
		this.SetButton();
	}

	// filling in the form depending on whether already on social network
	public void SetButton()
	{
		this.buttonGet.gameObject.SetActive(this.isShared == false);
		this.textDone.gameObject.SetActive(this.isShared);	
	}

	// set button mode
	public void SetActiveButton(bool isActive)
	{
		this.buttonGet.interactable = isActive;
		this.imageButton.sprite = isActive ? this.spriteGreen : this.spriteGrey;
	}

	// get reward
	public void GetReward()
	{
		// get bonus
		int coinAmount = 50;
		ItemType coinType = ItemType.coin;
		GameData.Slot.items[coinType] += coinAmount;
		GameData.SaveGame();
		
		// update panel with coin amount
		this.panelFreeCoin.panelShop.UpdateValues();
		
		// show free coin panel with reward
		this.panelFreeCoin.panelFreeCoinReward.ShowReward(coinAmount, coinType);
	}

	// on get reward click
	public void ButtonGet_Click()
	{
		SoundBehaviour sound = MenuSound.Instance;
		sound.PlaySound(sound.audioClick);
		this.isReward = true;
		
		// open the link social networks
		Application.OpenURL(this.socialShare);
	}

	// return from the social network
	public void OnApplicationPause(bool isPaused)
	{
		if (isPaused == false && this.isReward)
		{	
			// get bonus
			this.GetReward();
			
			this.isReward = false;
			this.isShared = true;
			switch (this.type) 
			{	
				case SocialType.facebook :
				if (GameData.Slot.eventData.ContainsKey(GameEventType.facebookShare) == false)
				{
					GameData.Slot.eventData.Add(GameEventType.facebookShare, 1);
				}
				break;
				
				case SocialType.twitter :
				if (GameData.Slot.eventData.ContainsKey(GameEventType.twitterShare) == false)
				{
					GameData.Slot.eventData.Add(GameEventType.twitterShare, 1);
				}
				break;
			}
			
			GameData.SaveGame();
			this.SetButton();
		}
	}

	// buttons are only active when internet 
	public void Update()
	{
		if (this.isShared == false)
		{
			this.SetActiveButton(this.panelFreeCoin.isInternetConnection);
		}
	}

	// enable check
	public void OnEnable()
	{
		this.isReward = false;	
	}
}
