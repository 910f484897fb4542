/*
 * Holds the level table and resolves the level for M04_GameManager.CurrentLevel. The constructor
 * fills a static table of 50 entries, so an instance must exist before Current is read. Current
 * caches its result and only recomputes when the level number rises or returns to 0. Levels past
 * the table are built by AutoLevel from the last 20 entries, with Hits and Speed growing with the
 * distance past the end.
 */
using UnityEngine;

public class M04_Levels
{
    /// <summary>
    /// Level returned by Current; when it came from AutoLevel it is a separate object.
    /// </summary>
    private static M04_Level current;
    /// <summary>
    /// Level number that produced current.
    /// </summary>
    private static int lastIndex;

    public M04_Levels()
    {
        // Every index from 0 to 49 is assigned below in a four-step cycle: index % 4 of 0 or 1 is
        // Simple, 2 is Complex01 and 3 is Bonus. Only level 0 has a nonzero Hits.
        levels = new M04_Level[50];
        levels[0] = new M04_Level() { Hits = 15, Speed = 2.5f, Rows = 4, Type = LevelType.Simple, DeathLine = -7 };
        levels[1] = new M04_Level() { Hits = 0, Speed = 2.6f, Rows = 4, Type = LevelType.Simple, DeathLine = -7 };

        levels[4] = new M04_Level() { Hits = 0, Speed = 2.7f, Rows = 4, Type = LevelType.Simple, DeathLine = -6 };
        levels[5] = new M04_Level() { Hits = 0, Speed = 2.8f, Rows = 4, Type = LevelType.Simple, DeathLine = -5 };

        levels[8] = new M04_Level() { Hits = 0, Speed = 2.9f, Rows = 4, Type = LevelType.Simple, DeathLine = -4 };
        levels[9] = new M04_Level() { Hits = 0, Speed = 3, Rows = 4, Type = LevelType.Simple, DeathLine = -7 };

        levels[12] = new M04_Level() { Hits = 0, Speed = 3.1f, Rows = 4, Type = LevelType.Simple, DeathLine = -6 };
        levels[13] = new M04_Level() { Hits = 0, Speed = 3.2f, Rows = 4, Type = LevelType.Simple, DeathLine = -5 };

        levels[16] = new M04_Level() { Hits = 0, Speed = 3.3f, Rows = 4, Type = LevelType.Simple, DeathLine = -5 };
        levels[17] = new M04_Level() { Hits = 0, Speed = 3.4f, Rows = 4, Type = LevelType.Simple, DeathLine = -7 };

        levels[20] = new M04_Level() { Hits = 0, Speed = 3.5f, Rows = 4, Type = LevelType.Simple, DeathLine = -6 };
        levels[21] = new M04_Level() { Hits = 0, Speed = 3.6f, Rows = 4, Type = LevelType.Simple, DeathLine = -5 };

        levels[24] = new M04_Level() { Hits = 0, Speed = 3.7f, Rows = 4, Type = LevelType.Simple, DeathLine = -5 };
        levels[25] = new M04_Level() { Hits = 0, Speed = 3.8f, Rows = 4, Type = LevelType.Simple, DeathLine = -7 };

        levels[28] = new M04_Level() { Hits = 0, Speed = 3.9f, Rows = 4, Type = LevelType.Simple, DeathLine = -6 };
        levels[29] = new M04_Level() { Hits = 0, Speed = 4, Rows = 4, Type = LevelType.Simple, DeathLine = -5 };

        levels[32] = new M04_Level() { Hits = 0, Speed = 4.1f, Rows = 4, Type = LevelType.Simple, DeathLine = -7 };
        levels[33] = new M04_Level() { Hits = 0, Speed = 4.2f, Rows = 4, Type = LevelType.Simple, DeathLine = -7 };

        levels[36] = new M04_Level() { Hits = 0, Speed = 4.3f, Rows = 5, Type = LevelType.Simple, DeathLine = -6 };
        levels[37] = new M04_Level() { Hits = 0, Speed = 4.4f, Rows = 5, Type = LevelType.Simple, DeathLine = -5 };

        levels[40] = new M04_Level() { Hits = 0, Speed = 4.5f, Rows = 5, Type = LevelType.Simple, DeathLine = -7 };
        levels[41] = new M04_Level() { Hits = 0, Speed = 4.6f, Rows = 5, Type = LevelType.Simple, DeathLine = -7 };

        levels[44] = new M04_Level() { Hits = 0, Speed = 4.7f, Rows = 5, Type = LevelType.Simple, DeathLine = -6 };
        levels[45] = new M04_Level() { Hits = 0, Speed = 4.8f, Rows = 6, Type = LevelType.Simple, DeathLine = -5 };

        levels[48] = new M04_Level() { Hits = 0, Speed = 4.9f, Rows = 6, Type = LevelType.Simple, DeathLine = -5 };
        levels[49] = new M04_Level() { Hits = 0, Speed = 5f, Rows = 7, Type = LevelType.Simple, DeathLine = -5 };


        // Complex01 speeds rise by 0.25 per entry, from 2 at index 2 to 4.5 at index 42, and stay
        // at 4.5 for index 46.
        levels[2] = new M04_Level() { Hits = 0, Speed = 2, Rows = 3, Type = LevelType.Complex01, DeathLine = -7 };
        levels[6] = new M04_Level() { Hits = 0, Speed = 2.25f, Rows = 3, Type = LevelType.Complex01, DeathLine = -7 };
        levels[10] = new M04_Level() { Hits = 0, Speed = 2.5f, Rows = 3, Type = LevelType.Complex01, DeathLine = -7 };
        levels[14] = new M04_Level() { Hits = 0, Speed = 2.75f, Rows = 3, Type = LevelType.Complex01, DeathLine = -7 };
        levels[18] = new M04_Level() { Hits = 0, Speed = 3, Rows = 4, Type = LevelType.Complex01, DeathLine = -7 };
        levels[22] = new M04_Level() { Hits = 0, Speed = 3.25f, Rows = 4, Type = LevelType.Complex01, DeathLine = -7 };
        levels[26] = new M04_Level() { Hits = 0, Speed = 3.5f, Rows = 4, Type = LevelType.Complex01, DeathLine = -7 };
        levels[30] = new M04_Level() { Hits = 0, Speed = 3.75f, Rows = 4, Type = LevelType.Complex01, DeathLine = -7 };
        levels[34] = new M04_Level() { Hits = 0, Speed = 4, Rows = 5, Type = LevelType.Complex01, DeathLine = -6 };
        levels[38] = new M04_Level() { Hits = 0, Speed = 4.25f, Rows = 5, Type = LevelType.Complex01, DeathLine = -6 };
        levels[42] = new M04_Level() { Hits = 0, Speed = 4.5f, Rows = 6, Type = LevelType.Complex01, DeathLine = -5 };
        levels[46] = new M04_Level() { Hits = 0, Speed = 4.5f, Rows = 6, Type = LevelType.Complex01, DeathLine = -5 };


        // Bonus levels are faster than their neighbours, running from 3.75 at index 3 to 6.75 at
        // index 47.
        levels[3] = new M04_Level() { Hits = 0, Speed = 3.75f, Rows = 3, Type = LevelType.Bonus, DeathLine = -7 };
        levels[7] = new M04_Level() { Hits = 0, Speed = 4f, Rows = 3, Type = LevelType.Bonus, DeathLine = -7 };

        levels[11] = new M04_Level() { Hits = 0, Speed = 4.5f, Rows = 4, Type = LevelType.Bonus, DeathLine = -7 };

        levels[15] = new M04_Level() { Hits = 0, Speed = 4.75f, Rows = 4, Type = LevelType.Bonus, DeathLine = -7 };
        levels[19] = new M04_Level() { Hits = 0, Speed = 5f, Rows = 4, Type = LevelType.Bonus, DeathLine = -7 };

        levels[23] = new M04_Level() { Hits = 0, Speed = 5.25f, Rows = 4, Type = LevelType.Bonus, DeathLine = -7 };

        levels[27] = new M04_Level() { Hits = 0, Speed = 5.5f, Rows = 5, Type = LevelType.Bonus, DeathLine = -7 };

        levels[31] = new M04_Level() { Hits = 0, Speed = 5.75f, Rows = 5, Type = LevelType.Bonus, DeathLine = -7 };
        levels[35] = new M04_Level() { Hits = 0, Speed = 6f, Rows = 5, Type = LevelType.Bonus, DeathLine = -7 };

        levels[39] = new M04_Level() { Hits = 0, Speed = 6.25f, Rows = 6, Type = LevelType.Bonus, DeathLine = -7 };

        levels[43] = new M04_Level() { Hits = 0, Speed = 6.5f, Rows = 6, Type = LevelType.Bonus, DeathLine = -7 };
        levels[47] = new M04_Level() { Hits = 0, Speed = 6.75f, Rows = 6, Type = LevelType.Bonus, DeathLine = -7 };
    }

