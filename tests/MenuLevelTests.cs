/*
 * Drives the level menu: level pages and their star locks, the bonus list, starting a level,
 * achievements and their rewards, settings, help panels, the rating prompt and the Play Games
 * buttons. Most tests call NewGame, write slot data straight into GameData.Slot, then call Reopen
 * and read the menu. OpenLevels fills the first levels with one star count, and LevelButton reads
 * a button of the current page by zero-based index, so LevelButton(0) is the button named Level1.
 */
using UnityEngine;
using Xunit;

public class MenuLevelTests : GameTest
{
    /// <summary>
    /// Overwrites the state of levels 0 to count - 1 with the given stars; only the first passed of
    /// them are marked passed, so OpenLevels(50, 1, 49) leaves index 49 open but unpassed.
    /// </summary>
    private static void OpenLevels(int count, int stars, int passed)
    {
        for (int i = 0; i < count; i++)
        {
            GameData.Slot.openLevelState[GameData.levels[i].name] = new LevelState { starsCount = stars, isPassed = i < passed };
        }
    }

    private static ButtonLevel LevelButton(int index)
    {
        return Find<PanelLevel>().buttonLevel[index];
    }

    [Fact]
    public void LevelPagesShowStarsAndStarLocks()
    {
        NewGame();
        Assert.Equal("1 - 10", Text("textLevelNum"));
        Assert.Equal("off", Button("PanelLevel/LevelLeft"));
        Assert.Equal("off", Button("PanelLevel/Level2"));

        // With 50 open levels the menu opens on the page 41 - 50. Fifty levels at one star give 50
        // stars, below the 90 shown on Level3, so it is off; at two stars each, 100, it turns on
        // and its star text goes.
        OpenLevels(50, 1, 49);
        Reopen();
        Assert.Equal("41 - 50", Text("textLevelNum"));
        Assert.Equal("90", Text("Level3/textStar"));
        Assert.Equal("off", Button("PanelLevel/Level3"));
        Assert.Equal("off", Button("PanelLevel/Level4"));
        Assert.Equal("on", Button("PanelLevel/Level2"));
        // Passed with one star: orange sprite and second star dimmed to 0.1, while the unpassed
        // tenth button is grey.
        Assert.Same(LevelButton(1).spriteOrangeButton, LevelButton(1).imageButton.sprite);
        Assert.Equal(0.1f, LevelButton(1).imageStar2.color.r);
        Assert.Same(LevelButton(9).spriteGreyButton, LevelButton(9).imageButton.sprite);

        OpenLevels(50, 2, 49);
        Reopen();
        Assert.Equal("on", Button("PanelLevel/Level3"));
        Assert.Null(Text("Level3/textStar"));
        // At two stars the unpassed tenth button turns green with its second star lit.
        Assert.Same(LevelButton(9).spriteGreenButton, LevelButton(9).imageButton.sprite);
        Assert.Equal(1f, LevelButton(9).imageStar2.color.r);
        // Five pages right from 41 - 50 reach the last page, 91 - 96, which has six buttons, so
        // Level7 is absent and Right is off.
        Run("click LevelRight", "click LevelRight", "click LevelRight", "click LevelRight", "click LevelRight");
        Assert.Equal("91 - 96", Text("textLevelNum"));
        Assert.Equal("off", Button("PanelLevel/LevelRight"));
        Assert.Null(Button("PanelLevel/Level7"));
    }

    [Fact]
    public void BonusListShowsItsHelpOnceAndClearsTheNewBonusMarker()
    {
        NewGame();
        GameData.Slot.openLevelState["bStar50"] = new LevelState { horseShoeCount = 1 };
        GameData.Slot.eventData[GameEventType.newBonusLevelNotWatched] = 1;
        Reopen();
        PanelLevel panel = Find<PanelLevel>();
        // The new-bonus marker shows while newBonusLevelNotWatched is set; opening the bonus list
        // deletes that key and hides the marker.
        Assert.True(panel.imageAtt.gameObject.activeSelf);

        Run("click BonusLevels");
        // One button toggles between the lists, so its label now reads "Levels", and the info
        // panel appears on this first visit.
        Assert.Equal("Bonus levels", Text("textPanelHeader"));
        Assert.Equal("Levels", Text("textBonusButton"));
        Assert.StartsWith("Some achievements open bonus levels.", Text("PanelInfo/textInfo"));
        Assert.False(GameData.Slot.eventData.ContainsKey(GameEventType.newBonusLevelNotWatched));
        Assert.False(panel.imageAtt.gameObject.activeSelf);
        Assert.Equal("on", Button("PanelLevel/Level1"));
        // The horseshoe won in bStar50 is lit on the first bonus button.
        Assert.Equal(1f, LevelButton(0).imageHorseShoe.color.r);
        Assert.Equal("off", Button("PanelLevel/Level2"));

        // Toggling away and back after GotIt shows no info again, and bonusLevelInfoWatch is found
        // in the saved file.
        Run("click PanelInfo/GotIt", "click BonusLevels", "click BonusLevels");
        Assert.Null(Text("PanelInfo/textInfo"));
        GameData.LoadGame();
        Assert.True(GameData.Slot.eventData.ContainsKey(GameEventType.bonusLevelInfoWatch));
    }

