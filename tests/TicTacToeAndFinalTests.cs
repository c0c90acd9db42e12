/*
 * Drives the hidden tic-tac-toe minigame and the final screen through scripted clicks, scene
 * checks and direct board setups. Board writes nine cell states into the scene's PanelTicTacToe so
 * NextMove and IsEnd can be checked on chosen positions, with 1 as the player and -1 as the
 * computer, per the end messages asserted. Every tic-tac-toe test opens the minigame with NewGame
 * and a click on TicTacToeHidden first.
 */
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class TicTacToeAndFinalTests : GameTest
{
    /// <summary>
    /// Takes states in cell order 0 to 8; fewer than nine values throws an index error.
    /// </summary>
    private static PanelTicTacToe Board(params int[] states)
    {
        PanelTicTacToe panel = Find<PanelTicTacToe>();
        for (int i = 0; i < 9; i++)
        {
            panel.cells[i].State = states[i];
        }
        return panel;
    }

    [Fact]
    public void TicTacToeIsPlayedToThreeRoundsForCoins()
    {
        NewGame();
        GameData.Slot.items[ItemType.coin] = 5;
        Run("click TicTacToeHidden");
        Assert.Equal("TicTacToe", Engine.SceneName);
        Assert.Equal(0, GameData.Slot.unlockedAchivments["TicTacToe"]);
        PanelTicTacToe panel = Find<PanelTicTacToe>();
        Assert.Equal("off", Button("Cell1"));
        // Each pass presses Start when it is on, else clicks the first empty cell, Cell1 to Cell9
        // mapping to cells[0] to cells[8].
        while (Text("PanelEndGame/textMessage") == null)
        {
            string free = Enumerable.Range(1, 9).Select(i => "Cell" + i).FirstOrDefault(cell => panel.cells[int.Parse(cell.Substring(4)) - 1].State == 0);
            Run(Button("PanelTicTacToe/Start") == "on" ? "click PanelTicTacToe/Start" : "click " + free);
        }
        bool won = Text("PanelEndGame/textMessage") == "Victory!";
        Assert.Equal(won ? "+10" : "-10", Text("PanelEndGame/textCoin"));
        // Reloading the slot checks that the coin change was saved: 5 + 10 = 15 on a win, 0 after
        // a loss.
        GameData.LoadGame();
        Assert.Equal(won ? 15 : 0, GameData.Slot.items[ItemType.coin]);
        Assert.Equal("3", won ? Text("textScoreKnight") : Text("textScoreEnemy"));

        Run("click PanelEndGame/OK");
        Assert.Equal("0", Text("textScoreKnight"));
        Assert.Equal("0", Text("textScoreEnemy"));
        Assert.Equal("Press 'Start' button!", Text("textMessage"));
        Run("click PanelTicTacToe/Menu");
        Assert.Equal("MenuLevel", Engine.SceneName);
        Assert.Equal("on", Button("MenuLevel/TicTacToe"));
        Assert.Null(Button("MenuLevel/TicTacToeHidden"));
    }

    [Fact]
    public void TheComputerCompletesItsLineElseBlocksElsePlaysAFreeCell()
    {
        NewGame();
        Run("click TicTacToeHidden");
        // -1 holds cells 0 and 1, so cell 2 completes its row before 1's threat at cell 5 is
        // blocked.
        Assert.Equal(2, Board(-1, -1, 0, 1, 1, 0, 0, 0, 0).NextMove());
        // -1 has no line to finish, so it blocks 1's cells 3 and 4 at cell 5.
        Assert.Equal(5, Board(-1, 0, 0, 1, 1, 0, 0, 0, -1).NextMove());
        Assert.Equal(6, Board(0, 0, -1, 0, -1, 0, 0, 1, 1).NextMove());
        // With no two-in-a-line for either side, NextMove is expected to give -1.
        Assert.Equal(-1, Board(-1, 1, 0, 0, 0, 0, 0, 0, 0).NextMove());
        Assert.True(Board(-1, 1, -1, -1, 1, 1, 1, -1, 1).IsEnd());
        Assert.Equal("Drawn game!", Text("textMessage"));
        Assert.True(Board(1, 0, 0, 0, 1, 0, 0, 0, 1).IsEnd());
        Assert.Equal("You win!", Text("textMessage"));
    }

    [Fact]
    public void AMenuAfterALostRoundShowsAnAd()
    {
        NewGame();
        Run("click TicTacToeHidden");
        Board(-1, -1, -1, 1, 1, 0, 0, 0, 0).IsEnd();
        Assert.Equal("You lose!", Text("textMessage"));
        // Sets the last ad time to the earliest possible date.
        GameData.dateTimeAdsWatch = System.DateTime.MinValue;
        Assert.Contains("interstitial", Output("click PanelTicTacToe/Menu"));
    }

    [Fact]
    public void WinningTheLastLevelLeadsToTheFinalScreen()
    {
        Play(95, stars: 3);
        Tap(2, 1);
        Run("wait 5", "click PanelWin(Clone)/Next");
        Assert.Equal("Final", Engine.SceneName);
        Assert.Equal("All levels completed!", Text("textTitle"));
        Assert.StartsWith("Congratulations!", Text("textDescription"));
        Assert.True(GameData.Slot.unlockedAchivments.ContainsKey("Victory"));
        // A real 2.1 second sleep, then a short engine wait, is what the test relies on before at
        // least one salute particle system has emitted.
        Thread.Sleep(2100);
        Run("wait 0.1");
        Assert.Contains(Find<PanelFinal>().particleSalut, p => p.particle.emitted > 0);
        Run("click PanelFinal/Menu");
        Assert.Equal("MenuLevel", Engine.SceneName);
    }
}
