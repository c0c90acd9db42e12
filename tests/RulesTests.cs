using Xunit;

public class RulesTests : GameTest
{
    [Fact]
    public void EventOccurUnlocksTheAchievementWhoseCountItReaches()
    {
        NewGame();
        GameData.Slot.EventOccur(GameEventType.replay, 49);
        Assert.False(GameData.Slot.unlockedAchivments.ContainsKey("Replayer"));
        GameData.Slot.EventOccur(GameEventType.replay, 1);
        Assert.Equal(0, GameData.Slot.unlockedAchivments["Replayer"]);
        Assert.Empty(UnityEngine.Engine.errors);
    }
}