    /// <summary>
    /// Written by the constructor and null until an instance has been built.
    /// </summary>
    public static M04_Level[] levels { get; private set; }
    /// <summary>
    /// Level 0 resets the cache to the first entry. A level number higher than the cached one
    /// recomputes, while an equal or lower nonzero number returns the cached level unchanged. The
    /// cache also keeps AutoLevel from creating a new object on every read.
    /// </summary>
    public static M04_Level Current
    {
        get
        {
            if (M04_GameManager.CurrentLevel == 0)
            {
                lastIndex = 0;
                current = levels[0];
            }
            else if (M04_GameManager.CurrentLevel > lastIndex)
            {
                lastIndex = M04_GameManager.CurrentLevel;
                current = GetCurrent();
            }

            return current;
        }
    }

    /// <summary>
    /// Indexes the table directly for levels 0 to 49 and falls back to AutoLevel beyond that.
    /// </summary>
    static M04_Level GetCurrent()
    {
        if (M04_GameManager.CurrentLevel < levels.Length)
        {
            return levels[M04_GameManager.CurrentLevel];
        }

        return AutoLevel();
    }

    /// <summary>
    /// Takes its template from index 30 + CurrentLevel % 20, so it cycles through indexes 30 to 49,
    /// and copies it so the table is never changed. For example, level 53 has multiplier 3 and
    /// template 43 (Bonus, 6 rows), giving Hits 0 + 3 * 15 = 45 and Speed 6.5 + 0.3 = 6.8. Level 50
    /// uses template 40 with multiplier 0 and keeps its speed of 4.5.
    /// </summary>
    static M04_Level AutoLevel()
    {
        int repeatSize = 20;
        M04_Level lastLevel = levels[levels.Length - 1];
        int multiplier = M04_GameManager.CurrentLevel - levels.Length;

        int levelIndex = levels.Length - repeatSize + (M04_GameManager.CurrentLevel % repeatSize);
        M04_Level newLevel = new M04_Level() { Hits = levels[levelIndex].Hits, Speed = levels[levelIndex].Speed, Rows = levels[levelIndex].Rows, Type = levels[levelIndex].Type, DeathLine = levels[levelIndex].DeathLine };

        // Hits grows from the last table entry's Hits, which is 0, rather than from the
        // template's: 15 per level past the table for Bonus, 50 otherwise.
        newLevel.Hits = lastLevel.Hits + (multiplier * (newLevel.Type == LevelType.Bonus ? 15 : 50));
        newLevel.Speed = levels[levelIndex].Speed + (multiplier * 0.1f);
        // DeathLine is fixed at -7 whatever the template holds.
        newLevel.DeathLine = -7f;

        return newLevel;
    }
}

/// <summary>
/// Settings for one level. Speed feeds M04_Generator.Speed, Rows bounds the random row index and
/// Type selects the spawn rules.
/// </summary>
public class M04_Level
{
    public int Hits;
    public float Speed;
    public int Rows;
    public LevelType Type;
    public float DeathLine;
}
