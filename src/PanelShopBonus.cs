using UnityEngine;
using UnityEngine.UI;

public class PanelShopBonus : MonoBehaviour 
{
	// Item type
	public ItemType type;
	
	// Text amount 
	public Text textBonus;
	
	// Text price
	public Text textCoin;
	
	// The button to increase the bonus
	public ButtonAddBonus buttonAdd;
	
	public void UpdateBonus()
	{		
		// Update text
		textBonus.text = GameData.Slot.items[type].ToString();
		
		// Update text value price
		textCoin.text = GameData.itemPrice[this.type].ToString();
		
		// If there is enough money, then we will be able to buy the bonus
		this.buttonAdd.SetInteractable(GameData.itemPrice[this.type] <= GameData.Slot.items[ItemType.coin]);
	}
}
