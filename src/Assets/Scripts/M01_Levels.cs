/*
 * Defines the M01 level table and resolves the current level from M01_GameManager.CurrentLevel.
 * Constructing an M01_Levels instance fills the static 50-entry array, and this must happen before
 * Current is read. Current caches its result and recomputes only when the level number rises,
 * falling back to levels[0] at level 0. Levels beyond the table are generated by AutoLevel from
 * the last 20 entries, with Hits and Speed rising as the level climbs.
 */
using System;
using System.Linq;

public class M01_Levels
{
    /// <summary>
    /// Indexed by level number. The constructor assigns every slot from 0 to 49.
    /// </summary>
    public static M01_Level[] levels { get; private set; }
    
    /// <summary>
    /// Recomputes only when CurrentLevel is 0 or higher than the last value seen. A drop to a lower
    /// nonzero level keeps the cached entry, so moving from level 5 to 3 still returns level 5's
    /// data.
    /// </summary>
    public static M01_Level Current
    {
        get
        {
            if (M01_GameManager.CurrentLevel == 0)
            {
                // Resetting lastIndex lets level 1 refresh the cache again after a new game.
                lastIndex = 0;
                current = levels[0];
            }
            else if (M01_GameManager.CurrentLevel > lastIndex)
            {
                lastIndex = M01_GameManager.CurrentLevel;
                current = GetCurrent();
            }

            return current;
        }
    }
    /// <summary>
    /// Cached result of Current. It stays null until Current is first read.
    /// </summary>
    private static M01_Level current;
    private static int lastIndex = 0;