    [Fact]
    public void PressingAnOpenLevelStartsIt()
    {
        NewGame();
        Host.Click("Level1");
        // The loading panel is up right after the click, and the Game scene is there only after
        // one more frame.
        Assert.True(PanelLoading.Instance.gameObject.activeSelf);
        Host.Frames(1);
        Assert.Equal("Game", Engine.SceneName);
        Assert.Equal("nTutorial0", GameData.Level.name);
    }

    [Fact]
    public void AnUnlockedAchievementPopsUpOnceAndItsRewardIsTaken()
    {
        NewGame();
        // The achievement is added with value 0; after a short wait the popup shows, the unlock is
        // reported with 100, and the saved value is 1. GetReward later moves it to 2, so the value
        // goes 0, 1, 2 across unlock, popup and reward.
        GameData.Slot.unlockedAchivments.Add("TicTacToe", 0);
        string printed = Output("wait 0.1");
        Assert.Equal("Unlocked", Text("PanelAchivmentUnlocked/textUnlocked"));
        Assert.Contains("achievement ACHIEVEMENT_ID_TICTACTOE 100", printed);
        GameData.LoadGame();
        Assert.Equal(1, GameData.Slot.unlockedAchivments["TicTacToe"]);

        Run("wait 3", "click Achievements", "click PanelInfo/GotIt");
        Assert.Null(Text("PanelAchivmentUnlocked/textUnlocked"));
        Assert.Equal("Superstar", Text("PanelAchivments/textName"));
        // Six clicks right reach the last page, which has fewer than four achievement buttons; one
        // page back holds Achivment8, the tic-tac-toe one.
        for (int page = 1; page < 7; page++)
        {
            Run("click PanelAchivments/LevelRight");
        }
        Assert.Equal("off", Button("PanelAchivments/LevelRight"));
        Assert.Null(Button("PanelAchivments/Achivment4"));
        Run("click PanelAchivments/LevelLeft", "click Achivment8");
        Assert.Equal("Find tic-tac-toe game", Text("PanelAchivments/textDescription"));
        // Taking the reward pays 100 coins, opens bTicTacToe, sets the new-bonus marker again and
        // removes the GetReward button.
        Run("click GetReward");
        Assert.Equal(2, GameData.Slot.unlockedAchivments["TicTacToe"]);
        Assert.Equal(100, GameData.Slot.items[ItemType.coin]);
        Assert.True(GameData.Slot.openLevelState.ContainsKey("bTicTacToe"));
        Assert.True(GameData.Slot.eventData.ContainsKey(GameEventType.newBonusLevelNotWatched));
        Assert.Equal("+100", Text("PanelAchivmentReward/textCoin"));
        Assert.Equal("42", Text("PanelAchivmentReward/TextLevel1"));
        Assert.Equal("100", Text("PanelStarCoin/textCoin"));
        Assert.Null(Button("GetReward"));
    }

    [Fact]
    public void SettingsSwitchMusicAndSoundAndKeepTheChoice()
    {
        NewGame();
        Assert.True(Music.Instance.audioSource.isPlaying);
        Run("click Settings", "click PanelMenuSettings/Music");
        Assert.False(Music.Instance.audioSource.isPlaying);
        Assert.True(Find<PanelMenuSettings>().imageMusicOff.gameObject.activeSelf);
        Run("click PanelMenuSettings/Sound", "click PanelMenuSettings/Close");
        // The menu sound is stopped by hand so the next check shows that clicking Levels with
        // sound off starts nothing.
        MenuSound.Instance.audioSource.Stop();
        Run("click Levels");
        Assert.False(MenuSound.Instance.audioSource.isPlaying);
        GameData.LoadGame();
        // Both choices are read back from the saved file, and going Home leaves the music off.
        Assert.False(GameData.save.musicOn);
        Assert.False(GameData.save.soundOn);
        Run("click Home");
        Assert.False(Music.Instance.audioSource.isPlaying);
    }

