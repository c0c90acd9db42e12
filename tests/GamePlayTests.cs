/*
 * Plays whole scenarios through the host's typed commands and checks what the game shows and
 * saves: the queen, wizard and bottle bonuses, the zebra and unicorn abilities, tutorials, in-game
 * settings, achievements, camera gestures, and progress carried across two separate runs of the
 * program. Each test sets up its slot with the base class's NewGame, Play or the local Give. It
 * then taps cells given as x, y and reads the result back from GameData.Slot, the scene's objects
 * or the texts and buttons the host lists. A second Play in one test reopens the level menu on the
 * same slot and starts another level there.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GamePlayTests : GameTest
{
    /// <summary>
    /// Play, called after this, restarts the host on the same slot, so these counts stay in
    /// GameData.Slot and show in the level, as the "1" on Queen/textValue checks.
    /// </summary>
    private static void Give(int queen, int wizard, int bottle)
    {
        NewGame();
        GameData.Slot.items[ItemType.queen] = queen;
        GameData.Slot.items[ItemType.wizard] = wizard;
        GameData.Slot.items[ItemType.bottle] = bottle;
    }

    [Fact]
    public void TheQueenMovesOnceWhenOnlyABonusCanGoOn()
    {
        Give(1, 1, 0);
        Game game = Play(13);
        Assert.Equal("1", Text("Queen/textValue"));
        // By the next assert, these taps leave no plain move open while bonuses remain, which
        // makes both bonus buttons blink.
        Tap(1, 2, 0, 0, 1, 2, 0, 0);
        Assert.Equal("No more moves, but you have bonuses", Text("PanelMessage/text"));
        Assert.True(game.buttonQueen.isBlinking);
        Assert.True(game.buttonWizard.isBlinking);
        // The queen lets the knight land on (2,0), a cell the earlier taps did not reach, and
        // using it stops the blinking and spends it.
        Run("click Game/Queen", "tap Cell x:2 y:0");
        Assert.Same(Cell(2, 0), game.level.knight.ground);
        Assert.False(game.buttonQueen.isBlinking);
        Assert.Equal("0", Text("Queen/textValue"));
        Assert.Equal(1, game.bonusUseCount);
        // Reloading from disk proves that the spent queen and its usage count were written to the
        // save, not only held in memory.
        GameData.LoadGame();
        Assert.Equal(0, GameData.Slot.items[ItemType.queen]);
        Assert.Equal(1, GameData.Slot.eventData[GameEventType.queenUsage]);
    }

    [Fact]
    public void TheBottleHealsAndTheWizardMendsAGround()
    {
        Give(0, 1, 1);
        Game game = Play(3, health: 3);
        // These taps cost two health, from 3 to 1, and break the ground at (1,2), as the later
        // wizard step shows.
        Tap(1, 2, 2, 0, 1, 2, 2, 0);
        Assert.Equal(1, game.level.knight.health);
        Run("click Game/Bottle");
        Assert.Equal(2, game.level.knight.health);
        // The second heart (index 1) is checked because the bottle brings health from 1 to 2.
        Assert.Equal(1f, game.panelHeart.transform.ElementAt(1).GetComponent<UnityEngine.UI.Image>().color.r);
        Assert.Equal(0, GameData.Slot.items[ItemType.bottle]);
        Assert.Equal(1, GameData.Slot.eventData[GameEventType.bottleUsage]);

        // The wizard, aimed at (1,2), sets that breakable ground back to normal, and only after
        // that can the knight land there.
        Run("click Game/Wizard", "tap Cell x:1 y:2");
        Assert.Equal(GroundState.normal, ((BreakableGround)Cell(1, 2)).State);
        Assert.Equal(0, GameData.Slot.items[ItemType.wizard]);
        Assert.Equal(1, GameData.Slot.eventData[GameEventType.wizardUsage]);
        Tap(1, 2);
        Assert.Same(Cell(1, 2), game.level.knight.ground);
    }

    [Fact]
    public void ZebraGlassesShowHiddenSpikesAndHideTheRest()
    {
        NewGame();
        GameData.Slot.knightType = KnightType.zebra;
        Game game = Play(3, health: 2);
        // A zebra knight has the glasses button and no fire-eyes button.
        Assert.Null(Button("Game/FireEyes"));
        Run("click Game/Glasses");
        // With the glasses on, the spike at (2,0) shows at half alpha, while the coin at (1,2) and
        // the knight are hidden.
        Assert.True(Cell(2, 0).spike.gameObject.activeSelf);
        Assert.Equal(0.5f, Cell(2, 0).spike.spriteRenderer.color.a);
        Assert.False(Cell(1, 2).coin.gameObject.activeSelf);
        Assert.False(game.level.knight.gameObject.activeSelf);
        // A tap while the glasses are on leaves the knight on (0,0); the same tap after they are
        // off moves it.
        Tap(1, 2);
        Assert.Same(Cell(0, 0), game.level.knight.ground);
        Run("click Game/Glasses");
        Assert.False(Cell(2, 0).spike.gameObject.activeSelf);
        Assert.True(Cell(1, 2).coin.gameObject.activeSelf);
        Tap(1, 2);
        Assert.Same(Cell(1, 2), game.level.knight.ground);
    }

    [Fact]
    public void UnicornFireEyesTakeOneCellsCoinsOnceAndFiguresTurnSeeThrough()
    {
        NewGame();
        GameData.Slot.knightType = KnightType.unicorn;
        Game game = Play(1, health: 3);
        Assert.Equal("on", Button("Game/FireEyes"));
        // Fire eyes aimed at (3,1) collect that cell's coins (2) without moving the knight, and
        // the button then shows off, so they serve once.
        Run("click Game/FireEyes", "tap Cell x:3 y:1");
        Assert.Equal("2", Text("PanelGameCoin/textCoin"));
        Assert.Same(Cell(0, 0), game.level.knight.ground);
        Assert.Equal("off", Button("Game/FireEyes"));
        Assert.Equal(1, game.bonusUseCount);

        // The second Play reuses the unicorn slot to check that Transparent halves the alpha of
        // the figure at (3,2) and its shadow, and that a second click restores it.
        game = Play(8, health: 3);
        Run("click Game/Transparent");
        Assert.Equal(0.5f, Cell(3, 2).figure.spriteRenderer.color.a);
        Assert.Equal(0.5f, Cell(3, 2).figure.shadow.color.a);
        Run("click Game/Transparent");
        Assert.Equal(1f, Cell(3, 2).figure.spriteRenderer.color.a);
    }

    [Fact]
    public void TutorialPagesStepAndTheRookTutorialCompletesTheTutorial()
    {
        NewGame();
        // Opening nTutorial1 by name and rebuilding the menu makes Level2 clickable; starting it
        // this way, unlike Play, keeps its tutorial pages up.
        GameData.Slot.openLevelState["nTutorial1"] = new LevelState();
        Reopen();
        Run("click PanelLevel/Level2");
        Game game = Find<Game>();
        Assert.Equal("Tutorial 1/3", Text("textTutorial"));
        Assert.Null(Button("PanelTutorial(Clone)/Previous"));
        Run("click PanelTutorial(Clone)/Next", "click PanelTutorial(Clone)/Next");
        Assert.Equal("Tutorial 3/3", Text("textTutorial"));
        Assert.Equal("Go", Text("textNext"));
        Run("click PanelTutorial(Clone)/Previous");
        Assert.Equal("Tutorial 2/3", Text("textTutorial"));
        // While the pages are up, the game takes no taps.
        Assert.False(game.isClickAllowed);
        Run("click PanelTutorial(Clone)/Next", "click PanelTutorial(Clone)/Next");
        // Next on the last page, labelled Go, closes the panel, and taps move the knight again.
        Assert.Null(Text("textTutorial"));
        Tap(1, 2);
        Assert.Same(Cell(1, 2), game.level.knight.ground);

        // Winning level 11 with these three taps unlocks CompleteTutorial.
        Play(11);
        Tap(1, 2, 3, 1, 1, 0);
        Assert.True(GameData.Slot.unlockedAchivments.ContainsKey("CompleteTutorial"));
    }

    [Fact]
    public void BonusTutorialsAreWonWithTheirBonusWhateverTheSlotHolds()
    {
        // No Give here, so the slot holds no bonuses of its own; these levels still let their
        // bonus be used.
        Play(5);
        Assert.True(Find<Game>().panelMessage.gameObject.activeSelf);
        Run("click Game/Queen", "tap Cell x:2 y:0");
        Assert.True(GameData.Slot.openLevelState["nTutorial5Q"].isPassed);

        Play(6);
        Run("click Game/Wizard");
        Tap(1, 2, 1, 2);
        Assert.True(GameData.Slot.openLevelState["nTutorial5W"].isPassed);

        Game game = Play(7);
        // Play set health 1, yet the knight starts with 3, so this level fixes its own health.
        Assert.Equal(3, game.level.knight.health);
        Tap(1, 2, 0, 0, 1, 2);
        Assert.Equal(2, game.level.knight.health);
        Run("click Game/Bottle");
        Assert.Equal(3, game.level.knight.health);
        Tap(2, 0);
        Assert.Equal(3, GameData.Slot.openLevelState["nTutorial5B"].starsCount);

        Play(4);
        Run("click Game/Queen", "tap Cell x:2 y:0", "click Game/Wizard", "tap Cell x:1 y:2");
        Tap(1, 2);
        Assert.True(GameData.Slot.openLevelState["nTutorialBonus"].isPassed);
        // The bonuses used in nTutorialBonus leave the slot's counts at 0 and log no queenUsage
        // event.
        Assert.Equal(0, GameData.Slot.items[ItemType.queen]);
        Assert.Equal(0, GameData.Slot.items[ItemType.wizard]);
        Assert.False(GameData.Slot.eventData.ContainsKey(GameEventType.queenUsage));
    }

    [Fact]
    public void InGameSettingsPauseThePlayAndLeadAway()
    {
        Game game = Play(0);
        // Escape opens the in-game settings, which block taps until Close.
        Run("key Escape");
        Assert.Equal("Settings", Text("PanelGameSettings/textSettings"));
        Assert.False(game.isClickAllowed);
        Run("click PanelGameSettings/Music", "click PanelGameSettings/Sound");
        Assert.False(GameData.save.musicOn);
        Assert.False(Music.Instance.audioSource.isPlaying);
        Assert.False(GameData.save.soundOn);
        Run("click PanelGameSettings/Close");
        Assert.True(game.isClickAllowed);
        // Replay counts one replay event and restarts the level at its first tutorial page, which
        // Skip then dismisses.
        Run("click Game/Settings", "click PanelGameSettings/Replay");
        Assert.Equal(1, GameData.Slot.eventData[GameEventType.replay]);
        Assert.Equal("Tutorial 1/2", Text("textTutorial"));
        Run("click Skip");
        Run("click Game/Settings", "click PanelGameSettings/Menu");
        Assert.Equal("MenuLevel", Engine.SceneName);
    }

    [Fact]
    public void CloudsQuickTapsAndTheWaitEarnAchievements()
    {
        Game game = Play(0);
        foreach (string cloud in new[] { "Cloud1", "Cloud2", "Cloud3" })
        {
            // Three taps on each of the three clouds unlock Clouds.
            Run("tap " + cloud, "tap " + cloud, "tap " + cloud);
        }
        Assert.True(GameData.Slot.unlockedAchivments.ContainsKey("Clouds"));
        // Ten taps on the knight are not enough; the eleventh unlocks Clicker.
        for (int i = 0; i < 10; i++)
        {
            Run("tap Knight");
        }
        Assert.False(GameData.Slot.unlockedAchivments.ContainsKey("Clicker"));
        Run("tap Knight");
        Assert.True(GameData.Slot.unlockedAchivments.ContainsKey("Clicker"));
        // The private timeDontMove is set 91 s into the past by reflection, so the next move
        // follows that long a wait and earns NoMove.
        typeof(Game).GetField("timeDontMove", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(game, DateTime.Now.AddSeconds(-91));
        Tap(2, 1);
        Assert.True(GameData.Slot.unlockedAchivments.ContainsKey("NoMove"));
    }

    [Fact]
    public void AThreeStarWinOfANamedLevelAndTheOpenLevelsAreRewarded()
    {
        // Play(20) opens levels 0 to 20, that is 21 levels. The printed output of the winning tap
        // must report the 20-levels achievement at 100 and none for 30.
        Play(20);
        Tap(1, 2, 2, 4);
        string printed = Output("tap Cell x:3 y:6");
        Assert.True(GameData.Slot.unlockedAchivments.ContainsKey("LevelFish"));
        Assert.Contains("achievement ACHIEVEMENT_ID_LEVELS_20 100", printed);
        Assert.DoesNotContain("ACHIEVEMENT_ID_LEVELS_30", printed);
    }

    [Fact]
    public void OneFingerDragsTheCameraAndTwoZoom()
    {
        Play(0);
        Assert.Equal(5.4f, Camera.main.orthographicSize);
        // A 1000-pixel drag or pinch ends at a fixed value (-2, 4 or 7.5), while the small
        // gestures move by part of a unit and are checked to three decimals.
        Run("drag 1000 0");
        Assert.Equal(-2f, Camera.main.transform.position.x);
        Run("drag 0 -30");
        Assert.Equal(0.6f, Camera.main.transform.position.y, 3);
        Run("pinch 1000");
        Assert.Equal(4f, Camera.main.orthographicSize);
        Run("pinch -50");
        Assert.Equal(5f, Camera.main.orthographicSize, 3);
        Run("pinch -1000");
        Assert.Equal(7.5f, Camera.main.orthographicSize);
    }

    [Fact]
    public void ProgressLastsFromOneRunToTheNext()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        // The built program runs as a separate dotnet process with its own GAME_DATA_DIR and reads
        // its commands from standard input, so everything checked below must have survived that
        // process's exit.
        ProcessStartInfo start = new ProcessStartInfo("dotnet", typeof(Host).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true };
        start.Environment["GAME_DATA_DIR"] = folder;
        using (Process process = Process.Start(start))
        {
            process.StandardInput.Write("click Start\nclick Level1\nclick Skip\ntap Cell x:2 y:1\nwait 5\nclick PanelWin(Clone)/Menu\n"
                + "click TicTacToeHidden\nclick PanelTicTacToe/Menu\nclick Settings\nclick PanelMenuSettings/Music\nquit\n");
            process.StandardInput.Close();
            // All output is read before WaitForExit, so the child cannot block on a full output
            // pipe.
            process.StandardOutput.ReadToEnd();
            process.WaitForExit();
        }
        // saveFileName is static and shared with other tests, so it points at the child's save
        // only inside try and is restored in finally.
        string saveFileName = GameData.saveFileName;
        try
        {
            GameData.saveFileName = Path.Combine(folder, "knightSave.binary");
            GameData.LoadGame();
            Host.Start();
            Run("click Start");
            // The one level won in the child, with 3 stars, shows as Level 2 reached and 3 of 288
            // stars.
            Assert.Equal("Slot 1       Level: 2", Text("Slot1/textSlot"));
            Assert.Equal("3/288", Text("Slot1/textStars"));
            Run("click Slot1");
            Assert.Equal(21, GameData.Slot.items[ItemType.coin]);
            // This achievement follows from the child's click on TicTacToeHidden.
            Assert.True(GameData.Slot.unlockedAchivments.ContainsKey("TicTacToe"));
            // The music was switched off in the child's menu settings and is still off after
            // loading.
            Assert.False(Music.Instance.audioSource.isPlaying);
            Assert.Equal("on", Button("PanelLevel/Level2"));
        }
        finally
        {
            GameData.saveFileName = saveFileName;
        }
    }
}
