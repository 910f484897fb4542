/*
 * Spawns, moves and clears the falling hexagons, keeping them in the static Hexagons list, where
 * index 0 is the front hexagon that the game manager and other scripts act on. It follows the game
 * manager's events: a new game clears everything and loads the level speed, a level up changes the
 * speed, and a bomb or the end of the game removes the hexagons one by one. While playing, Update
 * spawns a hexagon when there is room above the last one and moves the front one down, stacking
 * the rest above it.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class M03_Generator : MonoBehaviour
{
    public const float HEXAGON_OFFSET = 1.6f;

    /// <summary>
    /// Fall speed of the current level; at 0, CheckGeneration spawns nothing, and it is held at 0
    /// while the screen is cleared.
    /// </summary>
    public static float Speed;
    /// <summary>
    /// Ordered front to back; M03_Hexagon.DestroyHexagon removes index 0, so the hexagon being
    /// destroyed has to be the front one.
    /// </summary>
    public static List<GameObject> Hexagons;

    float startGenerationTime;
    /// <summary>
    /// Type of the previous spawn, which SelectType uses to avoid repeats; it keeps its value
    /// between games.
    /// </summary>
    M03_HexagonType lastType;

    #region Main Methods
    void Awake()
    {
        // Subscribe events
        M03_GameManager.OnNewGame += M03_GameManager_OnNewGame;
        M03_GameManager.OnLevelUP += M03_GameManager_OnLevelUP;
        M03_GameManager.OnEndGame += M03_GameManager_OnEndGame;
        M03_GameManager.OnBombUsed += M03_GameManager_OnBombUsed;

        Hexagons = new List<GameObject>();
    }

    void M03_GameManager_OnNewGame()
    {
        ClearScreen();
        Speed = M03_Levels.Current.Speed;
        M03_GameManager.IsPlaying = true;
    }

    void M03_GameManager_OnLevelUP()
    {
        Speed = M03_Levels.Current.Speed;
    }

    void M03_GameManager_OnBombUsed()
    {
        StartCoroutine(ClearScreenSortedCoroutine(true));
    }

    void M03_GameManager_OnEndGame()
    {
        StartCoroutine(ClearScreenSortedCoroutine(false));
        M03_GameManager.IsPlaying = false;
    }

    void OnEnable()
    {
        ClearScreen();
    }

    void Update()
    {
        if (M03_GameManager.IsPlaying)
        {
            CheckGeneration();
            MoveHexagons();
        }
    }

    /// <summary>
    /// Example: Speed 3 gives a delay of 1 / 6, about 0.17 s between spawn checks. A hexagon is
    /// made only when the list is empty or the last one has dropped below local y 1. The timer
    /// restarts whether or not one was made.
    /// </summary>
    void CheckGeneration()
    {
        float delay = (1f / (Speed * 2f));
        if (Speed == 0f)
        {
            return;
        }
        if (Time.time - startGenerationTime > delay)
        {
            if (Hexagons.Count == 0)
            {
                Generate();
            }
            else if (Hexagons[Hexagons.Count - 1].transform.localPosition.y < 1)
            {
                Generate();
            }
            startGenerationTime = Time.time;
        }
    }

    public void Generate()
    {
        M03_HexagonType type = SelectType();
        GameObject hexagonObj = SelectPrefab(type);
        // Random.Range with ints excludes the maximum, so Rows 4 picks child 0 to 3; this object
        // needs at least Rows children.
        int row = Random.Range(0, M03_Levels.Current.Rows);
        hexagonObj.transform.parent = transform.GetChild(row);
        hexagonObj.transform.localPosition = Vector3.zero;
        // Type is set right after AddComponent, before the hexagon's Start reads it to set Points.
        M03_Hexagon hexagon = hexagonObj.AddComponent<M03_Hexagon>();
        hexagon.Type = type;
        Hexagons.Add(hexagonObj);
    }

    /// <summary>
    /// Simple levels draw 1 to 4 (Blue, Red, Grey_O, Grey_X) until the draw differs from the last
    /// type. Complex levels draw 1 to 8 or 1 to 12 and keep drawing while the name shares a part
    /// (Blue, Red, Grey, X, O, Purple) with the last type or puts Purple next to Red or Blue. For
    /// example, after Blue_X, Grey_XO is rejected because of X, while Red_O passes. Bonus levels
    /// draw 11 or 12.
    /// </summary>
    M03_HexagonType SelectType()
    {
        M03_HexagonType type = M03_HexagonType.Red;
        LevelType levelType = M03_Levels.Current.Type;
        switch (levelType)
        {
            case LevelType.Simple:
                do
                {
                    type = (M03_HexagonType)Random.Range(1, 5);
                } while (type == lastType);
                break;
            case LevelType.Complex01:
            case LevelType.Complex02:
                // check starts true so the loop draws at least once.
                bool check = true;
                while (check 
                    || (type.ToString().Contains("Blue") && lastType.ToString().Contains("Blue"))
                    || (type.ToString().Contains("Red") && lastType.ToString().Contains("Red"))
                    || (type.ToString().Contains("Grey") && lastType.ToString().Contains("Grey"))
                    || (type.ToString().Contains("X") && lastType.ToString().Contains("X"))
                    || (type.ToString().Contains("O") && lastType.ToString().Contains("O"))
                    || (type.ToString().Contains("Purple") && lastType.ToString().Contains("Purple"))
                    || (type.ToString().Contains("Purple") && lastType.ToString().Contains("Red") || type.ToString().Contains("Red") && lastType.ToString().Contains("Purple")
                    || (type.ToString().Contains("Purple") && lastType.ToString().Contains("Blue") || type.ToString().Contains("Blue") && lastType.ToString().Contains("Purple"))
                    ))
                {
                    if (levelType == LevelType.Complex01)
                    {
                        type = (M03_HexagonType)Random.Range(1, 9);
                    }
                    if (levelType == LevelType.Complex02)
                    {
                        type = (M03_HexagonType)Random.Range(1, 13);
                    }
                    check = (type.ToString().Contains("Blue") && lastType.ToString().Contains("Blue"));
                }
                break;
            case LevelType.Bonus:
                type = (M03_HexagonType)Random.Range(11, 13);
                break;
        }
        lastType = type;
        return type;
    }

    /// <summary>
    /// Loads the prefab for each type from Resources by path and instantiates it.
    /// </summary>
    GameObject SelectPrefab(M03_HexagonType type)
    {
        GameObject hexagonObj = null;
        switch(type)
        {
            case M03_HexagonType.Blue:
                hexagonObj = Instantiate(Resources.Load("Prefabs/HEX/HEX_Blue")) as GameObject;
                break;
            case M03_HexagonType.Red:
                hexagonObj = Instantiate(Resources.Load("Prefabs/HEX/HEX_Red")) as GameObject;
                break;
            case M03_HexagonType.Grey_O:
                hexagonObj = Instantiate(Resources.Load("Prefabs/HEX/HEX_Grey_O")) as GameObject;
                break;
            case M03_HexagonType.Grey_X:
                hexagonObj = Instantiate(Resources.Load("Prefabs/HEX/HEX_Grey_X")) as GameObject;
                break;
            case M03_HexagonType.Blue_O:
                hexagonObj = Instantiate(Resources.Load("Prefabs/HEX/HEX_Blue_O")) as GameObject;
                break;
            case M03_HexagonType.Blue_X:
                hexagonObj = Instantiate(Resources.Load("Prefabs/HEX/HEX_Blue_X")) as GameObject;
                break;
            case M03_HexagonType.Grey_XO:
                hexagonObj = Instantiate(Resources.Load("Prefabs/HEX/HEX_Grey_XO")) as GameObject;
                break;
            case M03_HexagonType.Purple:
                hexagonObj = Instantiate(Resources.Load("Prefabs/HEX/HEX_Purple")) as GameObject;
                break;
            case M03_HexagonType.Red_O:
                hexagonObj = Instantiate(Resources.Load("Prefabs/HEX/HEX_Red_O")) as GameObject;
                break;
            case M03_HexagonType.Red_X:
                hexagonObj = Instantiate(Resources.Load("Prefabs/HEX/HEX_Red_X")) as GameObject;
                break;
            case M03_HexagonType.Bonus_Blue:
                hexagonObj = Instantiate(Resources.Load("Prefabs/HEX/HEX_Blue_Bonus")) as GameObject;
                break;
            case M03_HexagonType.Bonus_Red:
                hexagonObj = Instantiate(Resources.Load("Prefabs/HEX/HEX_Red_Bonus")) as GameObject;
                break;
        }
        return hexagonObj;
    }

    /// <summary>
    /// Only the front hexagon is moved: at 10 units per second while above local y -5, then at the
    /// level speed. The others are placed from the front's position before this frame's move; e.g.
    /// the third sits at front y + 2 * 1.6.
    /// </summary>
    void MoveHexagons()
    {
        if (Hexagons.Count > 0)
        {
            Vector3 currentHexagonPos = Hexagons[0].transform.localPosition;
            float speed = currentHexagonPos.y > -5 ? 10 : Speed;
            Hexagons[0].transform.localPosition -= new Vector3(0, speed * Time.smoothDeltaTime, 0);
            for (int i = 1; i < Hexagons.Count; i++)
            {
                Hexagons[i].transform.localPosition = new Vector3(0, currentHexagonPos.y + (i * HEXAGON_OFFSET), 0);
            }
        }
    }

    /// <summary>
    /// With Speed at 0 nothing spawns, and one hexagon is removed every 0.1 s. Each DestroyHexagon
    /// takes index 0 out of the list, which moves the loop on. With isDestroyedByUser true, a bomb
    /// awards points. The level speed is restored at the end.
    /// </summary>
    IEnumerator ClearScreenSortedCoroutine(bool isDestroyedByUser)
    {
        Speed = 0;
        while (Hexagons.Count > 0)
        {
            GameObject hexagon = Hexagons[0];
            hexagon.GetComponent<M03_Hexagon>().DestroyHexagon(isDestroyedByUser);
            yield return new WaitForSeconds(0.1f);
        }
        Speed = M03_Levels.Current.Speed;
    }

    /// <summary>
    /// Unity defers Destroy to the end of the frame, so the child counts stay the same while these
    /// loops run.
    /// </summary>
    void ClearScreen()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            for (int j = 0; j < transform.GetChild(i).childCount; j++)
            {
                Destroy(transform.GetChild(i).GetChild(j).gameObject);
            }
        }
        Hexagons.Clear();
    }

    void OnDestroy()
    {
        // Unsubscribe events
        M03_GameManager.OnNewGame -= M03_GameManager_OnNewGame;
        M03_GameManager.OnLevelUP -= M03_GameManager_OnLevelUP;
        M03_GameManager.OnEndGame -= M03_GameManager_OnEndGame;
        M03_GameManager.OnBombUsed -= M03_GameManager_OnBombUsed;
    }
    #endregion
}
