/*
 * Checks the level tables in GameData and how a level file becomes the field of Ground cells.
 * Lookups by name, field sizes and the bonus levels named by achievement prizes are all checked
 * against the loaded tables.
 */
using System.Linq;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void EveryLevelTheCodeNamesIsLoadedInOrder()
    {
        Assert.Equal(96, GameData.levels.Length);
        Assert.Equal(45, GameData.levelsBonus.Length);
        Assert.Equal("nTutorial0", GameData.levels[0].name);
        Assert.Equal("n_95_Level96", GameData.levels[95].fileName);
        foreach (string name in new[] { "Tutorial1", "TutorialLittleSpike", "TutorialSpike", "TutorialBonus", "Tutorial5Q", "Tutorial5W",
            "Tutorial5B", "TutorialKing", "TutorialBishop", "TutorialRook", "Tutorial4" })
        {
            // GetLevelNum with false searches the main levels and returns an index; each named
            // tutorial must sit at index 1 to 15.
            Assert.InRange(GameData.GetLevelNum("n" + name, false), 1, 15);
        }
        foreach ((string name, int rows, int columns) in new[] { ("FishK7x7", 7, 7), ("LongSpike3x7", 3, 7), ("Chess6x6", 6, 6), ("CrossBroken7x7", 7, 7), ("ClassicQuad8x8", 8, 8) })
        {
            // GetField returns rows by columns, so "LongSpike3x7" gives 3 rows and 7 columns.
            string[,] field = GameData.GetField(GameData.levels[GameData.GetLevelNum("n" + name, false)].fileName);
            Assert.Equal((rows, columns), (field.GetLength(0), field.GetLength(1)));
        }
        foreach (string bonus in GameData.avialableAchivments.Where(a => a.prize.levels != null).SelectMany(a => a.prize.levels))
        {
            // A result of -1 would mean the prize names a level that is not among the bonus
            // levels.
            Assert.NotEqual(-1, GameData.GetLevelNum(bonus, true));
        }
    }

    [Fact]
    public void ALevelFileIsBuiltIntoTheField()
    {
        Game game = Play(1);
        Ground[,] field = game.level.field;
        Assert.Equal((3, 4), (field.GetLength(0), field.GetLength(1)));
        Assert.Null(field[0, 3]);
        Assert.IsType<StoneGround>(field[0, 1]);
        Assert.IsType<BreakableGround>(field[1, 1]);
        Assert.Same(game.level.knight, field[0, 0].figure);
        Assert.Equal(2, field[1, 3].coin.Count);
        Assert.Equal(3, game.level.totalCoinCount);
        // The field is indexed [y, x]: field[1, 3] sits under the cell named x:3 y:1.
        Assert.Equal("Cell x:3 y:1", field[1, 3].transform.parent.name);
    }
}
