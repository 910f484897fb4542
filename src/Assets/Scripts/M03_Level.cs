/// <summary>
/// Holds one level's settings: hit threshold, speed, row count, level type, death-line value.
/// </summary>
public class M03_Level
{
    public int Hits;
    public float Speed;
    public int Rows;
    public LevelType Type;
    public float DeathLine;
}