    /// <summary>
    /// Entries are grouped by Type, not listed in index order. From index 1 to 49, Hits equals 25 +
    /// 50 × index (index 10 gives 525), while index 0 uses 15.
    /// </summary>
    public M01_Levels()
    {
        // Each new instance replaces the static array, but Current keeps returning its cached
        // entry until the level number changes.
        levels = new M01_Level[50];

        levels[00] = new M01_Level() { Hits = 15, Speed = 2.00f, Rows = 1, Type = LevelType.Simple, DeathLine = -7f };

        levels[01] = new M01_Level() { Hits = 75, Speed = 2.25f, Rows = 2, Type = LevelType.Simple, DeathLine = -7f };
        levels[04] = new M01_Level() { Hits = 225, Speed = 2.50f, Rows = 2, Type = LevelType.Simple, DeathLine = -7f };
        levels[07] = new M01_Level() { Hits = 375, Speed = 1.75f, Rows = 3, Type = LevelType.Simple, DeathLine = -2f };
        levels[10] = new M01_Level() { Hits = 525, Speed = 3.00f, Rows = 3, Type = LevelType.Simple, DeathLine = -6f };
        levels[11] = new M01_Level() { Hits = 575, Speed = 3.25f, Rows = 3, Type = LevelType.Simple, DeathLine = -6f };
        levels[13] = new M01_Level() { Hits = 675, Speed = 3.50f, Rows = 3, Type = LevelType.Simple, DeathLine = -6f };
        levels[16] = new M01_Level() { Hits = 825, Speed = 3.75f, Rows = 3, Type = LevelType.Simple, DeathLine = -5f };
        levels[17] = new M01_Level() { Hits = 875, Speed = 3.00f, Rows = 3, Type = LevelType.Simple, DeathLine = -5f };
        levels[20] = new M01_Level() { Hits = 1025, Speed = 3.25f, Rows = 3, Type = LevelType.Simple, DeathLine = -5f };
        levels[21] = new M01_Level() { Hits = 1075, Speed = 3.50f, Rows = 3, Type = LevelType.Simple, DeathLine = -5f };
        levels[23] = new M01_Level() { Hits = 1175, Speed = 2.00f, Rows = 3, Type = LevelType.Simple, DeathLine = -2f };
        levels[24] = new M01_Level() { Hits = 1225, Speed = 3.00f, Rows = 4, Type = LevelType.Simple, DeathLine = -7f };
        levels[26] = new M01_Level() { Hits = 1325, Speed = 4.00f, Rows = 4, Type = LevelType.Simple, DeathLine = -6f };
        levels[27] = new M01_Level() { Hits = 1375, Speed = 4.25f, Rows = 4, Type = LevelType.Simple, DeathLine = -5f };
        levels[30] = new M01_Level() { Hits = 1525, Speed = 1.50f, Rows = 4, Type = LevelType.Simple, DeathLine = -1f };
        levels[31] = new M01_Level() { Hits = 1575, Speed = 3.00f, Rows = 4, Type = LevelType.Simple, DeathLine = -5f };
        levels[33] = new M01_Level() { Hits = 1675, Speed = 2.50f, Rows = 4, Type = LevelType.Simple, DeathLine = -4f };
        levels[34] = new M01_Level() { Hits = 1725, Speed = 3.50f, Rows = 5, Type = LevelType.Simple, DeathLine = -4f };
        levels[36] = new M01_Level() { Hits = 1825, Speed = 3.00f, Rows = 4, Type = LevelType.Simple, DeathLine = -4f };
        levels[37] = new M01_Level() { Hits = 1875, Speed = 3.50f, Rows = 4, Type = LevelType.Simple, DeathLine = -5f };
        levels[40] = new M01_Level() { Hits = 2025, Speed = 3.75f, Rows = 4, Type = LevelType.Simple, DeathLine = -5f };
        levels[41] = new M01_Level() { Hits = 2075, Speed = 4.00f, Rows = 5, Type = LevelType.Simple, DeathLine = -7f };
        levels[43] = new M01_Level() { Hits = 2175, Speed = 3.50f, Rows = 6, Type = LevelType.Simple, DeathLine = -5f };
        levels[44] = new M01_Level() { Hits = 2225, Speed = 3.50f, Rows = 7, Type = LevelType.Simple, DeathLine = -5f };

        levels[03] = new M01_Level() { Hits = 175, Speed = 1.50f, Rows = 3, Type = LevelType.Complex01, DeathLine = -7f };
        levels[06] = new M01_Level() { Hits = 325, Speed = 1.75f, Rows = 3, Type = LevelType.Complex01, DeathLine = -6f };
        levels[19] = new M01_Level() { Hits = 975, Speed = 2.50f, Rows = 3, Type = LevelType.Complex01, DeathLine = -5f };
        levels[39] = new M01_Level() { Hits = 1975, Speed = 2.50f, Rows = 4, Type = LevelType.Complex01, DeathLine = -4f };
        levels[46] = new M01_Level() { Hits = 2325, Speed = 2.50f, Rows = 5, Type = LevelType.Complex01, DeathLine = -4f };

        levels[08] = new M01_Level() { Hits = 425, Speed = 1.25f, Rows = 3, Type = LevelType.Complex02, DeathLine = -6f };
        levels[14] = new M01_Level() { Hits = 725, Speed = 1.50f, Rows = 3, Type = LevelType.Complex02, DeathLine = -5f };
        levels[29] = new M01_Level() { Hits = 1475, Speed = 1.75f, Rows = 4, Type = LevelType.Complex02, DeathLine = -5f };
        levels[47] = new M01_Level() { Hits = 2375, Speed = 1.75f, Rows = 5, Type = LevelType.Complex02, DeathLine = -5f };
        levels[49] = new M01_Level() { Hits = 2475, Speed = 2.00f, Rows = 6, Type = LevelType.Complex02, DeathLine = -4f };

        levels[02] = new M01_Level() { Hits = 125, Speed = 2.25f, Rows = 2, Type = LevelType.Bonus, DeathLine = -7f };
        levels[05] = new M01_Level() { Hits = 275, Speed = 2.50f, Rows = 3, Type = LevelType.Bonus, DeathLine = -7f };
        levels[09] = new M01_Level() { Hits = 475, Speed = 2.75f, Rows = 3, Type = LevelType.Bonus, DeathLine = -7f };
        levels[12] = new M01_Level() { Hits = 625, Speed = 3.00f, Rows = 3, Type = LevelType.Bonus, DeathLine = -7f };
        levels[15] = new M01_Level() { Hits = 775, Speed = 3.25f, Rows = 4, Type = LevelType.Bonus, DeathLine = -7f };
        levels[18] = new M01_Level() { Hits = 925, Speed = 3.00f, Rows = 4, Type = LevelType.Bonus, DeathLine = -7f };
        levels[22] = new M01_Level() { Hits = 1125, Speed = 3.00f, Rows = 4, Type = LevelType.Bonus, DeathLine = -7f };
        levels[25] = new M01_Level() { Hits = 1275, Speed = 3.00f, Rows = 4, Type = LevelType.Bonus, DeathLine = -7f };
        levels[28] = new M01_Level() { Hits = 1425, Speed = 2.50f, Rows = 5, Type = LevelType.Bonus, DeathLine = -7f };
        levels[32] = new M01_Level() { Hits = 1625, Speed = 2.50f, Rows = 5, Type = LevelType.Bonus, DeathLine = -7f };
        levels[35] = new M01_Level() { Hits = 1775, Speed = 2.50f, Rows = 5, Type = LevelType.Bonus, DeathLine = -7f };
        levels[38] = new M01_Level() { Hits = 1925, Speed = 2.00f, Rows = 6, Type = LevelType.Bonus, DeathLine = -7f };
        levels[42] = new M01_Level() { Hits = 2125, Speed = 2.00f, Rows = 6, Type = LevelType.Bonus, DeathLine = -7f };
        levels[45] = new M01_Level() { Hits = 2275, Speed = 2.25f, Rows = 6, Type = LevelType.Bonus, DeathLine = -7f };
        levels[48] = new M01_Level() { Hits = 2425, Speed = 2.25f, Rows = 7, Type = LevelType.Bonus, DeathLine = -7f };
    }

