/*
 * Exercises the shop: knight choice and unlocking, heart and coin-saving upgrades, bonus items,
 * in-app purchases and free coins. OpenShop starts a new game, sets coins and horseshoes, marks
 * the shop info as watched, reopens the menu and enters the shop. A store purchase pays only when
 * IAPManager.ProcessPurchase is called; clicking a buy button alone prints an unpaid purchase.
 */
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests : GameTest
{
    private static void OpenShop(int coins, int horseShoes = 0)
    {
        NewGame();
        GameData.Slot.items[ItemType.coin] = coins;
        GameData.Slot.items[ItemType.horseShoe] = horseShoes;
        GameData.Slot.eventData[GameEventType.shopInfoWatch] = 1;
        Reopen();
        Run("click Shop");
    }

    [Fact]
    public void KnightsStepAroundAndAreUnlockedAndSelected()
    {
        // Left from the starting knight shows the unicorn at 2750 coins and 6 horseshoes; two
        // steps right show the zebra at 1250 and 3, and with two horseshoes Unlock is off.
        OpenShop(1300, 2);
        Run("click PanelKnight/Left");
        Assert.Equal("2750", Text("textUnlockPriceCoin"));
        Assert.Equal("6", Text("textUnlockPriceHorseShoe"));
        Run("click PanelKnight/Right", "click PanelKnight/Right");
        Assert.Equal("1250", Text("textUnlockPriceCoin"));
        Assert.Equal("3", Text("textUnlockPriceHorseShoe"));
        Assert.Equal("off", Button("PanelKnight/Unlock"));

        GameData.Slot.items[ItemType.horseShoe] = 3;
        // Left and back Right return to the zebra after the horseshoes are raised to 3. Unlocking
        // leaves 1300 - 1250 = 50 coins and no horseshoes, and the zebra starts with 2 hearts and
        // coinSave 2.
        Run("click PanelKnight/Left", "click PanelKnight/Right", "click PanelKnight/Unlock");
        Assert.Equal(50, GameData.Slot.items[ItemType.coin]);
        Assert.Equal(0, GameData.Slot.items[ItemType.horseShoe]);
        Assert.Equal(2, GameData.Slot.knightData[KnightType.zebra].health);
        Assert.Equal(2, GameData.Slot.knightData[KnightType.zebra].coinSave);
        Assert.Equal(1250, GameData.Slot.eventData[GameEventType.moneySpent]);
        Assert.Equal("Zebra", Text("PanelKnightInfo/textHeader"));
        Assert.Null(Text("textUnlockPriceCoin"));
        // The first unlock doesn't grant Unlocker; it appears once the unicorn is unlocked too.
        Assert.False(GameData.Slot.unlockedAchivments.ContainsKey("Unlocker"));

        Run("click PanelKnightInfo/GotIt", "click PanelKnight/Select");
        Assert.Equal(KnightType.zebra, GameData.Slot.knightType);
        Assert.Equal("Selected", Text("PanelKnight/Select/text"));
        ButtonShop shop = Find<ButtonShop>();
        // Selecting the zebra also swaps the shop button's sprite.
        Assert.Same(shop.spriteZebra, shop.imageButton.sprite);

        GameData.Slot.items[ItemType.coin] = 2750;
        GameData.Slot.items[ItemType.horseShoe] = 6;
        Run("click PanelKnight/Right", "click PanelKnight/Unlock");
        Assert.Equal("Unicorn", Text("PanelKnightInfo/textHeader"));
        Assert.Equal(3, GameData.Slot.knightData[KnightType.unicorn].health);
        Assert.True(GameData.Slot.unlockedAchivments.ContainsKey("Unlocker"));
    }

    [Fact]
    public void UpgradesTakeTheirPriceUpToTheMaximum()
    {
        OpenShop(199);
        // At 199 coins the 200-coin heart upgrade is off; the first upgrade mark is lit, the
        // second dimmed to 0.3 and the fourth hidden.
        PanelKnightUpdate hearts = Find<PanelKnight>().panelKnightHeart;
        Assert.Equal("200", Text("PanelKnightHeart/textCoin"));
        Assert.Equal("off", Button("PanelKnightHeart/Add"));
        Assert.Equal(1f, hearts.update[0].color.r);
        Assert.Equal(0.3f, hearts.update[1].color.r);
        Assert.False(hearts.update[3].gameObject.activeSelf);

        GameData.Slot.items[ItemType.coin] = 700;
        GameData.Slot.items[ItemType.horseShoe] = 1;
        Reopen();
        // The first heart leaves 700 - 200 = 500; the second costs 275 coins and 1 horseshoe,
        // leaving 225 and reaching MAX.
        Run("click Shop", "click PanelKnightHeart/Add");
        Assert.Equal(2, GameData.Slot.knightData[KnightType.horse].health);
        Assert.Equal(500, GameData.Slot.items[ItemType.coin]);
        Assert.Equal("275", Text("PanelKnightHeart/textCoin"));
        Assert.Equal("1", Text("PanelKnightHeart/textHorseShoe"));
        Run("click PanelKnightHeart/Add");
        Assert.Equal(0, GameData.Slot.items[ItemType.horseShoe]);
        Assert.Equal("MAX", Text("PanelKnightHeart/textMax"));
        Assert.Null(Button("PanelKnightHeart/Add"));

        GameData.Slot.knightData[KnightType.horse].coinSave = 2;
        Reopen();
        // Raising coinSave from 2 to 3 takes 150 of the 225, leaving 75; moneySpent sums 200 + 275
        // + 150 = 625 and Max1 unlocks.
        Run("click Shop", "click PanelKnightSaveCoin/Add");
        Assert.Equal(3, GameData.Slot.knightData[KnightType.horse].coinSave);
        Assert.Equal(75, GameData.Slot.items[ItemType.coin]);
        Assert.Equal(625, GameData.Slot.eventData[GameEventType.moneySpent]);
        Assert.True(GameData.Slot.unlockedAchivments.ContainsKey("Max1"));
    }

    [Fact]
    public void BonusesAreBoughtForCoins()
    {
        OpenShop(80);
        Assert.Equal("75", Text("Queen/textCoin"));
        // A queen costs 75 of the 80 coins, and the 5 left are too few for either Add button.
        Run("click Queen/Add");
        Assert.Equal(1, GameData.Slot.items[ItemType.queen]);
        Assert.Equal("1", Text("Queen/textBonus"));
        Assert.Equal(5, GameData.Slot.items[ItemType.coin]);
        Assert.Equal(75, GameData.Slot.eventData[GameEventType.moneySpent]);
        Assert.Equal("off", Button("Queen/Add"));
        Assert.Equal("off", Button("Bottle/Add"));

        GameData.Slot.items[ItemType.bottle] = 13;
        GameData.Slot.items[ItemType.coin] = 30;
        Reopen();
        // With bottles at 13, buying one more unlocks BonusCollector.
        Run("click Shop", "click Bottle/Add");
        Assert.True(GameData.Slot.unlockedAchivments.ContainsKey("BonusCollector"));
    }

    [Fact]
    public void StoreAnswersUnpaidAndOnlyAProcessedPurchasePays()
    {
        OpenShop(100);
        Run("click GetMoreCoins");
        // Button labels hold the store price after a CRLF line break.
        Assert.Equal("Buy\r\n$1.99", Find<PanelMoreCoins>().panelBuyCoin[1].textButton.text);
        Assert.Contains("purchase com.ralrara.knight.500coins: unpaid", Output("click Coins500"));
        Assert.Equal(100, GameData.Slot.items[ItemType.coin]);

        // The processed purchase pays 500 after a short wait, 100 + 500 = 600, and unlocks
        // Donater.
        IAPManager.Instance.ProcessPurchase(new PurchaseEventArgs(new Product(IAPManager.product500coins, "$1.99")));
        Run("wait 0.1");
        Assert.Equal(600, GameData.Slot.items[ItemType.coin]);
        Assert.Equal("+500", Text("PanelMoreCoins/PanelFreeCoinReward/text"));
        Assert.True(GameData.Slot.unlockedAchivments.ContainsKey("Donater"));

        Run("click PanelMoreCoins/Close", "click RemoveAds");
        Assert.Equal("Remove\r\n$1.49", Find<PanelAdsRemove>().textButton.text);
        // Pressing Remove changes nothing; only the processed purchase turns ads off, removes the
        // shop's RemoveAds button and closes the panel.
        Run("click PanelAdsRemove/Remove");
        Assert.True(GameData.save.AdsOn);
        IAPManager.Instance.ProcessPurchase(new PurchaseEventArgs(new Product(IAPManager.productAdsRemove, "$1.49")));
        Run("wait 2");
        Assert.False(GameData.save.AdsOn);
        Assert.Null(Button("PanelShop/RemoveAds"));
        Assert.Null(Text("PanelAdsRemove/textTitle"));
    }

    [Fact]
    public void FreeCoinsFromAnAdAndFromSharing()
    {
        OpenShop(0);
        Run("click FreeCoins");
        Assert.Equal("on", Button("Facebook/Get"));
        Run("click PanelAdsWatch/Get");
        Assert.Equal(1, GameData.Slot.eventData[GameEventType.adsWatch]);
        // The ad prize is random, so the sum of coins and the three bonus items must be 1, 15, 20
        // or 25; the button then shows a countdown starting with "14:".
        int prize = GameData.Slot.items[ItemType.coin] + GameData.Slot.items[ItemType.queen] + GameData.Slot.items[ItemType.wizard] + GameData.Slot.items[ItemType.bottle];
        Assert.Contains(prize, new[] { 1, 15, 20, 25 });
        Assert.Equal("off", Button("PanelAdsWatch/Get"));
        Assert.StartsWith("14:", Text("PanelAdsWatch/textButton"));

        int coins = GameData.Slot.items[ItemType.coin];
        // Each share opens its page and pays 50 coins once, and both share counts are found in the
        // saved file.
        Assert.Contains("open https://www.facebook.com/sharer/", Output("click Facebook/Get"));
        Assert.Equal(coins + 50, GameData.Slot.items[ItemType.coin]);
        Assert.Equal("Done", Text("Facebook/textDone"));
        Assert.Null(Button("Facebook/Get"));
        Run("click Twitter/Get");
        Assert.Equal(coins + 100, GameData.Slot.items[ItemType.coin]);
        GameData.LoadGame();
        Assert.Equal(1, GameData.Slot.eventData[GameEventType.twitterShare]);
        Assert.Equal(1, GameData.Slot.eventData[GameEventType.facebookShare]);
    }
}
