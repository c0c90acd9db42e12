/*
 * Connects the game to Unity IAP. InitializePurchasing registers four consumable coin packs and
 * one non-consumable product that removes ads. The store controller arrives later in
 * OnInitialized, and until then the price, ownership and buy methods return empty values or only
 * log. When the store reports a purchase, ProcessPurchase adds coins to the selected save slot or
 * turns ads off, records the "Donater" achievement, saves, and tells the store the purchase is
 * complete.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Static, so every IAPManager shares one controller; these fields are set only in
	/// OnInitialized, which is the signal that the store is ready.
	/// </summary>
	private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

	public static IAPManager Instance
    {
        get; set;
    }

	/// <summary>
	/// Start sets the static Instance, so other code can find this component only after Unity has
	/// run Start on it.
	/// </summary>
	public void Start()
	{
		Instance = this;
	}

	#region Products
	    public static string product200coins   	  = "com.ralrara.knight.200coins";
        public static string product500coins   	  = "com.ralrara.knight.500coins";
		public static string product1000coins     = "com.ralrara.knight.1000coins";
		public static string product3000coins     = "com.ralrara.knight.3000coins";
        public static string productAdsRemove     = "com.ralrara.knight.adsremove";
	#endregion

	/// <summary>
	/// Initialization is asynchronous: UnityPurchasing.Initialize returns at once and answers later
	/// through OnInitialized or OnInitializeFailed.
	/// </summary>
	public void InitializePurchasing()
	{
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		builder.AddProduct(product200coins,   		ProductType.Consumable);
		builder.AddProduct(product500coins,   		ProductType.Consumable);
		builder.AddProduct(product1000coins,   		ProductType.Consumable);
		builder.AddProduct(product3000coins,   		ProductType.Consumable);
		builder.AddProduct(productAdsRemove,   		ProductType.NonConsumable);

		UnityPurchasing.Initialize(this, builder);
	}

	public bool IsInitialized()
	{
	    return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	/// <summary>
	/// Only 200, 500, 1000 and 3000 map to products; any other value returns an empty string, as
	/// does calling before the store is ready.
	/// </summary>
	public string GetProductValuePrice(int value)
    {
        string priceS = string.Empty;
        switch (value)
        {
            case 200:   priceS = GetProductIDPrice(product200coins);
                break;
            case 500:   priceS = GetProductIDPrice(product500coins);
                break;
            case 1000:  priceS = GetProductIDPrice(product1000coins);
                break;
            case 3000:  priceS = GetProductIDPrice(product3000coins);
                break;
        }

        return priceS;
    }

    /// <summary>
    /// The ID should be one registered in InitializePurchasing; the price string is already
    /// formatted for the store's locale.
    /// </summary>
    public string GetProductIDPrice(string productId)
    {
        string priceS = string.Empty;
        if (IsInitialized())
        {
            // Fetch the Product reference to the store-specific Purchasing.
            Product product = m_StoreController.products.WithID(productId);
            priceS = product.metadata.localizedPriceString;
        }
        return priceS;
    }

    /// <summary>
    /// Ownership comes from whether the store holds a receipt for the product; before
    /// initialization this returns false.
    /// </summary>
    public bool IsOwned(string productId)
    {
        bool owned = false;
        if (IsInitialized())
        {
            // Fetch the Product reference to the store-specific Purchasing.
            Product product = m_StoreController.products.WithID(productId);
            owned = product.hasReceipt;
        }
        return owned;
    }

    /// <summary>
    /// Maps the same four coin amounts to product IDs; any other value starts no purchase.
    /// </summary>
    public void BuyProductValue(int value)
	{
        switch (value)
        {
            case 200: BuyProductID(product200coins);
                break;
            case 500: BuyProductID(product500coins);
                break;
            case 1000:  BuyProductID(product1000coins);
                break;
            case 3000:  BuyProductID(product3000coins);
                break;
        }
    }
	
	public void BuyProductID(string productId)
	{
		if (IsInitialized())
		{
			Product product = m_StoreController.products.WithID(productId);

			// The purchase starts only when the product exists and the store lists it as
			// available; the result arrives later in ProcessPurchase or OnPurchaseFailed.
			if (product != null && product.availableToPurchase)
			{
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id) + product.metadata.localizedPriceString);
				m_StoreController.InitiatePurchase(product);
			}
			else
			{
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		else
		{
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}
	}

	// --- IStoreListener

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
	}


	public void OnInitializeFailed(InitializationFailureReason error)
	{
			Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}
	
	/// <summary>
	/// Credits through GameData.Slot, so a save slot must be selected when the store calls this,
	/// including for purchases the store delivers again at startup.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		if (String.Equals(args.purchasedProduct.definition.id, product200coins, StringComparison.Ordinal))
        {
            GameData.Slot.items[ItemType.coin] += 200;
        }
        else if (String.Equals(args.purchasedProduct.definition.id, product500coins, StringComparison.Ordinal))
        {
            GameData.Slot.items[ItemType.coin] += 500;
        } 
        else if (String.Equals(args.purchasedProduct.definition.id, product1000coins, StringComparison.Ordinal))
        {
            GameData.Slot.items[ItemType.coin] += 1000;
        }
		else if (String.Equals(args.purchasedProduct.definition.id, product3000coins, StringComparison.Ordinal))
        {
            GameData.Slot.items[ItemType.coin] += 3000;
        }
		else if (String.Equals(args.purchasedProduct.definition.id, productAdsRemove, StringComparison.Ordinal))
        {
            GameData.save.AdsOn = false;
        }
		
		// Any product, including ads removal, records the "Donater" achievement once; the
		// ContainsKey check prevents a duplicate-key error on later purchases.
		if(!GameData.Slot.unlockedAchivments.ContainsKey("Donater"))
			GameData.Slot.unlockedAchivments.Add("Donater", 0);

		GameData.SaveGame();
		// Complete tells the store the reward has been granted, so it does not deliver this
		// purchase again.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}
}
