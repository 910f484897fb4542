/// <summary>
/// Holds two fixed tables of fifty level settings, one for the left side and one for the right, and
/// picks the entry for M02_GameManager.CurrentLevel on each side. The instance constructor builds
/// the tables into static properties, so an M02_Levels must be created before CurrentLeft or
/// CurrentRight is read. Each side caches its last pick and recomputes it only when the level
/// number rises. The recompute goes through GetCurrent, which reads the table directly below fifty
/// and otherwise asks AutoLevel to derive a new level from entries 30 to 49.
/// </summary>
public class M02_Levels
{
    /// <summary>
    /// Indexed by level number. It is null until the constructor runs, and each new instance
    /// replaces the whole array.
    /// </summary>
    public static M02_Level[] Left { get; private set; }
    /// <summary>
    /// Built with the same fifty slots as Left. GetCurrent checks its bound only against
    /// Left.Length, so the two arrays must keep equal length.
    /// </summary>
    public static M02_Level[] Right { get; private set; }

    /// <summary>
    /// Returns the left-side level for the current level number. It reuses the cached entry unless
    /// the level is back at 0 or has passed the highest level already resolved.
    /// </summary>
    public static M02_Level CurrentLeft
    {
        get
        {
            // Level 0 always resets the cache and the index. This is the only way for the sequence
            // to start over after a higher level was reached.
            if (M02_GameManager.CurrentLevel == 0)
            {
                lastIndexLeft = 0;
                currentLeft = M02_Levels.Left[0];
            }
            else if (M02_GameManager.CurrentLevel > lastIndexLeft)
            {
                // Only a rise refreshes the pick. After level 5, a read at level 3 still returns
                // the level-5 entry, and repeated reads at one generated level keep returning the
                // same AutoLevel object instead of building new ones.
                lastIndexLeft = M02_GameManager.CurrentLevel;
                currentLeft = GetCurrent(true);
            }

            return currentLeft;
        }
    }

    /// <summary>
    /// Follows the same rules as CurrentLeft but keeps its own cache and index, so reading one side
    /// never advances the other.
    /// </summary>
    public static M02_Level CurrentRight
    {
        get
        {
            if (M02_GameManager.CurrentLevel == 0)
            {
                lastIndexRight = 0;
                currentRight = M02_Levels.Right[0];
            }
            else if (M02_GameManager.CurrentLevel > lastIndexRight)
            {
                lastIndexRight = M02_GameManager.CurrentLevel;
                currentRight = GetCurrent(false);
            }

            return currentRight;
        }
    }

    /// <summary>
    /// Last level handed out by CurrentLeft. Being static, it is shared by every caller.
    /// </summary>
    static M02_Level currentLeft;
    /// <summary>
    /// Highest level number CurrentLeft has resolved since the last read at level 0. It is compared
    /// with CurrentLevel to decide whether to recompute.
    /// </summary>
    static int lastIndexLeft;

    /// <summary>
    /// Right-side counterparts of currentLeft and lastIndexLeft, updated only by CurrentRight.
    /// </summary>
    static M02_Level currentRight;
    static int lastIndexRight;

    /// <summary>
    /// Returns the table entry for CurrentLevel on the requested side. Once the level number
    /// reaches the table length of 50, it returns a generated level instead.
    /// </summary>
    private static M02_Level GetCurrent(bool isLeft)
    {
        // Left.Length is the bound for both sides, which holds because Right is also built with 50
        // slots.
        if (M02_GameManager.CurrentLevel < Left.Length)
        {
            return isLeft ? M02_Levels.Left[M02_GameManager.CurrentLevel] : M02_Levels.Right[M02_GameManager.CurrentLevel];
        }
        else
        {
            // Levels 50 and up each get a new object built from the last twenty entries of the
            // table.
            return AutoLevel(isLeft);
        }
    }


