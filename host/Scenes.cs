/*
 * The five scenes, built in code as the engine would load them: each object the scene holds, the
 * references between the game's components, the arrays and values its inspector sets, and each
 * button wired to its handler. SceneKit.FillScene gives the remaining UI fields their own children.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// Builds each scene's objects in code for Engine.Load. Build picks the scene, the scene method
/// creates and wires its objects, and FillScene then gives every field still null a child object or
/// a blank asset. Explicit assignments come before the matching Fill call throughout, because Fill
/// leaves fields that are already set alone. Handlers are wired after Fill whenever Fill makes the
/// button being wired.
/// </summary>
public static class Scenes
{
    /// <summary>The tutorial pages of each tutorial level, in the help book's order.</summary>
    private static readonly (string level, string[] pages)[] tutorialPages =
    {
        ("nTutorial0", new[] { "Tutorial11", "Tutorial12" }),
        ("nTutorial1", new[] { "Tutorial13", "Tutorial14", "Tutorial15" }),
        ("nTutorialLittleSpike", new[] { "Tutorial21", "Tutorial22" }),
        ("nTutorialSpike", new[] { "Tutorial31", "Tutorial32" }),
        ("nTutorialBonus", new[] { "Tutorial41" }),
        ("nTutorial5Q", new[] { "Tutorial42" }),
        ("nTutorial5W", new[] { "Tutorial43" }),
        ("nTutorial5B", new[] { "Tutorial44" }),
        ("nTutorialKing", new[] { "Tutorial51" }),
        ("nTutorialBishop", new[] { "Tutorial61" }),
        ("nTutorialRook", new[] { "Tutorial71" }),
        ("nTutorial4", new[] { "TutorialTrans" })
    };

    public static void Build(string name)
    {
        // An unknown name builds nothing here, but FillScene still runs over whatever objects
        // exist.
        switch (name)
        {
            case "MenuMain":
                MenuMain();
                break;
            case "MenuLevel":
                MenuLevel();
                break;
            case "Game":
                Game();
                break;
            case "TicTacToe":
                TicTacToe();
                break;
            case "Final":
                Final();
                break;
        }
        // Runs last so that it fills only the fields each scene method left null.
        FillScene();
    }

    private static Tutorial Tutorial(string level, string[] pages)
    {
        // One blank sprite per page, named after the page and in the same order as the messages,
        // so page i and sprite i belong together.
        return new Tutorial { levelName = level, messages = pages, sprites = pages.Select(Asset<Sprite>).ToArray() };
    }

    private static Particle[] Salut(Component parent)
    {
        // Three particles named Salut1 to Salut3, each given its own filled children.
        return Many<Particle>(parent, "Salut", 3, (particle, i) => Fill(particle));
    }

    private static PanelLoading Loading(Component parent)
    {
        // With a null parent the panel is a root at the screen centre, which is how the Game
        // scene's loading prefab is made.
        return Fill(Ui<PanelLoading>("PanelLoading", parent));
    }

    private static GameObject Dark(Component parent)
    {
        GameObject dark = Ui<RectTransform>("PanelDark", parent).gameObject;
        // Hidden at first; several panels keep this same object as their dark backdrop.
        dark.SetActive(false);
        return dark;
    }

    private static void MenuMain()
    {
        // Music is a root of its own, not a child of the menu.
        Ui<Music>("Music");
        MenuMain menu = Ui<MenuMain>("MenuMain");
        menu.imageEng = Ui<Image>("LogoEnglish", menu);
        menu.imageRus = Ui<Image>("LogoRussian", menu);
        menu.panelSlot = Ui<PanelSlot>("PanelSlot", menu);
        // This button's path is MenuMain/PanelSlot/Close, so the command "click PanelSlot/Close"
        // picks it out from PanelCredits/Close.
        Button(menu.panelSlot, "Close", menu.panelSlot.ButtonClose_Click);
        // Many names the objects Slot1 to Slot3, while slot.slot gets 0 to 2. Fill has to come
        // before the wiring: it puts the button field's Button on the slot's own object and makes
        // buttonClear, buttonOK and buttonCancel children named Clear, OK and Cancel, so "click
        // Slot1/Clear" reaches ButtonClear_Click.
        menu.panelSlot.slots = Many<ButtonSlot>(menu.panelSlot, "Slot", 3, (slot, i) =>
        {
            slot.slot = i;
            Fill(slot);
            Wire(slot.button, slot.Click);
            Wire(slot.buttonClear, slot.ButtonClear_Click);
            Wire(slot.buttonOK, slot.ButtonOk_Click);
            Wire(slot.buttonCancel, slot.ButtonCancel_Click);
        });
        menu.panelCredits = Ui<PanelCredits>("PanelCredits", menu);
        Button(menu.panelCredits, "Close", menu.panelCredits.ButtonClose_Click);
        Button(menu, "Start", menu.ButtonStartClick);
        Button(menu, "Exit", menu.ButtonExitClick);
        Button(menu, "Credits", menu.ButtonCredits_Click);
        ButtonGooglePlay googlePlay = Ui<ButtonGooglePlay>("GooglePlay", menu);
        // The Button is added to the component's own object and wired here.
        Wire(googlePlay.gameObject.AddComponent<Button>(), googlePlay.Click);
    }

    private static void MenuLevel()
    {
        Ui<Music>("Music");
        MenuSound sound = Ui<MenuSound>("MenuSound");
        Ui<IAPManager>("IAPManager");
        Ads ads = Ui<Ads>("Ads");
        MenuLevel menu = Ui<MenuLevel>("MenuLevel");
        // This one dark panel is shared by the menu, the info, score info, help book and rating
        // panels, and the shop's knight info, ad-removal and more-coins panels.
        GameObject dark = Dark(menu);
        menu.darkPanel = dark;
        AchivmentSprites achivmentSprites = Ui<AchivmentSprites>("AchivmentSprites", menu);
        // One entry per achievement in GameData.avialableAchivments, each named after it and
        // holding a blank sprite of the same name.
        achivmentSprites.sprites = GameData.avialableAchivments.Select(a => new Sprites { name = a.name, sprite = Asset<Sprite>(a.name) }).ToArray();

        // panelInfo is set on the menu here, before Shop reads menu.panelInfo.
        PanelInfo info = menu.panelInfo = Ui<PanelInfo>("PanelInfo", menu);
        info.panelDark = dark;
        Button(info, "GotIt", info.ButtonGotIt_Click);

        PanelLevel level = menu.panelLevel = Ui<PanelLevel>("PanelLevel", menu);
        level.panelInfo = info;
        // Ten level buttons, Level1 to Level10; each is filled first so that its button field
        // exists, then wired to its own Click.
        level.buttonLevel = Many<ButtonLevel>(level, "Level", 10, (button, i) => Wire(Fill(button).button, button.Click));
        // Fill runs after buttonLevel is set, so it makes only the remaining fields. These include
        // the arrow and help buttons wired next, which become children named LevelLeft, LevelRight
        // and Help.
        Fill(level);
        Wire(level.buttonLevelLeft, level.ButtonLevelLeft_Click);
        Wire(level.buttonLevelRight, level.ButtonLevelRight_Click);
        Wire(level.buttonHelp, level.ButtonHelp_Click);
        Button(level, "BonusLevels", level.ButtonBonusLevel_Click);

        PanelStarCoin starCoin = menu.panelStarCoin = Ui<PanelStarCoin>("PanelStarCoin", menu);
        ButtonShop buttonShop = Ui<ButtonShop>("Shop", menu);
        Wire(buttonShop.gameObject.AddComponent<Button>(), menu.ButtonShop_Click);
        // The shop is built after panelStarCoin and the shop button exist, since its panels keep
        // references to both.
        Shop(menu, ads, dark, buttonShop, starCoin);

        PanelAchivments achivments = menu.panelAchivments = Ui<PanelAchivments>("PanelAchivments", menu);
        achivments.panelInfo = info;
        achivments.menuLevel = menu;
        PanelAchivmentReward reward = achivments.panelAchivmentReward = Ui<PanelAchivmentReward>("PanelAchivmentReward", achivments);
        // Five text and five image slots for rewards, TextLevel1 to TextLevel5 and ImageLevel1 to
        // ImageLevel5.
        reward.textLevel = Many<Text>(reward, "TextLevel", 5);
        reward.imageLevel = Many<Image>(reward, "ImageLevel", 5);
        // Eight achievement buttons, each holding the panel and the shared sprite list, with a
        // Button added on its own object.
        achivments.buttonAchivment = Many<ButtonAchivment>(achivments, "Achivment", 8, (button, i) =>
        {
            button.panelAchivments = achivments;
            button.achivmentSprites = achivmentSprites;
            Wire(button.gameObject.AddComponent<Button>(), button.Click);
        });
        Fill(achivments);
        Wire(achivments.buttonLevelLeft, achivments.ButtonAchLeft_Click);
        Wire(achivments.buttonLevelRight, achivments.ButtonAchRight_Click);
        Wire(achivments.buttonGetReward, achivments.ButtonGetReward_Click);
        // The reward text moves under its button so that it hides along with it.
        Inside(achivments.buttonGetReward, achivments.textGetReward);
        Button(achivments, "Help", achivments.ButtonHelp_Click);

        PanelAchivmentUnlocked unlocked = menu.panelAchivmentUnlocked = Ui<PanelAchivmentUnlocked>("PanelAchivmentUnlocked", menu);
        unlocked.menuLevel = menu;
        unlocked.achivmentSprites = achivmentSprites;

        // Filled straight away, so buttonMusic and buttonSound exist when they are wired below.
        PanelMenuSettings settings = menu.panelSettings = Fill(Ui<PanelMenuSettings>("PanelMenuSettings", menu));
        settings.menuLevel = menu;
        Wire(settings.buttonMusic, settings.ButtonMusic_Click);
        Wire(settings.buttonSound, settings.ButtonSound_Click);
        Button(settings, "Close", settings.ButtonClose_Click);

        PanelScoreInfo scoreInfo = menu.panelScoreInfo = Ui<PanelScoreInfo>("PanelScoreInfo", menu);
        scoreInfo.panelDark = dark;
        Button(scoreInfo, "GotIt", scoreInfo.ButtonGotIt_Click);

        PanelHelpBook helpBook = menu.panelHelpBook = Ui<PanelHelpBook>("PanelHelpBook", menu);
        // Gives the book every page of every tutorial level in table order, seventeen in all: 2 +
        // 3 + 2 + 2 from the first four levels and one each from the other eight.
        helpBook.tutorial = Tutorial("HelpBook", tutorialPages.SelectMany(t => t.pages).ToArray());
        helpBook.sound = sound;
        helpBook.darkPanel = dark;
        Fill(helpBook);
        Wire(helpBook.buttonNext, helpBook.ButtonNext_Click);
        Wire(helpBook.buttonPrevious, helpBook.ButtonPrevious_Click);
        Inside(helpBook.buttonNext, helpBook.textNext);
        Inside(helpBook.buttonPrevious, helpBook.textPrevious);
        Button(helpBook, "Close", helpBook.ButtonClose_Click);

        PanelMark mark = menu.panelMark = Ui<PanelMark>("PanelMark", menu);
        mark.panelDark = dark;
        Button(mark, "Rate", mark.Button_Rate);
        Button(mark, "Later", mark.Button_Later);
        Button(mark, "No", mark.Button_Close);

        // The loading panel is set before Fill(menu), so Fill does not make a second one.
        menu.panelLoading = Loading(menu);
        // Fill runs once every panel above is assigned and makes the remaining fields. These
        // include buttonTicTacToe and buttonTicTacToeHidden, as children named TicTacToe and
        // TicTacToeHidden, which are both wired to the same handler.
        Fill(menu);
        Wire(menu.buttonTicTacToe, menu.ButtonTicTacToe_Click);
        Wire(menu.buttonTicTacToeHidden, menu.ButtonTicTacToe_Click);
        Button(menu, "Levels", menu.ButtonLevel_Click);
        Button(menu, "Achievements", menu.ButtonAchivments_Click);
        Button(menu, "Home", menu.ButtonHome_Click);
        Button(menu, "Settings", menu.ButtonSettings_Click);
        Button(menu, "HelpBook", menu.ButtonHelpBook_Click);
        Button(menu, "ScoreInfo", menu.ButtonScoreInfo_Click);
        // Fill puts a field named button on the component's own object as a Button, and that
        // Button is what gets wired.
        ButtonGooglePlayAchievments googleAchievements = Fill(Ui<ButtonGooglePlayAchievments>("GooglePlayAchievements", menu));
        Wire(googleAchievements.button, googleAchievements.Click);
        ButtonGooglePlayLeaderBoard googleLeaderBoard = Fill(Ui<ButtonGooglePlayLeaderBoard>("GooglePlayLeaderBoard", menu));
        Wire(googleLeaderBoard.button, googleLeaderBoard.Click);
    }

    private static void Shop(MenuLevel menu, Ads ads, GameObject dark, ButtonShop buttonShop, PanelStarCoin starCoin)
    {
        PanelShop shop = menu.panelShop = Ui<PanelShop>("PanelShop", menu);
        shop.panelInfo = menu.panelInfo;
        shop.panelStarCoin = starCoin;

        // panelKnight is set on the shop first, because KnightUpdate places its panels under
        // shop.panelKnight.
        PanelKnight knight = shop.panelKnight = Ui<PanelKnight>("PanelKnight", shop);
        PanelKnightInfo knightInfo = Ui<PanelKnightInfo>("PanelKnightInfo", knight);
        knightInfo.panelDark = dark;
        // The knight info panel starts hidden.
        knightInfo.gameObject.SetActive(false);
        Button(knightInfo, "GotIt", knightInfo.ButtonGotIt_Click);
        ButtonSelect select = knight.buttonSelect = Ui<ButtonSelect>("Select", knight);
        select.buttonShop = buttonShop;
        select.panelKnight = knight;
        Wire(Fill(select).button, select.Click);
        ButtonUnlock unlock = knight.buttonUnlock = Ui<ButtonUnlock>("Unlock", knight);
        unlock.panelShop = shop;
        unlock.panelKnightInfo = knightInfo;
        Wire(Fill(unlock).button, unlock.Click);
        knight.panelKnightHeart = KnightUpdate(shop, "PanelKnightHeart", UpdateType.heart);
        knight.panelKnightSaveCoin = KnightUpdate(shop, "PanelKnightSaveCoin", UpdateType.coin);
        // Fill runs once select, unlock and both update panels are set. It makes the unlock price
        // panel and its two texts, which are then put inside that panel.
        Fill(knight);
        Inside(knight.panelUnlockPrice, knight.textUnlockPriceCoin, knight.textUnlockPriceHorseShoe);
        Wire(knight.buttonLeft, knight.ButtonLeft_Click);
        Wire(knight.buttonRight, knight.ButtonRight_Click);

        // Three bonus panels, Queen, Wizard and Bottle, each tied to its item type.
        shop.panelBonusQueen = ShopBonus(shop, "Queen", ItemType.queen);
        shop.panelBonusWizard = ShopBonus(shop, "Wizard", ItemType.wizard);
        shop.panelBonusBottle = ShopBonus(shop, "Bottle", ItemType.bottle);

        PanelFreeCoins freeCoins = shop.panelFreeCoins = Ui<PanelFreeCoins>("PanelFreeCoins", shop);
        freeCoins.menuLevel = menu;
        freeCoins.panelShop = shop;
        PanelAdsWatch adsWatch = Ui<PanelAdsWatch>("PanelAdsWatch", freeCoins);
        adsWatch.panelFreeCoin = freeCoins;
        adsWatch.ads = ads;
        Wire(Fill(adsWatch).buttonGet, adsWatch.ButtonGet_Click);
        // Two share panels named Facebook and Twitter, which differ only in their type.
        foreach (SocialType type in new[] { SocialType.facebook, SocialType.twitter })
        {
            PanelSocialShare share = Ui<PanelSocialShare>(type == SocialType.facebook ? "Facebook" : "Twitter", freeCoins);
            share.type = type;
            share.panelFreeCoin = freeCoins;
            Wire(Fill(share).buttonGet, share.ButtonGet_Click);
            Inside(share.buttonGet, share.imageButton, share.textButton);
        }
        freeCoins.panelFreeCoinReward = Ui<PanelFreeCoinReward>("PanelFreeCoinReward", freeCoins);
        Button(freeCoins, "Close", freeCoins.ButtonClose_Click);

        PanelAdsRemove adsRemove = shop.panelAdsRemove = Ui<PanelAdsRemove>("PanelAdsRemove", shop);
        adsRemove.panelDark = dark;
        adsRemove.panelShop = shop;
        // Assigned here so that the panel's button field is this Remove button and Fill does not
        // make another.
        adsRemove.button = Button(adsRemove, "Remove", adsRemove.ButtonRemove_Click);
        Button(adsRemove, "Close", adsRemove.ButtonClose_Click);

        PanelMoreCoins moreCoins = shop.panelMoreCoins = Ui<PanelMoreCoins>("PanelMoreCoins", shop);
        moreCoins.panelDark = dark;
        moreCoins.panelShop = shop;
        moreCoins.panelReward = Ui<PanelFreeCoinReward>("PanelFreeCoinReward", moreCoins);
        // Four purchase panels, Coins200, Coins500, Coins1000 and Coins3000; each holds its coin
        // count and is wired to its own button.
        moreCoins.panelBuyCoin = new[] { 200, 500, 1000, 3000 }.Select(count =>
        {
            PanelBuyCoin buy = Ui<PanelBuyCoin>("Coins" + count, moreCoins);
            buy.count = count;
            Wire(Fill(buy).button, buy.Click);
            return buy;
        }).ToArray();
        Button(moreCoins, "Close", moreCoins.ButtonClose_Click);

        // Fill runs last, after every shop panel is set, so only the shop's remaining fields get
        // children, among them buttonRemoveAds and the text placed inside it.
        Fill(shop);
        Wire(shop.buttonRemoveAds, shop.ButtonRemoveAds_Click);
        Inside(shop.buttonRemoveAds, shop.textButtonRemoveAds);
        Button(shop, "GetMoreCoins", shop.ButtonGetMoreCoins_Click);
        Button(shop, "FreeCoins", shop.ButtonFreeCoins_Click);
        Button(shop, "Help", shop.ButtonHelp_Click);
    }

    private static PanelKnightUpdate KnightUpdate(PanelShop shop, string name, UpdateType type)
    {
        PanelKnightUpdate update = Ui<PanelKnightUpdate>(name, shop.panelKnight);
        update.panelKnight = shop.panelKnight;
        update.updateType = type;
        // Seven level images, Update1 to Update7.
        update.update = Many<Image>(update, "Update", 7);
        update.textMax = Ui<Text>("textMax", update);
        // The text is taken from Localisation when the scene is built.
        update.textMax.text = Localisation.GetText("MAX");
        ButtonAddUpdate add = update.buttonAdd = Ui<ButtonAddUpdate>("Add", update);
        add.panelKnightUpdate = update;
        add.panelShop = shop;
        // Fill comes before Wire, because Fill makes the button that is wired.
        Wire(Fill(add).button, add.Click);
        return update;
    }

    private static PanelShopBonus ShopBonus(PanelShop shop, string name, ItemType type)
    {
        PanelShopBonus bonus = Ui<PanelShopBonus>(name, shop);
        bonus.type = type;
        // Each bonus panel holds an Add button that keeps both the shop and this panel.
        ButtonAddBonus add = bonus.buttonAdd = Ui<ButtonAddBonus>("Add", bonus);
        add.panelShop = shop;
        add.panelBonus = bonus;
        Wire(Fill(add).button, add.Click);
        return bonus;
    }

    private static void Game()
    {
        // The world camera stands at (0, 0, -10), away from the z = 0 plane where the world
        // objects are placed.
        Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
        Ui<Music>("Music");
        GameSound sound = Ui<GameSound>("GameSound");
        Ads ads = Ui<Ads>("Ads");
        AdsAdMob adsAdMob = Ui<AdsAdMob>("AdsAdMob");
        Game game = Ui<Game>("Game");
        game.gameSound = sound;
        game.ads = ads;
        game.adsAdMob = adsAdMob;

        // GameLevel sits on a plain object, without the sprite that World adds or the
        // RectTransform that Ui adds.
        GameLevel level = game.level = new GameObject("GameLevel").AddComponent<GameLevel>();
        level.game = game;
        // Each tile and piece is a sprite object that is filled and then passed to
        // Engine.MakePrefab.
        level.stoneGroundPrefab = Prefab(Fill(World<StoneGround>("StoneGround")));
        level.GrassGroundPrefab = Prefab(Fill(World<BreakableGround>("BreakableGround")));
        level.posibleMovePrefab = Prefab(Fill(World<PosibleMove>("PosibleMove")));
        level.coinPrefab = Prefab(Fill(World<Coin>("Coin")));
        SpikeLittle spikeLittle = World<SpikeLittle>("SpikeLittle");
        // Ten blank sprites, SpikeLittle0 to SpikeLittle9, since Sprites counts from 0.
        spikeLittle.sprites = Sprites("SpikeLittle", 10);
        level.spikeLittlePrefab = Prefab(Fill(spikeLittle));
        // Each big spike gets its heart count and three sprites named by appending 0 to 2, so
        // Spike2 has Spike20, Spike21 and Spike22.
        level.spikePrefab1 = SpikePrefab("Spike1", 1);
        level.spikePrefab2 = SpikePrefab("Spike2", 2);
        level.spikePrefab3 = SpikePrefab("Spike3", 3);
        level.kingPrefab = Prefab(Fill(World<King>("King")));
        level.rookPrefab = Prefab(Fill(World<Rook>("Rook")));
        level.bishopPrefab = Prefab(Fill(World<Bishop>("Bishop")));
        // The knight is a single scene object, not a prefab; level and sound are set before Fill
        // so that Fill leaves them alone.
        Knight knight = level.knight = World<Knight>("Knight");
        knight.level = level;
        knight.gameSound = sound;
        Fill(knight);
        // These children exist only after Fill(knight) above, and they start hidden.
        knight.queen.gameObject.SetActive(false);
        knight.wizard.gameObject.SetActive(false);
        knight.fireeyes.gameObject.SetActive(false);

        game.panelCoin = Ui<PanelGameCoin>("PanelGameCoin", game);
        game.panelHeart = Ui<PanelGameHeart>("PanelGameHeart", game);
        // The heart image becomes a prefab for the heart panel.
        game.panelHeart.heartPrefab = Prefab(Ui<Image>("Heart"));
        game.panelShield = Ui<RectTransform>("PanelShield", game).gameObject;
        // Seven shield images, Shield1 to Shield7, under the shield panel's transform.
        game.shields = Many<Image>(game.panelShield.transform, "Shield", 7);

        PanelLose lose = game.panelLose = Ui<PanelLose>("PanelLose", game);
        lose.gameSound = sound;
        lose.ads = ads;
        lose.adsAdMob = adsAdMob;
        Button(lose, "Replay", lose.ButtonReply_Click);
        Button(lose, "Menu", lose.ButtonMenu_Click);

        PanelGameSettings settings = game.panelSettings = Ui<PanelGameSettings>("PanelGameSettings", game);
        settings.game = game;
        settings.gameSound = sound;
        settings.ads = ads;
        settings.adsAdMob = adsAdMob;
        Fill(settings);
        Wire(settings.buttonMusic, settings.ButtonMusic_Click);
        Wire(settings.buttonSound, settings.ButtonSound_Click);
        Button(settings, "Close", settings.ButtonClose_Click);
        Button(settings, "Replay", settings.ButtonReply_Click);
        Button(settings, "Menu", settings.ButtonMenu_Click);

        game.panelMessage = Ui<PanelMessage>("PanelMessage", game);
        game.panelMessage.gameSound = sound;
        PanelAdsReward adsReward = game.panelAdsReward = Ui<PanelAdsReward>("PanelAdsReward", game);
        adsReward.gameSound = sound;
        adsReward.ads = ads;
        Fill(adsReward);
        Wire(adsReward.buttonOK, adsReward.ButtonOK_Click);
        Wire(adsReward.buttonCancel, adsReward.ButtonCancel_Click);
        // panelReward is reached through its transform so that the reward text can be put inside
        // it.
        Inside(adsReward.panelReward.transform, adsReward.textReward);

        // The win panel is built as a root with no parent, then filled and wired before it becomes
        // the prefab.
        PanelWin win = Fill(Ui<PanelWin>("PanelWin"));
        Wire(win.buttonNext, win.ButtonNext_Click);
        Button(win, "Replay", win.ButtonReply_Click);
        Button(win, "Menu", win.ButtonMenu_Click);
        game.panelWinPrefab = Prefab(win);
        PanelWinBonus winBonus = Fill(Ui<PanelWinBonus>("PanelWinBonus"));
        Button(winBonus, "Replay", winBonus.ButtonReply_Click);
        Button(winBonus, "Menu", winBonus.ButtonMenu_Click);
        game.panelWinBonusPrefab = Prefab(winBonus);
        PanelTutorial tutorial = Ui<PanelTutorial>("PanelTutorial");
        // One Tutorial per table entry, twelve in all, each with only its own pages.
        tutorial.tutorial = tutorialPages.Select(t => Tutorial(t.level, t.pages)).ToArray();
        Fill(tutorial);
        Wire(tutorial.buttonNext, tutorial.ButtonNext_Click);
        Wire(tutorial.buttonPrevious, tutorial.ButtonPrevious_Click);
        Wire(tutorial.buttonSkip, tutorial.ButtonSkip_Click);
        Inside(tutorial.buttonNext, tutorial.textNext);
        Inside(tutorial.buttonPrevious, tutorial.textPrevious);
        Inside(tutorial.buttonSkip, tutorial.textSkip);
        game.panelTutorialPrefab = Prefab(tutorial);
        // The loading prefab is a root at the screen centre.
        game.panelLoadingPrefab = Prefab(Loading(null));

        game.buttonQueen = Bonus(game, "Queen", ItemType.queen);
        game.buttonWizard = Bonus(game, "Wizard", ItemType.wizard);
        game.buttonBottle = Bonus(game, "Bottle", ItemType.bottle);
        game.buttonTransparent = Ui<ButtonTransparent>("Transparent", game);
        game.buttonTransparent.game = game;
        // Transparent and Glasses get a Button added on their own objects, while FireEyes below
        // gets its button from Fill.
        Wire(game.buttonTransparent.gameObject.AddComponent<Button>(), game.buttonTransparent.Click);
        game.buttonGlasses = Ui<ButtonGlasses>("Glasses", game);
        game.buttonGlasses.game = game;
        Wire(game.buttonGlasses.gameObject.AddComponent<Button>(), game.buttonGlasses.Click);
        game.buttonFireEyes = Ui<ButtonFireEyes>("FireEyes", game);
        game.buttonFireEyes.game = game;
        Wire(Fill(game.buttonFireEyes).button, game.buttonFireEyes.Click);
        Button(game, "Settings", game.SettingsButtonClick);

        // Three clouds stand at (-4, 6), (0, 10) and (4, 14) with isForward set true, false and
        // true. Each gets its own three sprites, Cloud0 to Cloud2.
        game.clouds = new Cloud[3];
        for (int i = 0; i < game.clouds.Length; i++)
        {
            Cloud cloud = game.clouds[i] = World<Cloud>("Cloud" + (i + 1));
            cloud.transform.position = new Vector3(-4 + 4 * i, 6 + 4 * i);
            cloud.spriteCloud = Sprites("Cloud", 3);
            cloud.isForward = i % 2 == 0;
            cloud.game = game;
        }
        game.salut = Salut(game);
    }

    /// <summary>A big spike that takes count hearts.</summary>
    private static Spike SpikePrefab(string name, int count)
    {
        // World already gives the spike a sprite named after it, in addition to the three from
        // Sprites.
        Spike spike = World<Spike>(name);
        spike.count = count;
        spike.sprites = Sprites(name, 3);
        return Prefab(Fill(spike));
    }

    private static ButtonBonus Bonus(Game game, string name, ItemType type)
    {
        // The Button is added on the bonus object itself and wired to its Click.
        ButtonBonus bonus = Ui<ButtonBonus>(name, game);
        bonus.type = type;
        bonus.game = game;
        Wire(bonus.gameObject.AddComponent<Button>(), bonus.Click);
        return bonus;
    }

    private static void TicTacToe()
    {
        Ui<Music>("Music");
        TicTacToeSounds sounds = Ui<TicTacToeSounds>("TicTacToeSounds");
        PanelTicTacToe panel = Ui<PanelTicTacToe>("PanelTicTacToe");
        panel.sound = sounds;
        panel.adsAdMob = Ui<AdsAdMob>("AdsAdMob");
        // Nine cells, Cell1 to Cell9, each filled and wired to its own Click.
        panel.cells = Many<ButtonCell>(panel, "Cell", 9, (cell, i) =>
        {
            cell.panelTicTacToe = panel;
            Wire(Fill(cell).button, cell.Click);
        });
        PanelEndGame endGame = panel.panelEndGame = Ui<PanelEndGame>("PanelEndGame", panel);
        endGame.panelTicTacToe = panel;
        // Tic-tac-toe has its own dark panel, placed under the board panel.
        endGame.panelDark = Dark(panel);
        endGame.sounds = sounds;
        Button(endGame, "OK", endGame.ButtonOK_Click);
        panel.panelLoading = Loading(panel);
        // Fill runs after the cells, the end panel and the loading panel are set, so it adds only
        // the rest, such as buttonStart, which is wired next.
        Fill(panel);
        Wire(panel.buttonStart, panel.ButtonStart_Click);
        Button(panel, "Menu", panel.ButtonMenu_Click);
    }

    private static void Final()
    {
        Ui<Music>("Music");
        // The final scene holds the music, the panel with its loading panel, three particles and a
        // Menu button; FillScene adds the rest.
        PanelFinal final = Ui<PanelFinal>("PanelFinal");
        final.panelLoading = Loading(final);
        final.particleSalut = Salut(final);
        Button(final, "Menu", final.ButtonMenu_Click);
    }
}
