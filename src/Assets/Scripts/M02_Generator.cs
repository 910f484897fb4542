/*
 * Spawns, moves and clears the hexagons of one lane. Each instance registers itself as the static
 * Left or Right by IsLeftGenerator. Hexagons is ordered front first: index 0 is the one falling
 * toward the death line, and M02_Hexagon.DestroyHexagon removes that entry from the list. While
 * play is on, Update adds a hexagon whenever the newest one has moved down past y = 1, and it
 * drives the front hexagon, stacking the rest above it. Game events clear the lane, reload Speed
 * from the level data, or empty the lane one hexagon at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class M02_Generator : MonoBehaviour
{
	// ================================

	public static M02_Generator Left;
    
    public static M02_Generator Right;

    /// <summary>
    /// Vertical gap between stacked hexagons in MoveHexagons.
    /// </summary>
    public const float HEXAGON_OFFSET = 1.6f;

    /// <summary>
    /// Front-first list shared with M02_GameManager and M02_Hexagon, which read and remove index 0.
    /// </summary>
    public List<GameObject> Hexagons { get; set; }

    public float Speed = 0;

    public bool IsLeftGenerator = false;

    /// <summary>
    /// Previous type, used by SelectType to avoid similar hexagons in a row.
    /// </summary>
    private M02_HexagonType lastType;

    // ================================

    private void Awake()
    {
        M02_GameManager.OnNewGame += M02_GameManager_OnNewGame;
        M02_GameManager.OnLevelUP += M02_GameManager_OnLevelUP;
        M02_GameManager.OnEndGame += M02_GameManager_OnEndGame;
        M02_GameManager.OnBombUsed += M02_GameManager_OnBombUsed;

        Hexagons = new List<GameObject>();
        // Only the first generator of each side becomes the static reference; later ones keep
        // running but are never read through Left or Right.
        if (IsLeftGenerator && Left == null)
            Left = this;
        if (!IsLeftGenerator && Right == null)
            Right = this;
    }

    private void M02_GameManager_OnNewGame()
    {
        ClearScreen();
        Speed = IsLeftGenerator ? M02_Levels.CurrentLeft.Speed : M02_Levels.CurrentRight.Speed;
        // Play resumes here as well as in M02_GameManager.NewGame.
        M02_GameManager.IsPlaying = true;
    }

    private void M02_GameManager_OnLevelUP()
    {
        Speed = IsLeftGenerator ? M02_Levels.CurrentLeft.Speed : M02_Levels.CurrentRight.Speed;
    }

    private void M02_GameManager_OnBombUsed()
    {
        StartCoroutine(ClearScreenSortedCoroutine(true));
    }

    private void M02_GameManager_OnEndGame()
    {
        StartCoroutine(ClearScreenSortedCoroutine(false));
        // Stops Update here and in the manager; the clearing coroutine keeps running regardless.
        M02_GameManager.IsPlaying = false;
    }

    private void OnEnable()
    {
        ClearScreen();
    }

    private void Update()
    {
        if (M02_GameManager.IsPlaying)
        {
            CheckGeneration();
            MoveHexagons();
        }
    }

    private void CheckGeneration()
    {
        if (Speed > 0)
        {
            // Generation needs Speed > 0, so the bomb and end-game clears (which zero Speed) pause
            // spawning. A new hexagon is added when the lane is empty or its newest hexagon is
            // below local y 1.
            if (Hexagons.Count == 0 || Hexagons[Hexagons.Count - 1].transform.localPosition.y < 1f)
                Generate();
        }
    }

    public void Generate()
    {
        M02_HexagonType type = SelectType();
        GameObject hexagon = SelectPrefab(type);
        // Row is a random child index under this generator, so the generator needs at least Rows
        // child transforms.
        int row = Random.Range(0, IsLeftGenerator ? M02_Levels.CurrentLeft.Rows : M02_Levels.CurrentRight.Rows);

        // Placing hexagons under row children is what ClearScreen relies on to find and destroy
        // them.
        hexagon.transform.parent = transform.GetChild(row);
        hexagon.transform.localPosition = Vector3.zero;

        // Type and IsLeft are set right after AddComponent, before the hexagon's Start runs and
        // computes Points from Type.
        M02_Hexagon hexagonComponent = hexagon.AddComponent<M02_Hexagon>();
        hexagonComponent.Type = type;
        hexagonComponent.IsLeft = IsLeftGenerator;

        Hexagons.Add(hexagon);
    }

    private M02_HexagonType SelectType()
    {
        // Random.Range with ints excludes the upper bound, so this picks 1 to 4: Blue, Red, Grey_O
        // or Grey_X.
        M02_HexagonType newType = (M02_HexagonType)Random.Range(1, 5);

        LevelType type = IsLeftGenerator ? M02_Levels.CurrentLeft.Type : M02_Levels.CurrentRight.Type;

        switch (type)
        {
            case LevelType.Simple:
                // Simple levels only forbid repeating the exact previous type.
                while (newType == lastType)
                    newType = (M02_HexagonType)Random.Range(1, 5);
                break;
            case LevelType.Bonus:
                // Picks 11 or 12, a blue or red bonus hexagon.
                newType = (M02_HexagonType)Random.Range(11, 13);
                break;
            case LevelType.Complex01:
            case LevelType.Complex02:
                bool condBB = true;
                bool condRR = true;
                bool condGG = true;
                bool condXX = true;
                bool condOO = true;
                bool condPuPu = true;
                bool condPuR = true;
                bool condPuB = true;

                // The chance of wider types grows with level. It draws 1 to Left.Length - 1 and
                // allows them when the draw is at most CurrentLevel; at level 0 this is never
                // true.
                bool AllowRandomTypes = Random.Range(1, M02_Levels.Left.Length) <= M02_GameManager.CurrentLevel;

                while (condBB || condRR || condGG || condXX || condOO || condPuPu || condPuR || condPuB)
                {
                    // Complex01 with the allowance draws types 1 to 8 (up to Purple); Complex02
                    // draws 1 to 12, including Red_X, Blue_O and the bonus types. Without it both
                    // draw 1 to 4.
                    if (type == LevelType.Complex01)
                        newType = (M02_HexagonType)Random.Range(1, AllowRandomTypes ? 9 : 5);
                    if (type == LevelType.Complex02)
                        newType = (M02_HexagonType)Random.Range(1, AllowRandomTypes ? 13 : 5);

                    // A candidate is redrawn while its enum name shares a colour or symbol
                    // substring with the previous one, or mixes Purple with Red or Blue. For
                    // example, after Blue_X, Grey_X fails on X and Blue_O fails on Blue, but Red
                    // passes.
                    condBB = newType.ToString().Contains("Blue") && lastType.ToString().Contains("Blue");
                    condRR = newType.ToString().Contains("Red") && lastType.ToString().Contains("Red");
                    condGG = newType.ToString().Contains("Grey") && lastType.ToString().Contains("Grey");
                    condXX = newType.ToString().Contains("X") && lastType.ToString().Contains("X");
                    condOO = newType.ToString().Contains("O") && lastType.ToString().Contains("O");
                    condPuPu = newType.ToString().Contains("Purple") && lastType.ToString().Contains("Purple");
                    condPuR = (newType.ToString().Contains("Purple") && lastType.ToString().Contains("Red")) || (newType.ToString().Contains("Red") && lastType.ToString().Contains("Purple"));
                    condPuB = (newType.ToString().Contains("Purple") && lastType.ToString().Contains("Blue")) || (newType.ToString().Contains("Blue") && lastType.ToString().Contains("Purple"));
                }
                break;
        }

        // Stored for every level type, so the next hexagon is compared with this one.
        lastType = newType;
        return newType;
    }

    private GameObject SelectPrefab(M02_HexagonType type)
    {
        GameObject hexagon = null;
        switch (type)
        {
            case M02_HexagonType.Blue:
                // Each type loads its own prefab from Resources and creates a new instance per
                // call; bonus prefabs use a Colour_Bonus name.
                hexagon = Instantiate(Resources.Load("Prefabs/HEX/HEX_Blue")) as GameObject;
                break;
            case M02_HexagonType.Red:
                hexagon = Instantiate(Resources.Load("Prefabs/HEX/HEX_Red")) as GameObject;
                break;
            case M02_HexagonType.Grey_O:
                hexagon = Instantiate(Resources.Load("Prefabs/HEX/HEX_Grey_O")) as GameObject;
                break;
            case M02_HexagonType.Grey_X:
                hexagon = Instantiate(Resources.Load("Prefabs/HEX/HEX_Grey_X")) as GameObject;
                break;
            case M02_HexagonType.Blue_O:
                hexagon = Instantiate(Resources.Load("Prefabs/HEX/HEX_Blue_O")) as GameObject;
                break;
            case M02_HexagonType.Blue_X:
                hexagon = Instantiate(Resources.Load("Prefabs/HEX/HEX_Blue_X")) as GameObject;
                break;
            case M02_HexagonType.Grey_XO:
                hexagon = Instantiate(Resources.Load("Prefabs/HEX/HEX_Grey_XO")) as GameObject;
                break;
            case M02_HexagonType.Purple:
                hexagon = Instantiate(Resources.Load("Prefabs/HEX/HEX_Purple")) as GameObject;
                break;
            case M02_HexagonType.Red_O:
                hexagon = Instantiate(Resources.Load("Prefabs/HEX/HEX_Red_O")) as GameObject;
                break;
            case M02_HexagonType.Red_X:
                hexagon = Instantiate(Resources.Load("Prefabs/HEX/HEX_Red_X")) as GameObject;
                break;
            case M02_HexagonType.Bonus_Blue:
                hexagon = Instantiate(Resources.Load("Prefabs/HEX/HEX_Blue_Bonus")) as GameObject;
                break;
            case M02_HexagonType.Bonus_Red:
                hexagon = Instantiate(Resources.Load("Prefabs/HEX/HEX_Red_Bonus")) as GameObject;
                break;
        }
        return hexagon;
    }

    private void MoveHexagons()
    {
        if (Hexagons.Count > 0)
        {
            Vector3 start = Hexagons[0].transform.localPosition;
            // The front hexagon falls at a fixed 10 units per second until it is below y -5, then
            // at the level Speed.
            float speed = start.y > -5f ? 10f : Speed;
            Hexagons[0].transform.localPosition -= new Vector3(0, speed * Time.smoothDeltaTime, 0);

            // The rest are set from the front's position at the start of this frame, each
            // HEXAGON_OFFSET higher per index. Their x and z are reset to 0.
            for (int i = 1; i < Hexagons.Count; i++)
                Hexagons[i].transform.localPosition = new Vector3(0, start.y + i * HEXAGON_OFFSET, 0);
        }
    }

    /// <summary>
    /// Speed 0 blocks spawning while the lane empties. Each DestroyHexagon call removes index 0, so
    /// the loop takes one hexagon every 0.1 s, then restores the level speed.
    /// </summary>
    private IEnumerator ClearScreenSortedCoroutine(bool isDestroyedByUser)
    {
        Speed = 0;
        while (Hexagons.Count > 0)
        {
            GameObject hexagon = Hexagons[0];
            hexagon.GetComponent<M02_Hexagon>().DestroyHexagon(isDestroyedByUser);
            yield return new WaitForSeconds(0.1f);
        }
        Speed = IsLeftGenerator ? M02_Levels.CurrentLeft.Speed : M02_Levels.CurrentRight.Speed;
    }

    /// <summary>
    /// Destroying every grandchild (the hexagons under each row) is deferred by Unity to the end of
    /// the frame, but the list is emptied at once.
    /// </summary>
    private void ClearScreen()
    {
        for (int i = 0; i < transform.childCount; i++)
            for (int j = 0; j < transform.GetChild(i).childCount; j++)
                Destroy(transform.GetChild(i).GetChild(j).gameObject);
        Hexagons.Clear();
    }

    private void OnDestroy()
    {
        M02_GameManager.OnNewGame -= M02_GameManager_OnNewGame;
        M02_GameManager.OnLevelUP -= M02_GameManager_OnLevelUP;
        M02_GameManager.OnEndGame -= M02_GameManager_OnEndGame;
        M02_GameManager.OnBombUsed -= M02_GameManager_OnBombUsed;
    }
}