    /// <summary>
    /// Builds a level past the end of the table. It copies one of the last twenty entries of the
    /// chosen side, then raises Hits and Speed according to how far the level is past the table,
    /// and fixes DeathLine.
    /// </summary>
    private static M02_Level AutoLevel(bool isLeft)
    {
        // Length of the cycle of source entries. With 50 slots, it confines the source index to
        // 30..49.
        int REPEAT = 20;

        M02_Level newLevel;

        // Hits grows from the left table's final entry (2475) for both sides. Right[49] holds the
        // same value, so both sides start from the same base.
        M02_Level lastLevel = Left[Left.Length - 1];

        // Number of levels past the table: 0 at level 50, 10 at level 60.
        int n = M02_GameManager.CurrentLevel - M02_Levels.Left.Length;

        // Level 50 gives 50 - 20 + 10 = 40, and level 60 gives 30 + 0 = 30. So levels 50-59 copy
        // entries 40-49 and levels 60-69 copy entries 30-39, and the sequence of sources repeats
        // every 20 levels.
        int i = M02_Levels.Left.Length - REPEAT + M02_GameManager.CurrentLevel % REPEAT;

        // Rows and Type are taken from this entry unchanged, so the mix of Simple, Complex and
        // Bonus levels repeats with the source cycle.
        M02_Level source = isLeft ? M02_Levels.Left[i] : M02_Levels.Right[i];

        // Copied field by field so that the overrides below don't alter the shared table entry.
        newLevel = new M02_Level { Hits = source.Hits, Speed = source.Speed, Rows = source.Rows, Type = source.Type, DeathLine = source.DeathLine };

        // Non-Bonus levels add 50 per step past the table, matching the table's own rise of 50 per
        // level, and Bonus levels add 15. Level 50 (source 40, Simple): 2475 + 1 * 50 = 2525.
        // Level 52 (source 42, Bonus): 2475 + 3 * 15 = 2520, which is below level 51's 2575. Speed
        // is then the source speed plus 0.1 per step, so level 60 from Left[30] gets 1 + 10 * 0.1
        // = 2.
        newLevel.Hits = lastLevel.Hits + (n + 1) * (newLevel.Type == LevelType.Bonus ? 15 : 50);

        //El simple hecho de superar todos los retos no te hará más fácil el juego.
        newLevel.Speed = isLeft ? M02_Levels.Left[i].Speed + n * 0.1f : M02_Levels.Right[i].Speed + n * 0.1f;

        // Every generated level gets DeathLine -7, whatever the source entry held (Left[30] has
        // -1, for example).
        newLevel.DeathLine = -7f;

        return newLevel;
    }