    private static M01_Level GetCurrent()
    {
        if (M01_GameManager.CurrentLevel < levels.Length)
        {
            return levels[M01_GameManager.CurrentLevel];
        }
        else
        {
            return AutoLevel();
        }
    }

    /// <summary>
    /// Builds a level past the table by copying one of the last 20 entries and raising its values.
    /// At level 50, difference is 0 and index is 30 + 50 % 20 = 40, a Simple level at speed 3.75,
    /// so Hits = 2475 + 1 × 50 = 2525 and Speed stays 3.75. At level 53, index is 43, Speed = 3.50
    /// + 3 × 0.10 = 3.80 and Hits = 2475 + 4 × 50 = 2675.
    /// </summary>
    private static M01_Level AutoLevel()
    {
        const int Block = 20;

        var last = levels.Last();
        int difference = M01_GameManager.CurrentLevel - levels.Length;
        // Cycles through indexes 30 to 49 as the level climbs, so the sequence of level kinds
        // repeats every 20 levels.
        int index = levels.Length - Block + (M01_GameManager.CurrentLevel % Block);
        M01_Level newLevel = new M01_Level() { Hits = levels[index].Hits, Speed = levels[index].Speed, Rows = levels[index].Rows, Type = levels[index].Type, DeathLine = levels[index].DeathLine };

        // Bonus levels add 15 per level past the table and others add 50, always counted from the
        // last entry's Hits. The Hits copied in the initializer is overwritten here.
        newLevel.Hits = last.Hits + (difference + 1) * ((newLevel.Type == LevelType.Bonus) ? 15 : 50);
        newLevel.Speed = levels[index].Speed + difference * 0.10f;
        // Every generated level uses -7, whatever the copied entry had.
        newLevel.DeathLine = -7f;

        return newLevel;       
    }
}

/// <summary>
/// Settings for one level. In M01_Generator, Speed sets both the spawn interval and the fall rate,
/// and Rows sets how many row parents are used.
/// </summary>
public class M01_Level
{
    public int Hits;
    public float Speed;
    public int Rows;
    public LevelType Type;
    public float DeathLine;
}
