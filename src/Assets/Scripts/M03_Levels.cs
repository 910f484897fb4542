/*
 * Holds the level table and picks the active level from M03_GameManager.CurrentLevel. The
 * constructor fills 50 fixed levels. Current caches its choice and recomputes only when
 * CurrentLevel rises past the last index seen or returns to 0. Beyond the table, AutoLevel builds
 * levels by copying one of the last 20 entries and raising its hit threshold and speed.
 */
using UnityEngine;

public class M03_Levels
{
    /// <summary>
    /// Set only by the constructor, so an instance must be created before Current is read.
    /// </summary>
    public static M03_Level[] levels { get; private set; }
    static M03_Level current;
    /// <summary>
    /// Highest CurrentLevel already loaded; a lower nonzero CurrentLevel keeps the cached level.
    /// </summary>
    static int lastIndex;

    /// <summary>
    /// The cache matters because AutoLevel makes a new object on each call and the game reads
    /// Current often.
    /// </summary>
    public static M03_Level Current
    {
        get
        {
            if (M03_GameManager.CurrentLevel == 0)
            {
                lastIndex = 0;
                current = levels[0];
            }
            else if (M03_GameManager.CurrentLevel > lastIndex)
            {
                lastIndex = M03_GameManager.CurrentLevel;
                current = GetCurrent();
            }
            return current;
        }
    }

    static M03_Level GetCurrent()
    {
        if (M03_GameManager.CurrentLevel < levels.Length)
        {
            return levels[M03_GameManager.CurrentLevel];
        }
        return AutoLevel();
    }

    /// <summary>
    /// Example: level 50 gives difLevel 0 and index 50 - 20 + 50 % 20 = 40, a Simple entry with
    /// speed 7, so Hits = 1705 + 1 * 50 = 1755 and Speed 7. Level 60 uses index 30 (speed 6) with
    /// difLevel 10, so Hits = 1705 + 11 * 50 = 2255 and Speed = 6 + 1.0 = 7.0. With 50 entries the
    /// index always falls in 30..49.
    /// </summary>
    static M03_Level AutoLevel()
    {
        const int LIST_REPEAT_SIZE = 20;
        M03_Level last = levels[levels.Length - 1];
        int difLevel = M03_GameManager.CurrentLevel - levels.Length;
        int levelIndex = levels.Length - LIST_REPEAT_SIZE + (M03_GameManager.CurrentLevel % LIST_REPEAT_SIZE);
        M03_Level newLevel = new M03_Level() { Hits = levels[levelIndex].Hits, Speed = levels[levelIndex].Speed, Rows = levels[levelIndex].Rows, Type = levels[levelIndex].Type, DeathLine = levels[levelIndex].DeathLine };
        newLevel.Hits = last.Hits + ((difLevel + 1) * (newLevel.Type == LevelType.Simple ? 50 : 20));
        newLevel.Speed = levels[levelIndex].Speed + (difLevel * 0.1f);
        newLevel.DeathLine = -7;
        return newLevel;
    }

