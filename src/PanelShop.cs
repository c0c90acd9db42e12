using UnityEngine;
using UnityEngine.UI;

public class PanelShop : MonoBehaviour 
{
	// panel knight
	public PanelKnight panelKnight;

	// Queen bonus
	public PanelShopBonus panelBonusQueen;
	// Wizard bonus
	public PanelShopBonus panelBonusWizard;
	// Bottle bonus
	public PanelShopBonus panelBonusBottle;

	// coin, star panel
	public PanelStarCoin panelStarCoin;

	// free coin panel
	public PanelFreeCoins panelFreeCoins;

	// remove add panel
	public PanelAdsRemove panelAdsRemove;

	// get more coins newPanel
	public PanelMoreCoins panelMoreCoins;

	// Add button activity, remove add activity
	public Button buttonRemoveAds;

	// button text
	public Text textButtonGetMore;
	// button text
	public Text textButtonFree;
	// button text
	public Text textButtonRemoveAds;

	// Help info panel
	public PanelInfo panelInfo;
	
	// Text header
	public Text textHeader;

	// init panels
	public void Init()
	{
		panelFreeCoins.Init();
		panelAdsRemove.Init();
		panelMoreCoins.Init();

		// localisation
		this.textButtonGetMore.text = Localisation.GetText("GetMoreCoins");
		this.textButtonFree.text = Localisation.GetText("FreeCoins"); 
		this.textButtonRemoveAds.text = Localisation.GetText("RemoveAds");
		this.textHeader.text =  Localisation.GetText("Upgrades");
		this.panelKnight.knightType = GameData.Slot.knightType;
		
		if (GameData.save.AdsOn == false)
		{
			// add button activity and remove add activity
			this.buttonRemoveAds.gameObject.SetActive(false);
		}
		
		this.UpdateValues();
	}
	
	public void UpdateValues()
	{
		this.panelKnight.UpdateKnight();
		
		this.panelBonusQueen.UpdateBonus();			
		this.panelBonusWizard.UpdateBonus();	
		this.panelBonusBottle.UpdateBonus();	
		
		this.panelStarCoin.UpdateValues();
	}
	
	public void ButtonHelp_Click()
	{
		// get sound
		SoundBehaviour sound = MenuSound.Instance;
		sound.PlaySound(sound.audioClick);
		this.panelInfo.Show(PanelType.shop);
	}

	// Get more coin
	public void ButtonGetMoreCoins_Click()
	{
		SoundBehaviour sound = MenuSound.Instance;
		sound.PlaySound(sound.audioClick);
		this.panelMoreCoins.Show();
	}

	// Get Free coin button
	public void ButtonFreeCoins_Click()
	{
		SoundBehaviour sound = MenuSound.Instance;
		sound.PlaySound(sound.audioClick);
		this.panelFreeCoins.Show();
	}

	// remove ads button
	public void ButtonRemoveAds_Click()
	{
		SoundBehaviour sound = MenuSound.Instance;
		sound.PlaySound(sound.audioClick);
		this.panelAdsRemove.Show();
	}
}
