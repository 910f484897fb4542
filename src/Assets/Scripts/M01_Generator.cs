/*
 * Spawns, moves and clears the falling hexagon chains for the M01 game mode, in response to static
 * events of M01_GameManager. While playing, each frame adds a hexagon under a random row child
 * once the spawn interval has passed and the newest hexagon has fallen low enough. It then moves
 * the front hexagon and restacks the rest above it. The static Hexagons list is shared with
 * M01_Hexagon, which removes index 0 whenever one is destroyed, and with M01_NextHexagon, which
 * tracks its first element. Speed is reloaded from M01_Levels.Current on new game and level up,
 * and set to zero while a clear coroutine runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class M01_Generator : MonoBehaviour
{
    /// <summary>
    /// Vertical local spacing between consecutive hexagons in a chain, applied by MoveHexagons.
    /// </summary>
    public const float HEXAGON_OFFSET = 1.6f;

    /// <summary>
    /// Shared fall and spawn rate. At zero, spawning halts, and movement halts once the front
    /// hexagon is below local y -5.
    /// </summary>
    public static float Speed = 0f;
    /// <summary>
    /// Live hexagons in front-to-back order. Index 0 is the lowest and is the entry that
    /// M01_Hexagon.DestroyHexagon removes.
    /// </summary>
    public static List<GameObject> Hexagons;

    /// <summary>
    /// Time.time of the last check that passed the spawn interval, whether or not a hexagon was
    /// spawned.
    /// </summary>
    private float startGenerationTime;

    /// <summary>
    /// Type returned by the previous SelectType call, used to avoid repeats. It starts at 0, which
    /// matches no named type.
    /// </summary>
    private M01_HexagonType lastType;

    private void Awake()
    {
        // These are static events, so OnDestroy must remove each handler or the events keep
        // calling this destroyed component.
        M01_GameManager.OnNewGame += M01_GameManager_OnNewGame;
        M01_GameManager.OnLevelUP += M01_GameManager_OnLevelUP;
        M01_GameManager.OnEndGame += M01_GameManager_OnEndGame;

        M01_GameManager.OnBombUsed += M01_GameManager_OnBombUsed;
        
        Hexagons = new List<GameObject>();
    }

    private void M01_GameManager_OnNewGame()
    {       
        // Old hexagons are destroyed before play resumes, so the list and the scene start empty
        // together.
        ClearScreen();
        Speed = M01_Levels.Current.Speed;
        M01_GameManager.IsPlaying = true;
    }

    private void M01_GameManager_OnLevelUP()
    {
        Speed = M01_Levels.Current.Speed;
    }

    private void M01_GameManager_OnBombUsed()
    {
        // Passing true makes each cleared hexagon score as if the player had destroyed it.
        StartCoroutine(ClearScreenSortedCoroutine(true));
    }

    private void M01_GameManager_OnEndGame()
    {     
        // Clears without scoring. IsPlaying goes false right after, so Update stops spawning and
        // moving while the coroutine keeps removing hexagons.
        StartCoroutine(ClearScreenSortedCoroutine(false));

        M01_GameManager.IsPlaying = false;
    }
    
    private void Update()
    {
        if (M01_GameManager.IsPlaying)
        {
            CheckGeneration();
            MoveHexagons();
        }
    }

    private void CheckGeneration()
    {
        // Spawn interval in seconds: at Speed 2 the delay is 1 / 4 = 0.25 s, and at Speed 1.25 it
        // is 0.4 s.
        float delay = 1f / (Speed * 2f);

        if (Speed == 0)
        {
            return;
        }

        if (Time.time - startGenerationTime > delay)
        {
            // Genera el primer hexagono.
            if (Hexagons.Count == 0 || Hexagons[Hexagons.Count - 1].transform.localPosition.y < 1f)
            {
                // MoveHexagons places the newest hexagon at front y + (n - 1) × 1.6, so this check
                // caps how high the chain reaches before another hexagon is added.
                Generate();
            }

            // The timer restarts even when nothing spawned, so a blocked spawn waits a full
            // interval before the next try.
            startGenerationTime = Time.time;
        }
    }

    public void Generate()
    {
        // Seleccion del tipo de Hexagono.
        M01_HexagonType type = SelectType();
        // This holds a fresh instance rather than the loaded asset, so reparenting it leaves the
        // resource untouched.
        GameObject hexagonPrefab = SelectPrefab(type);        

        // Se selecciona una fila aleatoria.
        int selectRow = Random.Range(0, M01_Levels.Current.Rows);

        // Integer Random.Range excludes its maximum, so rows 0 to Rows - 1 are chosen. This object
        // needs at least Rows children.
        hexagonPrefab.transform.parent = transform.GetChild(selectRow);

        // Agrega un Hexagono en la posicion 0 (spawn).
        hexagonPrefab.transform.localPosition = Vector3.zero;

        // Agregar componente M01_Hexagon y agregar a la lista Hexagons.
        M01_Hexagon hexagon = hexagonPrefab.AddComponent<M01_Hexagon>();
        // Type is set right after AddComponent and before the component's Start runs, so SetPoints
        // sees the right type.
        hexagon.Type = type;
        Hexagons.Add(hexagonPrefab);
    }

    /// <summary>
    /// Simple levels draw 1–4 (Blue, Red, Grey_O, Grey_X) until the result differs from lastType.
    /// Complex levels redraw until the candidate and lastType share no colour and no X or O mark,
    /// and form no Purple–Red or Purple–Blue pair, all compared through the enum names. Bonus
    /// levels draw 11 or 12 with no repeat check.
    /// </summary>
    private M01_HexagonType SelectType()
    {
        M01_HexagonType currentType = M01_HexagonType.Red;

        LevelType currentLevelType = M01_Levels.Current.Type;

        switch (currentLevelType)
        {
            case LevelType.Simple:

                do
                {
                    currentType = (M01_HexagonType)Random.Range(1, 5);
                } while (currentType == lastType);

                break;

            case LevelType.Complex01:
            case LevelType.Complex02:

                bool IsBlue = true;
                bool IsRed = true;
                bool IsGrey = true;

                bool IsX = true;
                bool IsO = true;

                bool IsPurple = true;
                bool IsMix01 = true;
                bool IsMix02 = true;

                // Random.Range(1, 50) yields 1–49, so at CurrentLevel 10 ten of 49 outcomes allow
                // the wider type range. From level 49 on, the wider range is always allowed.
                bool AllowRandomTypes = Random.Range(1, M01_Levels.levels.Length) <= M01_GameManager.CurrentLevel;

                // Every flag starts true so at least one draw happens.
                while (IsBlue || IsRed || IsGrey || IsX || IsO || IsPurple || IsMix01 || IsMix02) 
                {
                    // Complex01 widens the draw to 1–8 and Complex02 to 1–12, which includes both
                    // bonus types. Without the wider range, both draw 1–4.
                    if (currentLevelType == LevelType.Complex01)
                        currentType = (M01_HexagonType)Random.Range(1, AllowRandomTypes ? 9 : 5);
                    if (currentLevelType == LevelType.Complex02)
                        currentType = (M01_HexagonType)Random.Range(1, AllowRandomTypes ? 13 : 5);

                    IsBlue = currentType.ToString().Contains("Blue") && lastType.ToString().Contains("Blue");
                    IsRed = currentType.ToString().Contains("Red") && lastType.ToString().Contains("Red");
                    IsGrey = currentType.ToString().Contains("Grey") && lastType.ToString().Contains("Grey");

                    // Checks use substrings of the names. With lastType Blue_X, both Red_X and
                    // Grey_XO are rejected by the X check, while Grey_O passes every check.
                    IsX = currentType.ToString().Contains("X") && lastType.ToString().Contains("X");
                    IsO = currentType.ToString().Contains("O") && lastType.ToString().Contains("O");

                    IsPurple = currentType.ToString().Contains("Purple") && lastType.ToString().Contains("Purple");
                    IsMix01 = ((currentType.ToString().Contains("Purple") && lastType.ToString().Contains("Red")) || (currentType.ToString().Contains("Red") && lastType.ToString().Contains("Purple")));
                    IsMix02 = ((currentType.ToString().Contains("Purple") && lastType.ToString().Contains("Blue")) || (currentType.ToString().Contains("Blue") && lastType.ToString().Contains("Purple")));
                }
                break;

            case LevelType.Bonus:
                currentType = (M01_HexagonType)Random.Range(11, 13);
                break;
        }

        // Stored for every level kind, so after a bonus level the next draw is compared against a
        // bonus type.
        lastType = currentType;

        return currentType;
    }

    /// <summary>
    /// Loads and instantiates the matching resource under Prefabs/HEX. A value outside the twelve
    /// listed cases returns null.
    /// </summary>
    private GameObject SelectPrefab(M01_HexagonType type)
    {
        GameObject hexagonPrefab = null;

        switch (type)
        {
            case M01_HexagonType.Blue: hexagonPrefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Blue")) as GameObject; break;
            case M01_HexagonType.Red: hexagonPrefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Red")) as GameObject; break;

            case M01_HexagonType.Grey_O: hexagonPrefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Grey_O")) as GameObject; break;
            case M01_HexagonType.Grey_X: hexagonPrefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Grey_X")) as GameObject; break;

            case M01_HexagonType.Blue_O: hexagonPrefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Blue_O")) as GameObject; break;
            case M01_HexagonType.Blue_X: hexagonPrefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Blue_X")) as GameObject; break;
            case M01_HexagonType.Grey_XO: hexagonPrefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Grey_XO")) as GameObject; break;
            case M01_HexagonType.Purple: hexagonPrefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Purple")) as GameObject; break;
            
            case M01_HexagonType.Red_O: hexagonPrefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Red_O")) as GameObject; break;
            case M01_HexagonType.Red_X: hexagonPrefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Red_X")) as GameObject; break;

            case M01_HexagonType.Bonus_Blue: hexagonPrefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Blue_Bonus")) as GameObject; break;
            case M01_HexagonType.Bonus_Red: hexagonPrefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Red_Bonus")) as GameObject; break;
        }

        return hexagonPrefab;
    }
    
    private void MoveHexagons()
    {
        // A medida que mueve los hexagonos arrastra los otros
        if (Hexagons.Count > 0)
        {           
            Vector3 position = Hexagons[0].transform.localPosition;

            // The front hexagon drops at a fixed 10 units per second until its local y reaches -5,
            // then at the level Speed.
            float speed = position.y > -5f ? 10f : Speed;

            Hexagons[0].transform.localPosition -= new Vector3(0, speed * Time.smoothDeltaTime, 0);

            // Followers are restacked at 1.6 spacing from the front position read before this
            // frame's move, with x forced to 0 inside their own row parent. For example, a front
            // at y -2 puts index 2 at 1.2.
            for (int i = 1; i < Hexagons.Count; i++)
            {
                Hexagons[i].transform.localPosition = new Vector3(0, position.y + (i * HEXAGON_OFFSET), 0);
            }
        }
    }
        
    private IEnumerator ClearScreenSortedCoroutine(bool isDestroyedByUser)
    {
        // Zero speed stops spawning while the clear runs.
        Speed = 0;

        while (Hexagons.Count > 0)
        {
            // Index 0 is always taken because DestroyHexagon removes that entry. The loop ends
            // once the list is empty.
            GameObject hexagon = Hexagons[0];

            hexagon.GetComponent<M01_Hexagon>().DestroyHexagon(isDestroyedByUser);

            // One hexagon goes every 0.1 s, so ten take about a second.
            yield return new WaitForSeconds(0.1f);
        }

        // Restores the level speed once the list is empty, after end-game clears as well.
        Speed = M01_Levels.Current.Speed;
    }
    
    private void ClearScreen()
    {
        // Hexagons are grandchildren, because each child of this object is a row holding them.
        // Destroy is deferred to the end of the frame, so childCount stays stable during these
        // loops.
        for (int i = 0; i < transform.childCount; i++)
        {
            for (int j = 0; j < transform.GetChild(i).childCount; j++)
            {
                Destroy(transform.GetChild(i).GetChild(j).gameObject);
            }
        }

        // The list is emptied here directly, since the deferred Destroy calls do not remove
        // entries from it.
        Hexagons.Clear();
    }

    private void OnDestroy()
    {
        M01_GameManager.OnNewGame -= M01_GameManager_OnNewGame;
        M01_GameManager.OnLevelUP -= M01_GameManager_OnLevelUP;
        M01_GameManager.OnEndGame -= M01_GameManager_OnEndGame;
                
        M01_GameManager.OnBombUsed -= M01_GameManager_OnBombUsed;
    }
}
