/*
 * Plays levels through the shared GameTest helpers and checks the game scene: knight moves,
 * breakable and stone ground, spikes, shields, chess figures, and the win and lose panels with
 * their buttons. Each test starts a level with Play(index), moves the knight with Tap, whose
 * arguments are read as x, y pairs, and lets time pass with Run("wait n") so that panels appear.
 * Results are read from scene objects and UI texts, from the event counters in
 * GameData.Slot.eventData, and, after GameData.LoadGame, from the save file.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : GameTest
{
    [Fact]
    public void KnightMovesBreaksGrassAndIsHurtByRisenSpikes()
    {
        // Level index 3 with the knight given three hearts, so the coin counter starts at "0" and
        // the heart panel holds three children.
        Game game = Play(3, health: 3);
        Assert.Equal("0", Text("PanelGameCoin/textCoin"));
        Assert.Equal(3, game.panelHeart.transform.Count());
        // Tapping the knight lights the possible-move marker only on cells a knight's L-shaped
        // move can reach: (1, 2) and (2, 1) light and (1, 0) stays dark.
        Run("tap Knight");
        Assert.True(Cell(1, 2).posibleMove.gameObject.activeSelf);
        Assert.True(Cell(2, 1).posibleMove.gameObject.activeSelf);
        Assert.False(Cell(1, 0).posibleMove.gameObject.activeSelf);

        // Landing on (1, 2) picks up its coins, raising the counter to 2, and sets that breakable
        // ground to passed.
        Tap(1, 2);
        Assert.Same(Cell(1, 2), game.level.knight.ground);
        Assert.Equal("2", Text("PanelGameCoin/textCoin"));
        Assert.Equal(GroundState.passed, ((BreakableGround)Cell(1, 2)).State);
        Assert.Null(Cell(1, 2).coin);
        // The first visit to (2, 0) costs no heart because its spike is still down; the spike is
        // up once the knight has moved away.
        Tap(2, 0);
        Assert.Equal(3, game.level.knight.health);
        Assert.True(Cell(2, 0).spike.IsActive == false);
        // A second landing on (1, 2) moves its ground on to prebroken.
        Tap(1, 2);
        Assert.True(Cell(2, 0).spike.gameObject.activeSelf);
        Assert.Equal(GroundState.prebroken, ((BreakableGround)Cell(1, 2)).State);
        // Stepping onto the risen spike costs two hearts, 3 to 1, and leaving the prebroken cell
        // breaks it into a barrier.
        Tap(2, 0);
        Assert.Equal(1, game.level.knight.health);
        Assert.Equal(GroundState.broken, ((BreakableGround)Cell(1, 2)).State);
        Assert.True(Cell(1, 2).IsBarrier());
        // A lost heart is drawn in grey at 0.30, 0.30, 0.30.
        Assert.Contains("sprite Game/PanelGameHeart/Heart(Clone): Heart colour (0.30, 0.30, 0.30, 1.00) at (750.00, 970.00)", Host.Show());
        // Four taps count as four steps, and the two lost hearts give heartBreak 2.
        Assert.Equal(4, GameData.Slot.eventData[GameEventType.step]);
        Assert.Equal(2, GameData.Slot.eventData[GameEventType.heartBreak]);
        Assert.Equal(1, GameData.Slot.eventData[GameEventType.destroyGround]);

        // Five more moves as x, y pairs clear the level; after the wait, one heart left of three
        // goes with one star and the second star dimmed to red 0.1.
        Tap(0, 1, 2, 2, 1, 0, 0, 2, 2, 1);
        Run("wait 5");
        Assert.Equal(1, GameData.Slot.openLevelState["nTutorialSpike"].starsCount);
        Assert.Equal(0.1f, Find<PanelWin>().star2.color.r);
        Assert.Equal("3/3", Text("textCoinCollect"));
        Assert.Equal("1/3", Text("textHeartCount"));
    }

    [Fact]
    public void LittleSpikesTakeCoinsLessShieldsAndStoneHolds()
    {
        // A fresh slot whose horse has coinSave 1 shows the shield panel with the first shield on
        // and the second off.
        NewGame();
        GameData.Slot.knightData[KnightType.horse].coinSave = 1;
        Game game = Play(2);
        Assert.True(game.panelShield.activeSelf);
        Assert.True(game.shields[0].gameObject.activeSelf);
        Assert.False(game.shields[1].gameObject.activeSelf);
        // Four moves leave no coins and record two coin drops; the stone cell (1, 2) is still no
        // barrier after being passed twice.
        Tap(1, 2, 2, 0, 1, 2, 2, 0);
        Assert.Equal(0, game.level.knight.coins);
        Assert.Equal(2, GameData.Slot.eventData[GameEventType.coinDrop]);
        Assert.IsType<StoneGround>(Cell(1, 2));
        Assert.False(Cell(1, 2).IsBarrier());
        Tap(1, 2);
        Assert.Same(Cell(1, 2), game.level.knight.ground);
    }

    [Fact]
    public void FiguresShowTheirReachAndAreBeaten()
    {
        Game game = Play(8);
        Run("tap Cell x:3 y:2");
        Assert.True(Cell(2, 1).posibleMove.gameObject.activeSelf);
        Assert.Equal(1f, Cell(2, 1).posibleMove.spriteRenderer.color.r);
        // The king is held before the capture because afterwards Cell(3, 2).figure returns the
        // knight.
        Figure king = Cell(3, 2).figure;
        Tap(1, 2, 2, 0, 3, 2);
        Assert.False(king.gameObject.activeSelf);
        Assert.Same(game.level.knight, Cell(3, 2).figure);
        Assert.Equal(1, GameData.Slot.eventData[GameEventType.figureKill]);
        Tap(1, 1);
        Assert.Equal("Level 9 completed!", Text("PanelWin(Clone)/textMessage"));
    }

    [Fact]
    public void AFigureStrikesTheKnightInItsReach()
    {
        Game game = Play(9);
        // Moving to (2, 1) inside the bishop's reach; after a second the bishop stands on that
        // cell and the knight is hidden.
        Tap(2, 1);
        Run("wait 1");
        Assert.False(game.level.knight.gameObject.activeSelf);
        Assert.IsType<Bishop>(Cell(2, 1).figure);
        Assert.Equal("You died", Text("PanelLose/textMessage"));
        Assert.Equal(1, GameData.Slot.eventData[GameEventType.deadByFigure]);
    }

    [Fact]
    public void WinningCountsTheResultAndOpensTheNextLevel()
    {
        Play(0);
        Tap(2, 1);
        Run("wait 5");
        Assert.Equal("Level 1 completed!", Text("textMessage"));
        Assert.Equal("1/1", Text("textCoinCollect"));
        Assert.Equal("1/1", Text("textHeartCount"));
        // Level 1's single coin plus the 20 reward makes "+21", which is also the coin total
        // stored after LoadGame.
        Assert.Equal("20", Text("textCoinReward"));
        Assert.Equal("+21", Text("textCoinPlus"));
        Assert.Equal("+127", Text("textScore"));
        PanelWin win = Find<PanelWin>();
        Assert.Equal(1f, win.star3.color.r);
        Assert.True(win.salut[0].particle.emitted > 0);
        GameData.LoadGame();
        Assert.Equal(21, GameData.Slot.items[ItemType.coin]);
        Assert.Equal(3, GameData.Slot.openLevelState["nTutorial0"].starsCount);
        Assert.True(GameData.Slot.openLevelState["nTutorial0"].isPassed);
        Assert.True(GameData.Slot.openLevelState.ContainsKey("nTutorial1"));
        Assert.Equal(127, GameData.Slot.eventData[GameEventType.score]);
        Run("click PanelWin(Clone)/Next");
        Assert.Equal("Game", Engine.SceneName);
        Assert.Equal("nTutorial1", GameData.Level.name);
    }

    [Fact]
    public void NextOffersTheRewardedAdOutsideTutorials()
    {
        Play(12);
        Tap(2, 1);
        Run("wait 5");
        Assert.Contains("ad rewardedVideo", Output("click PanelWin(Clone)/Next", "click PanelAdsReward/OK"));
        Run("wait 2");
        Assert.Equal(2 + 20 + 20, GameData.Slot.items[ItemType.coin]);
        Assert.Equal("nLevel14", GameData.Level.name);
    }

    [Fact]
    public void ReplayAndMenuShowAnAdAndGoWhereTheySay()
    {
        Play(12);
        Tap(2, 1);
        Run("wait 5");
        // dateTimeAdsWatch is set to DateTime.MinValue before each click that is expected to print
        // an ad line.
        GameData.dateTimeAdsWatch = System.DateTime.MinValue;
        Assert.Matches("ad video|interstitial", Output("click PanelWin(Clone)/Replay"));
        Assert.Equal(1, GameData.Slot.eventData[GameEventType.replay]);
        Assert.Equal("nLevel13", GameData.Level.name);
        Assert.Equal("0", Text("PanelGameCoin/textCoin"));
        Tap(2, 1);
        Run("wait 5");
        GameData.dateTimeAdsWatch = System.DateTime.MinValue;
        Assert.Matches("ad video|interstitial", Output("click PanelWin(Clone)/Menu"));
        Assert.Equal("MenuLevel", Engine.SceneName);
    }

    [Fact]
    public void AFullClearOfABonusLevelWinsItsHorseshoe()
    {
        NewGame();
        GameData.Slot.openLevelState["bStar50"] = new LevelState();
        GameData.Slot.eventData[GameEventType.bonusLevelInfoWatch] = 1;
        Run("click BonusLevels", "click PanelLevel/Level1");
        Tap(2, 1);
        Run("wait 4");
        Assert.Equal("Bonus level | completed!", Text("PanelWinBonus(Clone)/textMessage"));
        Assert.Equal("2/2", Text("PanelWinBonus(Clone)/textCoinCollect"));
        Assert.Equal(1f, Find<PanelWinBonus>().imageHorseShoe.color.r);
        Assert.Equal(1, GameData.Slot.openLevelState["bStar50"].horseShoeCount);
        Assert.Equal(1, GameData.Slot.items[ItemType.horseShoe]);
        Run("click PanelWinBonus(Clone)/Menu");
        Assert.Equal("MenuLevel", Engine.SceneName);
    }

    [Fact]
    public void LosingShowsWhyWithReplayAndMenu()
    {
        Play(3);
        // The moves that left one heart in the first test kill the knight here, where Play gets no
        // health argument.
        Tap(1, 2, 2, 0, 1, 2, 2, 0);
        Assert.Equal("You died", Text("PanelLose/textMessage"));
        Assert.Equal("Game Over", Text("PanelLose/textGameOver"));
        Run("click PanelLose/Replay");
        Assert.Equal(1, GameData.Slot.eventData[GameEventType.replay]);
        Assert.Null(Text("PanelLose/textMessage"));

        Play(13);
        Tap(1, 2, 0, 0, 1, 2, 0, 0);
        Assert.Equal("No more moves", Text("PanelLose/textMessage"));
        Assert.Equal(1, GameData.Slot.eventData[GameEventType.deadEnd]);
        Run("click PanelLose/Menu");
        Assert.Equal("MenuLevel", Engine.SceneName);
    }
}
