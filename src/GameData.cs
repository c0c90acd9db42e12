/*
 * Static game state for the whole app, built the first time any member is touched. The static
 * constructor loads the level tables from text assets in Resources, fills the knight and
 * achievement tables and the item prices, then reads the save file or creates a new Save. Callers
 * pick a slot and a level by setting slotSelected and levelSelected; the Slot, Levels and Level
 * properties then resolve against the save and against either the normal or the bonus level array.
 * Any change to the save reaches disk only through SaveGame, which rewrites the whole file.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System;
public static class GameData {
	/// <summary>
	/// Filled by InitLevels, where each asset is stored at the index parsed from its name, so an
	/// array position is that level's number.
	/// </summary>
	public static Level[] levels;
	public static Level[] levelsBonus;
	public static Achivment[] avialableAchivments;

	/// <summary>
	/// Both selections start at -1, meaning nothing is chosen; Slot and Level can only be read
	/// after a valid index has been set here.
	/// </summary>
	public static int slotSelected = -1;
        public static int levelSelected = -1;

	private static bool isBonusLevel = false;
	/// <summary>
	/// The setter clears levelSelected because an index chosen in one level array has no meaning in
	/// the other.
	/// </summary>
	public static bool IsBonusLevel
	{
		get { return isBonusLevel; }
		set { levelSelected = -1; isBonusLevel = value; }
	}
	public static Save save;
	/// <summary>
	/// Static field initializers run before the static constructor body, so this path is already
	/// set when that body calls LoadGame.
	/// </summary>
	public static string saveFileName = Application.persistentDataPath + Path.DirectorySeparatorChar + "knightSave.binary";
	public static Dictionary<KnightType, KnightInfo> knightInfo;
	public static readonly Dictionary<ItemType, int> itemPrice;
	public static readonly int[] starReward = {0, 5, 10, 20};
	/// <summary>
	/// Keyed lookup with three entries; a key that is not listed is absent, so readers need
	/// ContainsKey or TryGetValue.
	/// </summary>
	public static readonly Dictionary<int, int> levelLimit = new Dictionary<int, int>(){
		{42, 90},
		{74, 160},
		{89, 200}
	};
	/// <summary>
	/// Indexes the loaded save with slotSelected, so a slot must be selected, and the save must
	/// hold an object at that index for members to be read.
	/// </summary>
	public static Slot Slot
	{
		get { return save.slot[slotSelected]; }
	}
	public static Level[] Levels
	{
		get { return isBonusLevel ? levelsBonus : levels; }
	}
	/// <summary>
	/// Picks the array with the same flag as Levels, so the level number must have been chosen
	/// after the last change to IsBonusLevel.
	/// </summary>
	public static Level Level
	{
		get { return isBonusLevel ? levelsBonus[levelSelected] : levels[levelSelected]; }
	}

        /// <summary>
        /// Both timestamps are set to the moment the class is first initialized, not to any earlier
        /// session.
        /// </summary>
        public static DateTime dateTimeVideoAdsWatch = DateTime.Now;
		public static DateTime dateTimeAdsWatch = DateTime.Now;

	public static Dictionary<string, int> googleAchievements;

        public static readonly int[] rateOnLevel = { 95, 85, 75, 65, 55, 45, 35, 25 };
	/// <summary>
	/// Order matters: InitAchivments calls GetLevelNum, which reads the levels array that
	/// InitLevels fills, so levels must load first, and LoadGame runs last.
	/// </summary>
	static GameData()
	{
		InitLevels();
		InitKnightInfo();
		InitAchivments();

		itemPrice = new Dictionary<ItemType, int>();
		itemPrice.Add(ItemType.queen, 75);
		itemPrice.Add(ItemType.wizard, 50);
		itemPrice.Add(ItemType.bottle, 30);

		LoadGame();
	}
	 
	/// <summary>
	/// Makes two passes over every TextAsset in Resources: the first counts the "n" and "b"
	/// prefixed assets to size the two arrays, and the second parses each name and stores a Level
	/// at its parsed index.
	/// </summary>
	private static void InitLevels()
	{
		// An empty path loads the text assets from every Resources folder, so any text asset whose
		// name starts with "n_" or "b_" is treated as a level.
		TextAsset[] textAssets = Resources.LoadAll<TextAsset>(string.Empty);

		int countNormal = 0, countBonus = 0;

		for (int i = 0; i < textAssets.Length; i++) {
			// A name with no underscore splits into one part and matches neither prefix, so it is
			// skipped.
			string[] tempNameSplit = textAssets[i].name.Split('_');
			if(tempNameSplit[0] == "n")
				countNormal++;
			if(tempNameSplit[0] == "b")
				countBonus++;
		}
		levels = new Level[countNormal];
		levelsBonus = new Level[countBonus];
		for (int i = 0; i < textAssets.Length; i++) {
			string[] tempNameSplit = textAssets[i].name.Split('_');
			if(tempNameSplit[0] == "n" || tempNameSplit[0] == "b")
			{
				// Names must have at least three underscore-separated parts with a number in the
				// second. For example, "n_3_Chess6x6" gives num 3 and name "Chess6x6", stored as
				// levels[3] with "nChess6x6". A missing number or part throws, an index not below
				// the count throws, and a repeated index overwrites and leaves another position
				// null.
				int num = int.Parse(tempNameSplit[1]);
				string name = tempNameSplit[2];
				if(tempNameSplit[0] == "n")
					levels[num] = new Level(textAssets[i].name, "n" + name);
				if(tempNameSplit[0] == "b")
					levelsBonus[num] = new Level(textAssets[i].name, "b" + name);
			}
		}
	}
	private static void InitAchivments()
	{ 
		// The array size is fixed at 51, so adding an entry means raising this size and giving the
		// entry the next index. Each entry takes a name, an event type, a target value, a Prize
		// and a platform achievement ID.
		avialableAchivments = new Achivment[51];
		avialableAchivments[ 0] = new Achivment("Star1",	   GameEventType.starsCollect, 50,   new Prize(50,  0, 0, 1, new string[]{"bStar50"}), "ACHIEVEMENT_ID_STAR1");
		avialableAchivments[ 1] = new Achivment("Star2",	   GameEventType.starsCollect, 150,  new Prize(150, 1, 0, 0, new string[]{"bStar150"}), "ACHIEVEMENT_ID_STAR2");
		avialableAchivments[ 2] = new Achivment("Star3",	   GameEventType.starsCollect, 300,  new Prize(300, 0, 0, 0, new string[]{"bStar3001", "bStar3002", "bStar3003"}), "ACHIEVEMENT_ID_STAR3");
		avialableAchivments[ 3] = new Achivment("Queen1",	   GameEventType.queenUsage,   5,    new Prize(50,  1, 0, 0, null), "ACHIEVEMENT_ID_QUEEN1");
		avialableAchivments[ 4] = new Achivment("Queen2",	   GameEventType.queenUsage,   10,   new Prize(100, 2, 0, 0, new string[]{"bQueen2"}), "ACHIEVEMENT_ID_QUEEN2");
		avialableAchivments[ 5] = new Achivment("Queen3",	   GameEventType.queenUsage,   25,   new Prize(150, 1, 1, 1, null), "ACHIEVEMENT_ID_QUEEN3");
		avialableAchivments[ 6] = new Achivment("Wizard1",	   GameEventType.wizardUsage,  5,    new Prize(50,  0, 1, 0, null), "ACHIEVEMENT_ID_WIZARD1");
		avialableAchivments[ 7] = new Achivment("Wizard2",	   GameEventType.wizardUsage,  10,   new Prize(100, 0, 2, 0, new string[]{"bWizard2"}), "ACHIEVEMENT_ID_WIZARD2");
		avialableAchivments[ 8] = new Achivment("Wizard3",	   GameEventType.wizardUsage,  25,   new Prize(150, 1, 1, 1, null), "ACHIEVEMENT_ID_WIZARD3");
		avialableAchivments[ 9] = new Achivment("Bottle1",	   GameEventType.bottleUsage,  5,    new Prize(50,  0, 0, 1, null), "ACHIEVEMENT_ID_BOTTLE1");
		avialableAchivments[10] = new Achivment("Bottle2",	   GameEventType.bottleUsage,  10,   new Prize(100, 0, 0, 2, new string[]{"bBottle2"}), "ACHIEVEMENT_ID_BOTTLE2");
		avialableAchivments[11] = new Achivment("Bottle3",	   GameEventType.bottleUsage,  25,   new Prize(150, 1, 1, 1, null), "ACHIEVEMENT_ID_BOTTLE3");
		avialableAchivments[12] = new Achivment("SpentMoney1", GameEventType.moneySpent,   1000, new Prize(100, 0, 0, 0, new string[]{"bMoneySpent1"}), "ACHIEVEMENT_ID_SPENTMONEY1");
		avialableAchivments[13] = new Achivment("SpentMoney2", GameEventType.moneySpent,   3000, new Prize(300, 1, 1, 1, new string[]{"bMoneySpent2"}), "ACHIEVEMENT_ID_SPENTMONEY2");
		avialableAchivments[14] = new Achivment("SpentMoney3", GameEventType.moneySpent,   7000, new Prize(500, 2, 2, 2, new string[]{"bMoneySpent3"}), "ACHIEVEMENT_ID_SPENTMONEY3");
		avialableAchivments[15] = new Achivment("CompleteTutorial", GameEventType.singleEvent, 0, new Prize(0, 1, 1, 1, null), "ACHIEVEMENT_ID_COMPLETETUTORIAL");
		avialableAchivments[16] = new Achivment("Max1",		   GameEventType.singleEvent, 0, new Prize(100, 1, 0, 0, new string[]{"bMax1"}), "ACHIEVEMENT_ID_MAX1");
		avialableAchivments[17] = new Achivment("Max2",		   GameEventType.singleEvent, 0, new Prize(200, 2, 0, 0, new string[]{"bMax2"}), "ACHIEVEMENT_ID_MAX2");
		avialableAchivments[18] = new Achivment("Max3",		   GameEventType.singleEvent, 0, new Prize(300, 3, 0, 0, new string[]{"bMax3"}), "ACHIEVEMENT_ID_MAX3");
		avialableAchivments[19] = new Achivment("Killer",	   GameEventType.figureKill,  						100, new Prize(100, 1, 1, 1, null), "ACHIEVEMENT_ID_KILLER");
		avialableAchivments[20] = new Achivment("DeadByFigure",GameEventType.deadByFigure,  					   40, new Prize(100, 1, 1, 1, null), "ACHIEVEMENT_ID_DEADBYFIGURE");
		avialableAchivments[21] = new Achivment("HeartBreak",  GameEventType.heartBreak,   						   30, new Prize(100, 0, 0, 3, null), "ACHIEVEMENT_ID_HEARTBREAK");
		avialableAchivments[22] = new Achivment("CoinDrop",	   GameEventType.coinDrop,	   						  750, new Prize(150, 1, 0, 0, null), "ACHIEVEMENT_ID_COINDROP");
		avialableAchivments[23] = new Achivment("DeadEnd",	   GameEventType.deadEnd,								30, new Prize(100, 0, 2, 0, null), "ACHIEVEMENT_ID_DEADEND");
		avialableAchivments[24] = new Achivment("NoMove",	   GameEventType.singleEvent,   						90, new Prize(50,  0, 1, 1, null), "ACHIEVEMENT_ID_NOMOVE");
		avialableAchivments[25] = new Achivment("Ads1",		   GameEventType.adsWatch,		   						10, new Prize(10,  1, 1, 1, new string[]{"bAds1"}), "ACHIEVEMENT_ID_ADS1");
		avialableAchivments[26] = new Achivment("Ads2",		   GameEventType.adsWatch,		   						20, new Prize(20,  2, 2, 2, new string[]{"bAds2"}), "ACHIEVEMENT_ID_ADS2");
		avialableAchivments[27] = new Achivment("Ads3",		   GameEventType.adsWatch,		  						50, new Prize(50,  3, 3, 3, new string[]{"bAds31", "bAds32", "bAds33"}), "ACHIEVEMENT_ID_ADS3");
		avialableAchivments[28] = new Achivment("Replayer",	   GameEventType.replay,		  						50, new Prize(50,  1, 1, 1, null), "ACHIEVEMENT_ID_REPLAYER");
		avialableAchivments[29] = new Achivment("Victory",	   GameEventType.singleEvent,  							0, new Prize(0,   3, 3, 3, new string[]{"bVictory1", "bVictory2", "bVictory3", "bVictory4", "bVictory5"}), "ACHIEVEMENT_ID_VICTORY");
		avialableAchivments[30] = new Achivment("Clicker",	   GameEventType.singleEvent,  							10, new Prize(100,  1, 0, 0, null), "ACHIEVEMENT_ID_CLICKER");
		avialableAchivments[31] = new Achivment("Clouds",      GameEventType.singleEvent,   						 0, new Prize(50, 0, 0, 1, new string[]{"bClouds"}), "ACHIEVEMENT_ID_CLOUDS");
		// The target is the level's array index plus one. If the level name is not found,
		// GetLevelNum returns -1 and the target becomes 0.
		avialableAchivments[32] = new Achivment("LevelFish",   GameEventType.singleEvent,   GetLevelNum("nFishK7x7", false) + 1, new Prize(100, 0, 0, 0, new string[]{"bLevelFish"}), "ACHIEVEMENT_ID_LEVELFISH");
		avialableAchivments[33] = new Achivment("LevelLong",   GameEventType.singleEvent,   GetLevelNum("nLongSpike3x7", false) + 1, new Prize(100, 0, 0, 0, new string[]{"bLevelLong"}), "ACHIEVEMENT_ID_LEVELLONG");
		avialableAchivments[34] = new Achivment("LevelChess",  GameEventType.singleEvent,   GetLevelNum("nChess6x6", false) + 1, new Prize(100, 0, 0, 0, new string[]{"bLevelChess"}), "ACHIEVEMENT_ID_LEVELCHESS");
		avialableAchivments[35] = new Achivment("LevelCross",  GameEventType.singleEvent,   GetLevelNum("nCrossBroken7x7", false) + 1, new Prize(100, 0, 0, 0, new string[]{"bLevelCross"}), "ACHIEVEMENT_ID_LEVELCROSS");
		avialableAchivments[36] = new Achivment("LevelClassic",GameEventType.singleEvent,   GetLevelNum("nClassicQuad8x8", false) + 1, new Prize(100, 0, 0, 0, new string[]{"bLevelClassic"}), "ACHIEVEMENT_ID_LEVELCLASSIC");
		avialableAchivments[37] = new Achivment("HorseShoe1",  GameEventType.shoeCollect,   3, new Prize(50, 1, 0, 0, null), "ACHIEVEMENT_ID_HORSESHOE1");
		avialableAchivments[38] = new Achivment("HorseShoe2",  GameEventType.shoeCollect,   7, new Prize(100, 0, 1, 0, new string[]{"bHorseShoe21", "bHorseShoe22"}), "ACHIEVEMENT_ID_HORSESHOE2");
		avialableAchivments[39] = new Achivment("HorseShoe3",  GameEventType.shoeCollect,   15, new Prize(150, 1, 1, 1, new string[]{"bHorseShoe31", "bHorseShoe32", "bHorseShoe33"}), "ACHIEVEMENT_ID_HORSESHOE3");
		avialableAchivments[40] = new Achivment("BonusCollector",  GameEventType.bonusCollect,   15, new Prize(50, 0, 0, 0, new string[]{"bBonusCollector"}), "ACHIEVEMENT_ID_BONUSCOLLECTOR");
		avialableAchivments[41] = new Achivment("Launch1",  GameEventType.gameLaunch,   4320, new Prize(50, 0, 0, 1, new string[]{"bLaunch1"}), "ACHIEVEMENT_ID_LAUNCH1");
		avialableAchivments[42] = new Achivment("Launch2",  GameEventType.gameLaunch,   7200, new Prize(100, 1, 0, 0, null), "ACHIEVEMENT_ID_LAUNCH2");
		avialableAchivments[43] = new Achivment("Launch3",  GameEventType.gameLaunch,   10080, new Prize(150, 1, 1, 1, null), "ACHIEVEMENT_ID_LAUNCH3");
		avialableAchivments[44] = new Achivment("Unlocker",  GameEventType.singleEvent,   0, new Prize(300, 0, 0, 0, new string[]{"bUnlocker"}), "ACHIEVEMENT_ID_UNLOCKER");
		avialableAchivments[45] = new Achivment("Donater",  GameEventType.singleEvent,   0, new Prize(0, 1, 1, 1, new string[]{"bDonater1", "bDonater2", "bDonater3"}), "ACHIEVEMENT_ID_DONATER");
		avialableAchivments[46] = new Achivment("Destroyer",  GameEventType.destroyGround,   750, new Prize(150, 0, 3, 0, null), "ACHIEVEMENT_ID_DESTROYER");
		avialableAchivments[47] = new Achivment("TicTacToe",  GameEventType.singleEvent,   0, new Prize(100, 0, 0, 0, new string[]{"bTicTacToe"}), "ACHIEVEMENT_ID_TICTACTOE");
		avialableAchivments[48] = new Achivment("Step1",  GameEventType.step,   1500, new Prize(100, 0, 0, 0, new string[]{"bStep1"}), "ACHIEVEMENT_ID_STEP1");
		avialableAchivments[49] = new Achivment("Step2",  GameEventType.step,   3000, new Prize(150, 0, 1, 0, new string[]{"bStep2"}), "ACHIEVEMENT_ID_STEP2");
		avialableAchivments[50] = new Achivment("Step3",  GameEventType.step,   7000, new Prize(300, 1, 1, 1, new string[]{"bStep3"}), "ACHIEVEMENT_ID_STEP3");

		// Maps each achievement ID to a whole number; Add throws on a duplicate key.
		googleAchievements = new Dictionary<string, int>();
		googleAchievements.Add("ACHIEVEMENT_ID_LEVELS_3", 3);
		googleAchievements.Add("ACHIEVEMENT_ID_LEVELS_10", 10);
		googleAchievements.Add("ACHIEVEMENT_ID_LEVELS_20", 20);
		googleAchievements.Add("ACHIEVEMENT_ID_LEVELS_30", 30);
		googleAchievements.Add("ACHIEVEMENT_ID_LEVELS_40", 40);
		googleAchievements.Add("ACHIEVEMENT_ID_LEVELS_50", 50);
		googleAchievements.Add("ACHIEVEMENT_ID_LEVELS_70", 70);
		googleAchievements.Add("ACHIEVEMENT_ID_LEVELS_90", 90);
	}

	/// <summary>
	/// Each knight type gets two costs, two equal counts and two two-column tables whose row count
	/// matches those counts (3, 5 and 7).
	/// </summary>
	private static void InitKnightInfo()
	{
		knightInfo = new Dictionary<KnightType, KnightInfo>();

		knightInfo.Add(KnightType.horse,   new KnightInfo(0, 	  0, 
								  3, 3, 
						new[,]{ {0, 0}, 	  {200, 0}, {275, 1} }, 						
						new[,]{{75, 0},  {100, 0},  {150, 0} }));
		knightInfo.Add(KnightType.zebra,   new KnightInfo(1250,   3,
								  5, 5, 
						new[,]{ {0, 0}, 	  {200, 0}, {275, 1},
								{350, 2}, 	  {450, 3}},
						new[,]{{75, 0},  {100, 0},  {150, 0},
							   {225, 0}, {300, 0}	}));
		knightInfo.Add(KnightType.unicorn, new KnightInfo(2750,   6, 
								 7, 7, 
						new[,]{ {0, 0},     {200, 0},  {275, 1}, 
								 {350, 2},  {450, 3},  {550, 3},
								 {650, 3}}, 
						new[,]{{75, 0},  {100, 0},  {150, 0}, 
								 {225, 0}, {300, 0}, {375, 1},
								 {450, 1}}));
	}

	/// <summary>
	/// Writes the new slot straight to disk so creating it needs no separate save call.
	/// </summary>
	public static void CreateSlot(int slot)
	{
		save.slot[slot] = new Slot();
		SaveGame();
	}

	/// <summary>
	/// Sets the slot to null rather than removing it, so the slot's position stays in place, and
	/// persists at once.
	/// </summary>
	public static void ClearSlot(int slot)
	{
		save.slot[slot] = null;
		SaveGame();
	}

	/// <summary>
	/// A missing file gives a fresh Save. A file that fails to open or deserialize is caught, and
	/// an already loaded save is kept in memory; on the first call save is still null, so a new
	/// Save replaces it. The bad file stays on disk until the next SaveGame overwrites it.
	/// </summary>
	public static void LoadGame()
	{
		if (File.Exists (saveFileName))
		{
			try{
						BinaryFormatter bf = new BinaryFormatter ();
				using (FileStream file = File.Open (saveFileName, FileMode.Open))
					save = (Save) bf.Deserialize (file);
				}
			catch{
				if(save == null)
					save = new Save();
				}
		}
		else
			save = new Save ();
	}
	
	/// <summary>
	/// File.Create truncates or creates the file, so every call replaces the whole save with the
	/// current in-memory state.
	/// </summary>
	public static void SaveGame()
	{
		BinaryFormatter bf = new BinaryFormatter ();
		FileStream file = File.Create (saveFileName);
		bf.Serialize (file, save);
		file.Close ();
	}

	/// <summary>
	/// Loads a level's binary text asset by resource name and deserializes it as a two-dimensional
	/// string grid. Resources.Load returns null for an unknown name, which makes the bytes access
	/// throw.
	/// </summary>
	public static string[,] GetField(string level)
	{
		BinaryFormatter bf = new BinaryFormatter ();
		byte[] bytes = Resources.Load<TextAsset>(level).bytes;
		Stream stream = new MemoryStream(bytes);
		return (string[,]) bf.Deserialize (stream);
	}

	/// <summary>
	/// Linear search by name that returns the first match, or null when no achievement has that
	/// name.
	/// </summary>
	public static Achivment GetAchivment(string achivmentName)
	{
		Achivment achiv = null;
		for (int i = 0; i < avialableAchivments.Length; i++) {
			if(avialableAchivments[i].name == achivmentName) {
				achiv = avialableAchivments[i];
				break;
			}
		}
		return achiv;
	}


	/// <summary>
	/// Returns the index of the first level whose name matches in the chosen array, or -1 when none
	/// does. The index equals the number parsed from the asset name.
	/// </summary>
	public static int GetLevelNum(string levelName, bool isBonus)
	{
		int result = -1;
		Level[] levelsArray = isBonus ? levelsBonus 
									  : levels;
		for (int i = 0; i < levelsArray.Length; i++) {
			if(levelsArray[i].name == levelName) {
				result = i;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Counts only open-level keys whose first character is 'n', so bonus levels are left out; an
	/// empty key would throw on the character access.
	/// </summary>
	public static int GetOpenLevelCount(int slotNum)
	{
		int result = 0;
		foreach (var level in save.slot[slotNum].openLevelState) {
			if(level.Key[0] == 'n')
				result++;
		}
		return result;
	}
}
