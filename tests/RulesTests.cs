/*
 * Checks slot rules directly through GameData: achievement counting, loading a bad save, and the
 * Next button on a locked next level.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class RulesTests : GameTest
{
    [Fact]
    public void EventOccurUnlocksTheAchievementWhoseCountItReaches()
    {
        NewGame();
        // Forty-nine replays don't unlock Replayer; the fiftieth adds it with value 0.
        GameData.Slot.EventOccur(GameEventType.replay, 49);
        Assert.False(GameData.Slot.unlockedAchivments.ContainsKey("Replayer"));
        GameData.Slot.EventOccur(GameEventType.replay, 1);
        Assert.Equal(0, GameData.Slot.unlockedAchivments["Replayer"]);
    }

    [Fact]
    public void StarsHorseshoesAndBonusesAreCountedAcrossTheSlot()
    {
        NewGame();
        for (int i = 0; i < 17; i++)
        {
            // Seventeen levels at three stars give 51 stars, enough for Star1 but not Star2.
            GameData.Slot.openLevelState[GameData.levels[i].name] = new LevelState { starsCount = 3 };
        }
        GameData.Slot.CheckForAchivments(GameEventType.starsCollect);
        Assert.True(GameData.Slot.unlockedAchivments.ContainsKey("Star1"));
        Assert.False(GameData.Slot.unlockedAchivments.ContainsKey("Star2"));
        GameData.Slot.openLevelState["bStar50"] = new LevelState { horseShoeCount = 3 };
        GameData.Slot.CheckForAchivments(GameEventType.shoeCollect);
        Assert.True(GameData.Slot.unlockedAchivments.ContainsKey("HorseShoe1"));
        // Seven queens and seven bottles don't unlock BonusCollector; one wizard more does.
        GameData.Slot.items[ItemType.queen] = 7;
        GameData.Slot.items[ItemType.bottle] = 7;
        GameData.Slot.CheckForAchivments(GameEventType.bonusCollect);
        Assert.False(GameData.Slot.unlockedAchivments.ContainsKey("BonusCollector"));
        GameData.Slot.items[ItemType.wizard] = 1;
        GameData.Slot.CheckForAchivments(GameEventType.bonusCollect);
        Assert.True(GameData.Slot.unlockedAchivments.ContainsKey("BonusCollector"));
    }

    [Fact]
    public void AnUnreadableSaveStartsAFreshOne()
    {
        // A file that cannot be read as a save gives a new save with no slot 0 and ads on; NewGame
        // then writes a slot that survives a reload.
        File.WriteAllText(GameData.saveFileName, "not a save");
        GameData.save = null;
        GameData.LoadGame();
        Assert.NotNull(GameData.save);
        Assert.Null(GameData.save.slot[0]);
        Assert.True(GameData.save.AdsOn);
        NewGame();
        Assert.Equal("MenuLevel", Engine.SceneName);
        GameData.save = null;
        GameData.LoadGame();
        Assert.NotNull(GameData.save.slot[0]);
    }

    [Fact]
    public void NextStaysOffWhenTheNextLevelNeedsMoreStars()
    {
        Play(41);
        Tap(2, 1);
        // After the win on level index 41, Next is off while Menu is on.
        Assert.Equal("off", Button("PanelWin(Clone)/Next"));
        Assert.Equal("on", Button("PanelWin(Clone)/Menu"));
    }
}
