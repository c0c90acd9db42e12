/*
 * Covers the main menu and slot screen: starting a game, the menu language, picking, timing and
 * clearing save slots, credits and the back key, and the Google Play sign-in button. One test runs
 * the test assembly again as a child process to see the menu under a Russian locale.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuMainTests : GameTest
{
    [Fact]
    public void StartShowsTheMenuAndReachesAPlayableLevel()
    {
        Assert.Equal("MenuMain", Engine.SceneName);
        Assert.Equal("on", Button("Start"));
        Assert.Equal("on", Button("Exit"));
        Run("click Start");
        Assert.Equal("MenuLevel", Engine.SceneName);
        Assert.Equal("on", Button("PanelLevel/Level1"));
        // Level1 is started, Skip is pressed, and one tap on x:2 y:1 collects the first coin.
        Run("click Level1", "click Skip", "tap Cell x:2 y:1");
        Assert.Equal("1", Text("PanelGameCoin/textCoin"));
    }

    [Fact]
    public void MenuSpeaksTheSystemLanguage()
    {
        Assert.Equal("Start", Text("MenuMain/startText"));
        Assert.Contains("sprite MenuMain/LogoEnglish: LogoEnglish at (540.00, 960.00)", Host.Show());

        // The language follows the process environment, so a child process runs the same assembly
        // with LANG set to Russian and GAME_DATA_DIR pointing at a newly created temp directory.
        ProcessStartInfo start = new ProcessStartInfo("dotnet", typeof(Host).Assembly.Location)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        start.Environment["LANG"] = "ru_RU.UTF-8";
        start.Environment["GAME_DATA_DIR"] = Directory.CreateTempSubdirectory().FullName;
        using Process process = Process.Start(start);
        process.StandardInput.WriteLine("show");
        // Closing standard input ends the command list after "show"; ReadToEnd then returns once
        // the child closes its output.
        process.StandardInput.Close();
        string shown = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        Assert.Contains("text MenuMain/startText: Старт", shown);
        Assert.Contains("text MenuMain/exitText: Выход", shown);
        Assert.Contains("sprite MenuMain/LogoRussian", shown);
        Assert.DoesNotContain("LogoEnglish", shown);
    }

    [Fact]
    public void PickingASlotRecordsTheLaunchAndOpensTheTutorials()
    {
        NewGame();
        Assert.Equal(0, GameData.slotSelected);
        Assert.True(GameData.Slot.openLevelState.ContainsKey("nTutorial0"));
        Run("click Home", "click Start");
        Assert.Equal("Slot 1       Level: 1", Text("Slot1/textSlot"));
        // 288 is three stars for each of the 96 levels.
        Assert.Equal("0/288", Text("Slot1/textStars"));
        Assert.Equal("New Game", Text("Slot2/textNewGame"));

        GameData.save.slot[0].openLevelState.Add("nTutorialBonus", new LevelState());
        // A launch 90.5 minutes back is expected to store 90, the whole minutes, in gameLaunch;
        // with nTutorialBonus added, entering the slot also opens nTutorial5W and saves
        // nTutorial5B.
        GameData.save.slot[0].gameLaunchDateTime = DateTime.Now.AddMinutes(-90.5);
        Run("click Slot1");
        Assert.Equal("MenuLevel", Engine.SceneName);
        Assert.Equal(90, GameData.Slot.eventData[GameEventType.gameLaunch]);
        Assert.True(GameData.Slot.openLevelState.ContainsKey("nTutorial5W"));
        GameData.LoadGame();
        Assert.True(GameData.save.slot[0].openLevelState.ContainsKey("nTutorial5B"));
    }

    [Fact]
    public void ALaunchAfterMoreThan25HoursStartsTheCountAgain()
    {
        NewGame();
        GameData.Slot.eventData[GameEventType.gameLaunch] = 500;
        // Twenty-six hours since the last launch reset the counter from 500 to 0.
        GameData.Slot.gameLaunchDateTime = DateTime.Now.AddHours(-26);
        Run("click Home", "click Start", "click Slot1");
        Assert.Equal(0, GameData.Slot.eventData[GameEventType.gameLaunch]);
    }

    [Fact]
    public void ClearingASlotAsksFirst()
    {
        NewGame();
        Run("click Home", "click Start", "click Slot1/Clear");
        Assert.Equal("Are you sure?", Text("Slot1/textDelete"));
        // While the delete question is open the slot button is off; Cancel keeps the slot, and OK
        // empties it in the saved file as well.
        Assert.Equal("off", Button("PanelSlot/Slot1"));
        Run("click Slot1/Cancel");
        Assert.NotNull(GameData.save.slot[0]);
        Run("click Slot1/Clear", "click Slot1/OK");
        Assert.Equal("New Game", Text("Slot1/textNewGame"));
        GameData.LoadGame();
        Assert.Null(GameData.save.slot[0]);
    }

    [Fact]
    public void CreditsOpenAndCloseAndTheBackKeyEnds()
    {
        Run("click Credits");
        Assert.Equal("Authors", Text("PanelCredits/textHeader"));
        Run("click PanelCredits/Close");
        Assert.Null(Text("PanelCredits/textHeader"));
        // Escape closes credits without quitting, and only a second Escape requests quit;
        // Host.Start brings the menu back for the Exit check.
        Run("click Credits", "key Escape");
        Assert.Null(Text("PanelCredits/textHeader"));
        Assert.False(Application.quitRequested);
        Run("key Escape");
        Assert.True(Application.quitRequested);
        Host.Start();
        Run("click Exit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void GooglePlayButtonSignsInAndOut()
    {
        // The player starts signed in, and each click on the button flips the sign-in state and
        // its sprite.
        ButtonGooglePlay button = Find<ButtonGooglePlay>();
        Assert.True(Social.localUser.authenticated);
        Assert.Same(button.spriteOK, button.imageButton.sprite);
        Run("click GooglePlay");
        Assert.False(Social.localUser.authenticated);
        Assert.Same(button.spriteNotOK, button.imageButton.sprite);
        Run("click GooglePlay");
        Assert.True(Social.localUser.authenticated);
    }
}
