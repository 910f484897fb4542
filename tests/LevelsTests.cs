using Xunit;

public class LevelsTests
{
    [Fact]
    public void Mode1LevelsPastTheTableRepeatTheLastTwentyWithMoreHitsAndSpeed()
    {
        new M01_Levels();
        M01_GameManager.CurrentLevel = 0;
        Assert.Equal(15, M01_Levels.Current.Hits);

        M01_GameManager.CurrentLevel = 55;
        M01_Level level = M01_Levels.Current;

        Assert.Equal(LevelType.Bonus, M01_Levels.levels[45].Type);
        Assert.Equal(LevelType.Bonus, level.Type);
        Assert.Equal(M01_Levels.levels[45].Rows, level.Rows);
        Assert.Equal(2475 + 5 * 15, level.Hits);
        Assert.Equal(2.25f + 5 * 0.10f, level.Speed, 3);
        Assert.Equal(-7f, level.DeathLine);

        M01_GameManager.CurrentLevel = 60;
        level = M01_Levels.Current;

        Assert.Equal(LevelType.Simple, level.Type);
        Assert.Equal(2475 + 10 * 50, level.Hits);
        Assert.Equal(1.50f + 10 * 0.10f, level.Speed, 3);
        Assert.Equal(1.50f, M01_Levels.levels[30].Speed);
        M01_GameManager.CurrentLevel = 0;
    }
}