    /// <summary>
    /// Instance constructor that fills the static tables. Every index 0..49 of both arrays is
    /// assigned, grouped by Type rather than in index order, so no lookup in GetCurrent meets null.
    /// </summary>
    public M02_Levels()
    {
        // Fifty slots. This length is where GetCurrent switches to AutoLevel, and entries 30..49
        // also feed every generated level.
        Left = new M02_Level[50];

        // Level 0 is the only Left entry whose Hits (15) breaks the rule of 50 * index + 25 that
        // the rest of Left follows.
        Left[0] = new M02_Level
        {
            Hits = 15,
            Speed = 1.5f,
            Rows = 1,
            Type = LevelType.Simple,
            DeathLine = -7f
        };

        // From here Hits rises by 50 per level (75, 125, 175, ...), whichever Type group the entry
        // is written in.
        Left[1] = new M02_Level
        {
            Hits = 75,
            Speed = 1.75f,
            Rows = 1,
            Type = LevelType.Simple,
            DeathLine = -7f
        };

        Left[4] = new M02_Level
        {
            Hits = 225,
            Speed = 1.75f,
            Rows = 2,
            Type = LevelType.Simple,
            DeathLine = -7f
        };

        // DeathLine -2 here stands well above the -6 and -7 of the neighbouring entries, paired
        // with a slow speed of 1.5.
        Left[7] = new M02_Level
        {
            Hits = 375,
            Speed = 1.5f,
            Rows = 2,
            Type = LevelType.Simple,
            DeathLine = -2f
        };

        // Rows drops back to 1 after the two-row entries before it, while speed rises to 2.5.
        Left[10] = new M02_Level
        {
            Hits = 525,
            Speed = 2.5f,
            Rows = 1,
            Type = LevelType.Simple,
            DeathLine = -6f
        };

        Left[11] = new M02_Level
        {
            Hits = 575,
            Speed = 2.75f,
            Rows = 2,
            Type = LevelType.Simple,
            DeathLine = -6f
        };

        Left[13] = new M02_Level
        {
            Hits = 675,
            Speed = 2.5f,
            Rows = 2,
            Type = LevelType.Simple,
            DeathLine = -6f
        };

        Left[14] = new M02_Level
        {
            Hits = 725,
            Speed = 3.25f,
            Rows = 2,
            Type = LevelType.Simple,
            DeathLine = -5f
        };

        Left[16] = new M02_Level
        {
            Hits = 825,
            Speed = 3f,
            Rows = 2,
            Type = LevelType.Simple,
            DeathLine = -5f
        };

        Left[17] = new M02_Level
        {
            Hits = 875,
            Speed = 2.75f,
            Rows = 3,
            Type = LevelType.Simple,
            DeathLine = -5f,
        };

        Left[20] = new M02_Level
        {
            Hits = 1025,
            Speed = 2.5f,
            Rows = 3,
            Type = LevelType.Simple,
            DeathLine = -5f,
        };

        Left[21] = new M02_Level
        {
            Hits = 1075,
            Speed = 3.25f,
            Rows = 2,
            Type = LevelType.Simple,
            DeathLine = -5f,
        };

        // Speed 1 with DeathLine -2 repeats the pairing of a slow speed with a high line seen at
        // Left[7].
        Left[23] = new M02_Level
        {
            Hits = 1175,
            Speed = 1f,
            Rows = 3,
            Type = LevelType.Simple,
            DeathLine = -2f
        };

        Left[24] = new M02_Level
        {
            Hits = 1225,
            Speed = 3.25f,
            Rows = 2,
            Type = LevelType.Simple,
            DeathLine = -7f
        };
        Left[26] = new M02_Level
        {
            Hits = 1325,
            Speed = 3f,
            Rows = 2,
            Type = LevelType.Simple,
            DeathLine = -6f,
        };

        Left[27] = new M02_Level
        {
            Hits = 1375,
            Speed = 3.75f,
            Rows = 2,
            Type = LevelType.Simple,
            DeathLine = -5f,
        };

        // Source for generated levels 60, 80, 100 and so on. Its Speed of 1 becomes 2 at level 60,
        // and its DeathLine of -1 is not carried over.
        Left[30] = new M02_Level
        {
            Hits = 1525,
            Speed = 1f,
            Rows = 3,
            Type = LevelType.Simple,
            DeathLine = -1f
        };

        Left[31] = new M02_Level
        {
            Hits = 1575,
            Speed = 2.5f,
            Rows = 3,
            Type = LevelType.Simple,
            DeathLine = -5f
        };

        Left[33] = new M02_Level
        {
            Hits = 1675,
            Speed = 2.25f,
            Rows = 3,
            Type = LevelType.Simple,
            DeathLine = -4f
        };

        Left[34] = new M02_Level
        {
            Hits = 1725,
            Speed = 3f,
            Rows = 3,
            Type = LevelType.Simple,
            DeathLine = -4f
        };

        Left[36] = new M02_Level
        {
            Hits = 1825,
            Speed = 3f,
            Rows = 3,
            Type = LevelType.Simple,
            DeathLine = -4f
        };

        Left[37] = new M02_Level
        {
            Hits = 1875,
            Speed = 3.75f,
            Rows = 3,
            Type = LevelType.Simple,
            DeathLine = -5f
        };

        // Source for generated levels 50, 70, 90 and so on. Level 50 copies Rows 3, Type Simple
        // and Speed 3.25 from here, with Hits 2525.
        Left[40] = new M02_Level
        {
            Hits = 2025,
            Speed = 3.25f,
            Rows = 3,
            Type = LevelType.Simple,
            DeathLine = -5f
        };
        Left[41] = new M02_Level
        {
            Hits = 2075,
            Speed = 4f,
            Rows = 3,
            Type = LevelType.Simple,
            DeathLine = -7f
        };

        Left[43] = new M02_Level
        {
            Hits = 2175,
            Speed = 3.5f,
            Rows = 3,
            Type = LevelType.Simple,
            DeathLine = -5f
        };
        Left[44] = new M02_Level
        {
            Hits = 2225,
            Speed = 4f,
            Rows = 3,
            Type = LevelType.Simple,
            DeathLine = -5f
        };

        // Complex01 appears on Left at indices 3, 6, 19, 39 and 46. Right uses other indices for
        // this type, so the two sides can differ in Type on the same level.
        Left[3] = new M02_Level
        {
            Hits = 175,
            Speed = 1.75f,
            Rows = 2,
            Type = LevelType.Complex01,
            DeathLine = -7f
        };

        Left[6] = new M02_Level
        {
            Hits = 325,
            Speed = 2f,
            Rows = 2,
            Type = LevelType.Complex01,
            DeathLine = -6f
        };

        Left[19] = new M02_Level
        {
            Hits = 975,
            Speed = 2.25f,
            Rows = 2,
            Type = LevelType.Complex01,
            DeathLine = -5f
        };

        Left[39] = new M02_Level
        {
            Hits = 1975,
            Speed = 2.25f,
            Rows = 3,
            Type = LevelType.Complex01,
            DeathLine = -4f
        };

        Left[46] = new M02_Level
        {
            Hits = 2325,
            Speed = 2.25f,
            Rows = 3,
            Type = LevelType.Complex01,
            DeathLine = -4f
        };

        // Complex02 appears at 8, 29, 47 and 49. Right shares 8, 47 and 49 but has 14 where Left
        // has 29.
        Left[8] = new M02_Level
        {
            Hits = 425,
            Speed = 1f,
            Rows = 2,
            Type = LevelType.Complex02,
            DeathLine = -6f
        };

        Left[29] = new M02_Level
        {
            Hits = 1475,
            Speed = 1.5f,
            Rows = 3,
            Type = LevelType.Complex02,
            DeathLine = -5f
        };


        Left[47] = new M02_Level
        {
            Hits = 2375,
            Speed = 1.25f,
            Rows = 3,
            Type = LevelType.Complex02,
            DeathLine = -5f
        };

        // Last entry. Its Hits of 2475 is the base AutoLevel adds to for both sides, so changing
        // it shifts the Hits of every generated level.
        Left[49] = new M02_Level
        {
            Hits = 2475,
            Speed = 2f,
            Rows = 3,
            Type = LevelType.Complex02,
            DeathLine = -4f
        };

        // Bonus slots are the same fifteen indices on both sides with matching Hits, so both sides
        // reach a Bonus level on the same level number.
        Left[2] = new M02_Level
        {
            Hits = 125,
            Speed = 2.75f,
            Rows = 2,
            Type = LevelType.Bonus,
            DeathLine = -7f
        };

        Left[5] = new M02_Level
        {
            Hits = 275,
            Speed = 2.75f,
            Rows = 2,
            Type = LevelType.Bonus,
            DeathLine = -7f
        };

        Left[9] = new M02_Level
        {
            Hits = 475,
            Speed = 3.25f,
            Rows = 2,
            Type = LevelType.Bonus,
            DeathLine = -7f
        };

        Left[12] = new M02_Level
        {
            Hits = 625,
            Speed = 3.5f,
            Rows = 2,
            Type = LevelType.Bonus,
            DeathLine = -7f
        };

        Left[15] = new M02_Level
        {
            Hits = 775,
            Speed = 3.25f,
            Rows = 3,
            Type = LevelType.Bonus,
            DeathLine = -7f
        };

        Left[18] = new M02_Level
        {
            Hits = 925,
            Speed = 3f,
            Rows = 3,
            Type = LevelType.Bonus,
            DeathLine = -7f
        };

        Left[22] = new M02_Level
        {
            Hits = 1125,
            Speed = 3f,
            Rows = 3,
            Type = LevelType.Bonus,
            DeathLine = -7f
        };

        Left[25] = new M02_Level
        {
            Hits = 1275,
            Speed = 3f,
            Rows = 3,
            Type = LevelType.Bonus,
            DeathLine = -7f
        };

        Left[28] = new M02_Level
        {
            Hits = 1425,
            Speed = 3.5f,
            Rows = 3,
            Type = LevelType.Bonus,
            DeathLine = -7f
        };

        // Among sources 30..49, Bonus entries sit at 32, 35, 38, 42, 45 and 48. Generated levels
        // copied from them add 15 instead of 50 per step to Hits.
        Left[32] = new M02_Level
        {
            Hits = 1625,
            Speed = 3.5f,
            Rows = 3,
            Type = LevelType.Bonus,
            DeathLine = -7f
        };

        Left[35] = new M02_Level
        {
            Hits = 1775,
            Speed = 3.5f,
            Rows = 3,
            Type = LevelType.Bonus,
            DeathLine = -7f
        };

        Left[38] = new M02_Level
        {
            Hits = 1925,
            Speed = 3f,
            Rows = 3,
            Type = LevelType.Bonus,
            DeathLine = -7f
        };

        Left[42] = new M02_Level
        {
            Hits = 2125,
            Speed = 3f,
            Rows = 3,
            Type = LevelType.Bonus,
            DeathLine = -7f
        };

        Left[45] = new M02_Level
        {
            Hits = 2275,
            Speed = 3.25f,
            Rows = 3,
            Type = LevelType.Bonus,
            DeathLine = -7f
        };

        Left[48] = new M02_Level
        {
            Hits = 2425,
            Speed = 3.25f,
            Rows = 3,
            Type = LevelType.Bonus,
            DeathLine = -7f
        };

        // ------------------------------------------------------------------- RIGHT

        Right = new M02_Level[50];

        // Same Hits and Rows as Left[0], but a slower speed of 1 instead of 1.5.
        Right[0] = new M02_Level
        {
            Hits = 15,
            Speed = 1f,
            Rows = 1,
            Type = LevelType.Simple,
            DeathLine = -7f
        };

        Right[1] = new M02_Level
        {
            Hits = 75,
            Speed = 2f,
            Rows = 1,
            Type = LevelType.Simple,
            DeathLine = -7f
        };

        Right[3] = new M02_Level
        {
            Hits = 175,
            Speed = 2.5f,
            Rows = 2,
            Type = LevelType.Simple,
            DeathLine = -7f
        };

        Right[4] = new M02_Level
        {
            Hits = 225,
            Speed = 2.25f,
            Rows = 1,
            Type = LevelType.Simple,
            DeathLine = -7f
        };

        // DeathLine -2 with a slow speed, like Left[7] one level later.
        Right[6] = new M02_Level
        {
            Hits = 375,
            Speed = 1.25f,
            Rows = 1,
            Type = LevelType.Simple,
            DeathLine = -2f
        };

        // Lv 10

        Right[10] = new M02_Level
        {
            Hits = 525,
            Speed = 2.5f,
            Rows = 1,
            Type = LevelType.Simple,
            DeathLine = -6f
        };

        Right[13] = new M02_Level
        {
            Hits = 675,
            Speed = 3.25f,
            Rows = 2,
            Type = LevelType.Simple,
            DeathLine = -6f
        };

        Right[16] = new M02_Level
        {
            Hits = 825,
            Speed = 3.25f,
            Rows = 2,
            Type = LevelType.Simple,
            DeathLine = -5f,
        };

        Right[17] = new M02_Level
        {
            Hits = 875,
            Speed = 2.5f,
            Rows = 2,
            Type = LevelType.Simple,
            DeathLine = -5f,
        };

        // Right departs from the Hits rule of 50 * index + 25 in four slots: 11 and 19 hold 975
        // and 575, and 31 and 39 hold 1975 and 1575. So Hits here is lower than at Right[17]
        // (875).
        Right[19] = new M02_Level
        {
            Hits = 575,
            Speed = 3.35f,
            Rows = 2,
            Type = LevelType.Simple,
            DeathLine = -6f
        };

        Right[20] = new M02_Level
        {
            Hits = 1025,
            Speed = 3.5f,
            Rows = 2,
            Type = LevelType.Simple,
            DeathLine = -5f,
        };

        Right[21] = new M02_Level
        {
            Hits = 1075,
            Speed = 3.25f,
            Rows = 2,
            Type = LevelType.Simple,
            DeathLine = -5f,
        };

        Right[24] = new M02_Level
        {
            Hits = 1225,
            Speed = 2.5f,
            Rows = 3,
            Type = LevelType.Simple,
            DeathLine = -7f
        };

        Right[26] = new M02_Level
        {
            Hits = 1325,
            Speed = 3.25f,
            Rows = 3,
            Type = LevelType.Simple,
            DeathLine = -6f,
        };

        Right[27] = new M02_Level
        {
            Hits = 1375,
            Speed = 3f,
            Rows = 3,
            Type = LevelType.Simple,
            DeathLine = -5f,
        };

        Right[30] = new M02_Level
        {
            Hits = 1525,
            Speed = 1.5f,
            Rows = 3,
            Type = LevelType.Simple,
            DeathLine = -1f
        };

        Right[33] = new M02_Level
        {
            Hits = 1675,
            Speed = 3.5f,
            Rows = 2,
            Type = LevelType.Simple,
            DeathLine = -4f
        };

        Right[34] = new M02_Level
        {
            Hits = 1725,
            Speed = 3.25f,
            Rows = 2,
            Type = LevelType.Simple,
            DeathLine = -4f
        };

        Right[36] = new M02_Level
        {
            Hits = 1825,
            Speed = 3.75f,
            Rows = 3,
            Type = LevelType.Simple,
            DeathLine = -4f
        };

        Right[37] = new M02_Level
        {
            Hits = 1875,
            Speed = 3.25f,
            Rows = 3,
            Type = LevelType.Simple,
            DeathLine = -5f
        };

        // Hits 1575 is below Right[37]'s 1875. Index 39 is a source for generated levels 69, 89
        // and so on, which copy its Rows, Type and Speed, but AutoLevel recomputes Hits from
        // Left[49].
        Right[39] = new M02_Level
        {
            Hits = 1575,
            Speed = 3.25f,
            Rows = 3,
            Type = LevelType.Simple,
            DeathLine = -5f
        };

        Right[40] = new M02_Level
        {
            Hits = 2025,
            Speed = 3.5f,
            Rows = 3,
            Type = LevelType.Simple,
            DeathLine = -5f
        };
        Right[41] = new M02_Level
        {
            Hits = 2075,
            Speed = 3.75f,
            Rows = 3,
            Type = LevelType.Simple,
            DeathLine = -7f
        };

        Right[43] = new M02_Level
        {
            Hits = 2175,
            Speed = 4f,
            Rows = 3,
            Type = LevelType.Simple,
            DeathLine = -5f
        };
        Right[44] = new M02_Level
        {
            Hits = 2225,
            Speed = 3.5f,
            Rows = 3,
            Type = LevelType.Simple,
            DeathLine = -5f
        };

        Right[7] = new M02_Level
        {
            Hits = 325,
            Speed = 1.5f,
            Rows = 1,
            Type = LevelType.Complex01,
            DeathLine = -6f
        };

        Right[11] = new M02_Level
        {
            Hits = 975,
            Speed = 2.25f,
            Rows = 3,
            Type = LevelType.Complex01,
            DeathLine = -5f
        };

        Right[23] = new M02_Level
        {
            Hits = 1175,
            Speed = 1.5f,
            Rows = 2,
            Type = LevelType.Complex01,
            DeathLine = -2f
        };

        Right[29] = new M02_Level
        {
            Hits = 1475,
            Speed = 2.25f,
            Rows = 2,
            Type = LevelType.Complex01,
            DeathLine = -5f
        };

        // Type differs from Left[31] (Simple). Generated right-side levels from index 31 (61, 81,
        // ...) therefore keep Complex01, while the matching left-side ones stay Simple.
        Right[31] = new M02_Level
        {
            Hits = 1975,
            Speed = 2.5f,
            Rows = 3,
            Type = LevelType.Complex01,
            DeathLine = -4f
        };

        Right[46] = new M02_Level
        {
            Hits = 2325,
            Speed = 2.75f,
            Rows = 3,
            Type = LevelType.Complex01,
            DeathLine = -4f
        };

        Right[8] = new M02_Level
        {
            Hits = 425,
            Speed = 1f,
            Rows = 3,
            Type = LevelType.Complex02,
            DeathLine = -6f
        };

        Right[14] = new M02_Level
        {
            Hits = 725,
            Speed = 1.25f,
            Rows = 2,
            Type = LevelType.Complex02,
            DeathLine = -5f
        };


        Right[47] = new M02_Level
        {
            Hits = 2375,
            Speed = 1.75f,
            Rows = 3,
            Type = LevelType.Complex02,
            DeathLine = -5f
        };

        // Copied by AutoLevel for levels 59, 79 and so on, but only its Rows, Type and Speed; its
        // Hits is never read there.
        Right[49] = new M02_Level
        {
            Hits = 2475,
            Speed = 1.5f,
            Rows = 3,
            Type = LevelType.Complex02,
            DeathLine = -4f
        };

        // Each Right Bonus entry is slower than the Left entry at the same index; Right stays
        // within 1.5 to 2.75, while Left uses 2.75 to 3.5.
        Right[2] = new M02_Level
        {
            Hits = 125,
            Speed = 1.75f,
            Rows = 2,
            Type = LevelType.Bonus,
            DeathLine = -7f
        };

        Right[5] = new M02_Level
        {
            Hits = 275,
            Speed = 2f,
            Rows = 2,
            Type = LevelType.Bonus,
            DeathLine = -7f
        };

        Right[9] = new M02_Level
        {
            Hits = 475,
            Speed = 2.25f,
            Rows = 2,
            Type = LevelType.Bonus,
            DeathLine = -7f
        };

        Right[12] = new M02_Level
        {
            Hits = 625,
            Speed = 2.5f,
            Rows = 2,
            Type = LevelType.Bonus,
            DeathLine = -7f
        };

        Right[15] = new M02_Level
        {
            Hits = 775,
            Speed = 2.75f,
            Rows = 3,
            Type = LevelType.Bonus,
            DeathLine = -7f
        };

        Right[18] = new M02_Level
        {
            Hits = 925,
            Speed = 2.5f,
            Rows = 3,
            Type = LevelType.Bonus,
            DeathLine = -7f
        };

        Right[22] = new M02_Level
        {
            Hits = 1125,
            Speed = 2.5f,
            Rows = 3,
            Type = LevelType.Bonus,
            DeathLine = -7f
        };

        Right[25] = new M02_Level
        {
            Hits = 1275,
            Speed = 2.5f,
            Rows = 3,
            Type = LevelType.Bonus,
            DeathLine = -7f
        };

        Right[28] = new M02_Level
        {
            Hits = 1425,
            Speed = 2f,
            Rows = 3,
            Type = LevelType.Bonus,
            DeathLine = -7f
        };

        Right[32] = new M02_Level
        {
            Hits = 1625,
            Speed = 2f,
            Rows = 3,
            Type = LevelType.Bonus,
            DeathLine = -7f
        };

        Right[35] = new M02_Level
        {
            Hits = 1775,
            Speed = 2f,
            Rows = 3,
            Type = LevelType.Bonus,
            DeathLine = -7f
        };

        Right[38] = new M02_Level
        {
            Hits = 1925,
            Speed = 1.5f,
            Rows = 3,
            Type = LevelType.Bonus,
            DeathLine = -7f
        };

        Right[42] = new M02_Level
        {
            Hits = 2125,
            Speed = 1.5f,
            Rows = 3,
            Type = LevelType.Bonus,
            DeathLine = -7f
        };

        Right[45] = new M02_Level
        {
            Hits = 2275,
            Speed = 1.75f,
            Rows = 3,
            Type = LevelType.Bonus,
            DeathLine = -7f
        };

        Right[48] = new M02_Level
        {
            Hits = 2425,
            Speed = 1.75f,
            Rows = 3,
            Type = LevelType.Bonus,
            DeathLine = -7f
        };
    }


}
