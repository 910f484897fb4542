using Xunit;

public class LevelsTests
{
    [Fact]
    public void Mode1LevelsPastTheTableRepeatTheLastTwentyWithMoreHitsAndSpeed()
    {
        // Built before the static levels are read below.
        new M01_Levels();
        M01_GameManager.CurrentLevel = 0;
        Assert.Equal(15, M01_Levels.Current.Hits);

        // The first level past the table asks for more hits than the last in it.
        M01_GameManager.CurrentLevel = 50;
        Assert.True(M01_Levels.Current.Hits > M01_Levels.levels[49].Hits);

        M01_GameManager.CurrentLevel = 55;
        M01_Level level = M01_Levels.Current;

        Assert.Equal(LevelType.Bonus, M01_Levels.levels[45].Type);
        Assert.Equal(LevelType.Bonus, level.Type);
        Assert.Equal(M01_Levels.levels[45].Rows, level.Rows);
        // Level 55 repeats the bonus level 45: 2475 + 6 × 15 = 2565 hits, speed 2.25 + 5 × 0.10 =
        // 2.75.
        Assert.Equal(2475 + 6 * 15, level.Hits);
        Assert.Equal(2.25f + 5 * 0.10f, level.Speed, 3);
        Assert.Equal(-7f, level.DeathLine);

        M01_GameManager.CurrentLevel = 60;
        level = M01_Levels.Current;

        Assert.Equal(LevelType.Simple, level.Type);
        // 2475 + 11 × 50 = 3025 hits; speed 1.50 + 10 × 0.10 = 2.50, starting from the 1.50 that
        // level 30 has.
        Assert.Equal(2475 + 11 * 50, level.Hits);
        Assert.Equal(1.50f + 10 * 0.10f, level.Speed, 3);
        Assert.Equal(1.50f, M01_Levels.levels[30].Speed);
        // Levels are static, so later tests need level 0 back.
        M01_GameManager.CurrentLevel = 0;
    }

    [Fact]
    public void Modes2To4LevelsPastTheTableLeaveTheTableAsItIs()
    {
        new M02_Levels();
        new M03_Levels();
        new M04_Levels();
        // Taken before reading past the table, to check at the end that the table itself is
        // unchanged.
        float[] speeds = { M02_Levels.Left[49].Speed, M03_Levels.levels[49].Speed, M04_Levels.levels[49].Speed };

        // Level 50 asks for more hits than the table's last; levels 59 and 79 both repeat the table's last level, each with its own extra speed.
        foreach (int level in new[] { 0, 50, 59, 79 })
        {
            M02_GameManager.CurrentLevel = M03_GameManager.CurrentLevel = M04_GameManager.CurrentLevel = level;
            float[] current = { M02_Levels.CurrentLeft.Speed, M03_Levels.Current.Speed, M04_Levels.Current.Speed };

            if (level == 50)
            {
                Assert.True(M02_Levels.CurrentLeft.Hits > M02_Levels.Left[49].Hits);
                Assert.True(M03_Levels.Current.Hits > M03_Levels.levels[49].Hits);
            }

            for (int mode = 0; level > 50 && mode < 3; mode++)
            {
                // Level 59, for one, has the table's last speed + 0.9.
                Assert.Equal(speeds[mode] + (level - 50) * 0.1f, current[mode], 3);
            }
        }

        Assert.Equal(speeds, new[] { M02_Levels.Left[49].Speed, M03_Levels.levels[49].Speed, M04_Levels.levels[49].Speed });
        // Put back to level 0 for the tests that follow.
        M02_GameManager.CurrentLevel = M03_GameManager.CurrentLevel = M04_GameManager.CurrentLevel = 0;
    }
}