    /// <summary>
    /// Hits are running thresholds for M03_GameManager.CurrentHits, not per-level counts: from the
    /// third entry on, Simple entries add 50 to the previous one and Complex01 entries add 20. Even
    /// indices are Simple, with speed rising by 0.2 from 3.0, and odd indices are Complex01 at 1.5.
    /// </summary>
    public M03_Levels()
    {
        // Every entry uses four rows and a death line of -7.
        levels = new M03_Level[50];

        levels[0] = new M03_Level() { Hits = 15, Speed = 3.0f, Rows = 4, Type = LevelType.Simple, DeathLine = -7f };
        levels[1] = new M03_Level() { Hits = 25, Speed = 1.5f, Rows = 4, Type = LevelType.Complex01, DeathLine = -7f };
        levels[2] = new M03_Level() { Hits = 75, Speed = 3.2f, Rows = 4, Type = LevelType.Simple, DeathLine = -7f };
        levels[3] = new M03_Level() { Hits = 95, Speed = 1.5f, Rows = 4, Type = LevelType.Complex01, DeathLine = -7f };
        levels[4] = new M03_Level() { Hits = 145, Speed = 3.4f, Rows = 4, Type = LevelType.Simple, DeathLine = -7f };
        levels[5] = new M03_Level() { Hits = 165, Speed = 1.5f, Rows = 4, Type = LevelType.Complex01, DeathLine = -7f };
        levels[6] = new M03_Level() { Hits = 215, Speed = 3.6f, Rows = 4, Type = LevelType.Simple, DeathLine = -7f };
        levels[7] = new M03_Level() { Hits = 235, Speed = 1.5f, Rows = 4, Type = LevelType.Complex01, DeathLine = -7f };
        levels[8] = new M03_Level() { Hits = 285, Speed = 3.8f, Rows = 4, Type = LevelType.Simple, DeathLine = -7f };
        levels[9] = new M03_Level() { Hits = 305, Speed = 1.5f, Rows = 4, Type = LevelType.Complex01, DeathLine = -7f };
        levels[10] = new M03_Level() { Hits = 355, Speed = 4.0f, Rows = 4, Type = LevelType.Simple, DeathLine = -7f };
        levels[11] = new M03_Level() { Hits = 375, Speed = 1.5f, Rows = 4, Type = LevelType.Complex01, DeathLine = -7f };
        levels[12] = new M03_Level() { Hits = 425, Speed = 4.2f, Rows = 4, Type = LevelType.Simple, DeathLine = -7f };
        levels[13] = new M03_Level() { Hits = 445, Speed = 1.5f, Rows = 4, Type = LevelType.Complex01, DeathLine = -7f };
        levels[14] = new M03_Level() { Hits = 495, Speed = 4.4f, Rows = 4, Type = LevelType.Simple, DeathLine = -7f };
        levels[15] = new M03_Level() { Hits = 515, Speed = 1.5f, Rows = 4, Type = LevelType.Complex01, DeathLine = -7f };
        levels[16] = new M03_Level() { Hits = 565, Speed = 4.6f, Rows = 4, Type = LevelType.Simple, DeathLine = -7f };
        levels[17] = new M03_Level() { Hits = 585, Speed = 1.5f, Rows = 4, Type = LevelType.Complex01, DeathLine = -7f };
        levels[18] = new M03_Level() { Hits = 635, Speed = 4.8f, Rows = 4, Type = LevelType.Simple, DeathLine = -7f };
        levels[19] = new M03_Level() { Hits = 655, Speed = 1.5f, Rows = 4, Type = LevelType.Complex01, DeathLine = -7f };
        levels[20] = new M03_Level() { Hits = 705, Speed = 5f, Rows = 4, Type = LevelType.Simple, DeathLine = -7f };
        levels[21] = new M03_Level() { Hits = 725, Speed = 1.5f, Rows = 4, Type = LevelType.Complex01, DeathLine = -7f };
        levels[22] = new M03_Level() { Hits = 775, Speed = 5.2f, Rows = 4, Type = LevelType.Simple, DeathLine = -7f };
        levels[23] = new M03_Level() { Hits = 795, Speed = 1.5f, Rows = 4, Type = LevelType.Complex01, DeathLine = -7f };
        levels[24] = new M03_Level() { Hits = 845, Speed = 5.4f, Rows = 4, Type = LevelType.Simple, DeathLine = -7f };
        levels[25] = new M03_Level() { Hits = 865, Speed = 1.5f, Rows = 4, Type = LevelType.Complex01, DeathLine = -7f };
        levels[26] = new M03_Level() { Hits = 915, Speed = 5.6f, Rows = 4, Type = LevelType.Simple, DeathLine = -7f };
        levels[27] = new M03_Level() { Hits = 935, Speed = 1.5f, Rows = 4, Type = LevelType.Complex01, DeathLine = -7f };
        levels[28] = new M03_Level() { Hits = 985, Speed = 5.8f, Rows = 4, Type = LevelType.Simple, DeathLine = -7f };
        levels[29] = new M03_Level() { Hits = 1005, Speed = 1.5f, Rows = 4, Type = LevelType.Complex01, DeathLine = -7f };
        levels[30] = new M03_Level() { Hits = 1055, Speed = 6f, Rows = 4, Type = LevelType.Simple, DeathLine = -7f };
        levels[31] = new M03_Level() { Hits = 1075, Speed = 1.5f, Rows = 4, Type = LevelType.Complex01, DeathLine = -7f };
        levels[32] = new M03_Level() { Hits = 1125, Speed = 6.2f, Rows = 4, Type = LevelType.Simple, DeathLine = -7f };
        levels[33] = new M03_Level() { Hits = 1145, Speed = 1.5f, Rows = 4, Type = LevelType.Complex01, DeathLine = -7f };
        levels[34] = new M03_Level() { Hits = 1195, Speed = 6.4f, Rows = 4, Type = LevelType.Simple, DeathLine = -7f };
        levels[35] = new M03_Level() { Hits = 1215, Speed = 1.5f, Rows = 4, Type = LevelType.Complex01, DeathLine = -7f };
        levels[36] = new M03_Level() { Hits = 1265, Speed = 6.6f, Rows = 4, Type = LevelType.Simple, DeathLine = -7f };
        levels[37] = new M03_Level() { Hits = 1285, Speed = 1.5f, Rows = 4, Type = LevelType.Complex01, DeathLine = -7f };
        levels[38] = new M03_Level() { Hits = 1335, Speed = 6.8f, Rows = 4, Type = LevelType.Simple, DeathLine = -7f };
        levels[39] = new M03_Level() { Hits = 1355, Speed = 1.5f, Rows = 4, Type = LevelType.Complex01, DeathLine = -7f };
        levels[40] = new M03_Level() { Hits = 1405, Speed = 7f, Rows = 4, Type = LevelType.Simple, DeathLine = -7f };
        levels[41] = new M03_Level() { Hits = 1425, Speed = 1.5f, Rows = 4, Type = LevelType.Complex01, DeathLine = -7f };
        levels[42] = new M03_Level() { Hits = 1475, Speed = 7.2f, Rows = 4, Type = LevelType.Simple, DeathLine = -7f };
        levels[43] = new M03_Level() { Hits = 1495, Speed = 1.5f, Rows = 4, Type = LevelType.Complex01, DeathLine = -7f };
        levels[44] = new M03_Level() { Hits = 1545, Speed = 7.4f, Rows = 4, Type = LevelType.Simple, DeathLine = -7f };
        levels[45] = new M03_Level() { Hits = 1565, Speed = 1.5f, Rows = 4, Type = LevelType.Complex01, DeathLine = -7f };
        levels[46] = new M03_Level() { Hits = 1615, Speed = 7.6f, Rows = 4, Type = LevelType.Simple, DeathLine = -7f };
        levels[47] = new M03_Level() { Hits = 1635, Speed = 1.5f, Rows = 4, Type = LevelType.Complex01, DeathLine = -7f };
        levels[48] = new M03_Level() { Hits = 1685, Speed = 7.8f, Rows = 4, Type = LevelType.Simple, DeathLine = -7f };
        levels[49] = new M03_Level() { Hits = 1705, Speed = 1.5f, Rows = 4, Type = LevelType.Complex01, DeathLine = -7f };
    }
}
