using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : GameTest
{
    [Fact]
    public void KnightMovesBreaksGrassAndIsHurtByRisenSpikes()
    {
        Game game = Play(3, health: 3);
        Assert.Equal("0", Text("PanelGameCoin/textCoin"));
        Assert.Equal(3, game.panelHeart.transform.Count());
        Run("tap Knight");
        Assert.True(Cell(1, 2).posibleMove.gameObject.activeSelf);
        Assert.True(Cell(2, 1).posibleMove.gameObject.activeSelf);
        Assert.False(Cell(1, 0).posibleMove.gameObject.activeSelf);

        Tap(1, 2);
        Assert.Same(Cell(1, 2), game.level.knight.ground);
        Assert.Equal("2", Text("PanelGameCoin/textCoin"));
        Assert.Equal(GroundState.passed, ((BreakableGround)Cell(1, 2)).State);
        Assert.Null(Cell(1, 2).coin);
        Tap(2, 0);
        Assert.Equal(3, game.level.knight.health);
        Assert.True(Cell(2, 0).spike.IsActive == false);
        Tap(1, 2);
        Assert.True(Cell(2, 0).spike.gameObject.activeSelf);
        Assert.Equal(GroundState.prebroken, ((BreakableGround)Cell(1, 2)).State);
        Tap(2, 0);
        Assert.Equal(1, game.level.knight.health);
        Assert.Equal(GroundState.broken, ((BreakableGround)Cell(1, 2)).State);
        Assert.True(Cell(1, 2).IsBarrier());
        Assert.Equal(0.3f, game.panelHeart.transform.Last().GetComponent<UnityEngine.UI.Image>().color.r);
        Assert.Equal(4, GameData.Slot.eventData[GameEventType.step]);
        Assert.Equal(2, GameData.Slot.eventData[GameEventType.heartBreak]);
        Assert.Equal(1, GameData.Slot.eventData[GameEventType.destroyGround]);
    }

    [Fact]
    public void LittleSpikesTakeCoinsLessShieldsAndStoneHolds()
    {
        NewGame();
        GameData.Slot.knightData[KnightType.horse].coinSave = 1;
        Game game = Play(2);
        Assert.True(game.panelShield.activeSelf);
        Assert.True(game.shields[0].gameObject.activeSelf);
        Assert.False(game.shields[1].gameObject.activeSelf);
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
        Tap(2, 1);
        Run("wait 1");
        Assert.False(game.level.knight.gameObject.activeSelf);
        Assert.IsType<Bishop>(Cell(2, 1).figure);
        Assert.Equal("You died", Text("PanelLose/textMessage"));
        Assert.Equal(1, GameData.Slot.eventData[GameEventType.deadByFigure]);
    }
}