    [Fact]
    public void HelpBookScoreInfoAndFirstVisitHelp()
    {
        NewGame();
        Run("click HelpBook");
        // The help book has 17 pages; Previous is missing on the first and Next on the last.
        Assert.Equal("Tutorial 1/17", Text("textTutorial"));
        Assert.Equal("Collect all coins from the field!", Text("PanelHelpBook/textMessage"));
        Assert.Null(Button("PanelHelpBook/Previous"));
        for (int page = 1; page < 17; page++)
        {
            Run("click PanelHelpBook/Next");
        }
        Assert.Equal("Tutorial 17/17", Text("textTutorial"));
        Assert.StartsWith("Left-bottom button makes figures transparent", Text("PanelHelpBook/textMessage"));
        Assert.Null(Button("PanelHelpBook/Next"));
        Run("click PanelHelpBook/Previous");
        Assert.Equal("Tutorial 16/17", Text("textTutorial"));
        Run("click PanelHelpBook/Close", "click ScoreInfo");
        Assert.StartsWith("Points are given for passing each level.", Text("PanelScoreInfo/textInfo"));
        Run("click PanelScoreInfo/GotIt", "click Shop");
        // The shop shows its info only on the first visit; Achievements then shows its own
        // first-visit info.
        Assert.StartsWith("You can upgrade your knight", Text("PanelInfo/textInfo"));
        Run("click PanelInfo/GotIt", "click Levels", "click Shop");
        Assert.Null(Text("PanelInfo/textInfo"));
        Run("click Achievements");
        Assert.StartsWith("Your achievements are here.", Text("PanelInfo/textInfo"));
    }

    [Fact]
    public void RatingPromptAppearsOnTheRatingLevels()
    {
        NewGame();
        OpenLevels(26, 3, 26);
        Reopen();
        // Twenty-six passed levels bring the rating prompt; Later stores 25 under gameRateShow and
        // the prompt stays away on Reopen.
        Assert.Equal("Rate Knight's Tour", Text("PanelMark/textTitle"));
        Run("click Later");
        Assert.Equal(25, GameData.Slot.eventData[GameEventType.gameRateShow]);
        Reopen();
        Assert.Null(Text("PanelMark/textTitle"));
        OpenLevels(36, 3, 36);
        Reopen();
        // At 36 levels the prompt returns; Rate prints the market link and records gameRate, and
        // after that even all 96 levels bring no prompt.
        string printed = Output("click PanelMark/Rate");
        Assert.Contains("open market://details?id=", printed);
        Assert.True(GameData.Slot.eventData.ContainsKey(GameEventType.gameRate));
        OpenLevels(96, 3, 96);
        Reopen();
        Assert.Null(Text("PanelMark/textTitle"));
    }

    [Fact]
    public void RatingNoRecordsTheAnswer()
    {
        NewGame();
        // Twenty-six open levels with no stars and none passed still bring the prompt, and No
        // records gameRate too.
        OpenLevels(26, 0, 0);
        Reopen();
        Run("click PanelMark/No");
        Assert.True(GameData.Slot.eventData.ContainsKey(GameEventType.gameRate));
    }

    [Fact]
    public void HomeBackKeyLeaderboardAndSignedInButtons()
    {
        NewGame();
        GameData.Slot.eventData[GameEventType.score] = 321;
        // Entering the slot submits the stored score of 321 to the leaderboard.
        string printed = Output("click Home", "click Start", "click Slot1");
        Assert.Contains("score YOUR_LEADERBOARD_ID 321", printed);
        Assert.Equal("on", Button("GooglePlayAchievements"));
        Assert.Contains("achievements opened", Output("click GooglePlayAchievements"));
        Assert.Contains("leaderboard opened", Output("click GooglePlayLeaderBoard"));
        // Escape first closes the settings panel and stays in MenuLevel; after sign-out both Play
        // Games buttons turn off, and a second Escape goes back to MenuMain.
        Run("click Settings", "key Escape");
        Assert.Null(Text("PanelMenuSettings/textSettings"));
        Assert.Equal("MenuLevel", Engine.SceneName);
        GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
        Run("wait 0.1");
        Assert.Equal("off", Button("GooglePlayAchievements"));
        Assert.Equal("off", Button("GooglePlayLeaderBoard"));
        Run("key Escape");
        Assert.Equal("MenuMain", Engine.SceneName);
    }
}
