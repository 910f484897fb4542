/*
 * Spawns falling hexagons and moves them down the screen. While a game is running, each frame
 * appends a new hexagon once the top of the stack drops below local height 1. Its type is drawn
 * from a pool built from the four game buttons and the current level type. Only the front hexagon
 * is moved, and the others are stacked above it. Hexagons is static and shared: M04_Hexagon
 * removes its front entry when a hexagon is destroyed, and M04_NextHexagon reads that entry.
 * Game-manager and fader events restart the game, rebuild the pools or clear the stack one hexagon
 * at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class M04_Generator : MonoBehaviour
{
    /// <summary>
    /// Source of the four button types that ReloadButtons copies. Awake already reads it, so it
    /// must be assigned before the component wakes.
    /// </summary>
    public M04_GameButtons Buttons;

    /// <summary>
    /// Vertical gap in local units between neighbouring hexagons in the stack: hexagon i sits i *
    /// 1.6 above the front one.
    /// </summary>
    public const float HEXAGON_OFFSET = 1.6f;
    /// <summary>
    /// Falling speed of the front hexagon once it is at or below local y -5, in units per second. A
    /// value of 0 also stops spawning, which the clear coroutine relies on.
    /// </summary>
    public static float Speed;
    /// <summary>
    /// Spawned hexagons in order, with the front (lowest, moving) hexagon at index 0 and the newest
    /// at the end.
    /// </summary>
    public static List<GameObject> Hexagons;

    /// <summary>
    /// Candidate pools for Simple and Complex01 levels. Each type appears at most once because
    /// AddType skips duplicates.
    /// </summary>
    private List<M04_HexagonType> hexagonTypes_Simples;
    private List<M04_HexagonType> hexagonTypes_Complexes;
    /// <summary>
    /// Previously drawn type, which SelectType refuses to repeat on Simple and Complex01 levels.
    /// Random means nothing has been drawn yet.
    /// </summary>
    private M04_HexagonType lastType;
    /// <summary>
    /// Types of the four game buttons in button order. Two buttons may share a type.
    /// </summary>
    private List<M04_GameButtonType> buttons;

    void Awake()
    {
        // These events are static, so the handlers stay attached until OnDestroy removes them.
        Fader.OnBlack += Fader_OnBlack;
        M04_GameManager.OnNewGame += M04_GameManager_OnNewGame;
        M04_GameButtons.OnChanged += M04_GameButtons_OnChanged;
        M04_GameManager.OnEndGame += M04_GameManager_OnEndGame;
        M04_GameManager.OnBombUsed += M04_GameManager_OnBombUsed;

        // Replaces the static list outright, dropping any entries left from before.
        Hexagons = new List<GameObject>();
        hexagonTypes_Simples = new List<M04_HexagonType>();
        hexagonTypes_Complexes = new List<M04_HexagonType>();

        lastType = M04_HexagonType.Random;
        buttons = new List<M04_GameButtonType>();

        ReloadButtons();
    }

    /// <summary>
    /// Starts a game. It removes every spawned hexagon, rebuilds the pool for the current level and
    /// restores the level's speed. It then sets IsPlaying so that Update begins spawning and
    /// moving.
    /// </summary>
    void M04_GameManager_OnNewGame()
    {
        ClearScreen();
        ResetAll();

        Speed = M04_Levels.Current.Speed;
        M04_GameManager.IsPlaying = true;
    }

    /// <summary>
    /// A change of buttons rebuilds the pools but keeps the hexagons already on screen. Speed is
    /// restored even if a clear coroutine had set it to 0.
    /// </summary>
    void M04_GameButtons_OnChanged()
    {
        ResetAll();
        Speed = M04_Levels.Current.Speed;
    }

    /// <summary>
    /// A bomb clears the stack one hexagon at a time and credits the points of each one.
    /// </summary>
    void M04_GameManager_OnBombUsed()
    {
        StartCoroutine(ClearScreenSortedCoroutine(true));
    }

    /// <summary>
    /// At game end the stack is cleared without scoring. IsPlaying turns false at once, so hexagons
    /// stop moving while the coroutine removes them.
    /// </summary>
    void M04_GameManager_OnEndGame()
    {
        StartCoroutine(ClearScreenSortedCoroutine(false));
        M04_GameManager.IsPlaying = false;
    }

    /// <summary>
    /// A fade reaching black restarts the game through the same path as the new-game event.
    /// </summary>
    void Fader_OnBlack()
    {
        M04_GameManager_OnNewGame();
    }

    /// <summary>
    /// Unlike the new-game handler, this sets neither Speed nor IsPlaying, so it only prepares the
    /// board.
    /// </summary>
    void Start()
    {
        ClearScreen();
        ResetAll();
    }

    /// <summary>
    /// Re-reads the buttons and forgets the last type, then rebuilds only the pool for the current
    /// level type. Bonus levels need no pool because SelectType draws them from a fixed enum range.
    /// </summary>
    void ResetAll()
    {
        ReloadButtons();
        lastType = M04_HexagonType.Random;
        if (M04_Levels.Current.Type == LevelType.Simple)
        {
            ReloadHexagonTypes_Simples();
        }
        if (M04_Levels.Current.Type == LevelType.Complex01)
        {
            ReloadHexagonTypes_Complexes01();
        }
    }

    /// <summary>
    /// Generation runs before movement, so a hexagon spawned this frame is moved into its stack
    /// slot in the same frame and never shows at its row origin.
    /// </summary>
    void Update()
    {
        if (M04_GameManager.IsPlaying)
        {
            CheckGeneration();
            MoveHexagons();
        }
    }

    /// <summary>
    /// Spawns at most one hexagon per frame, when the stack is empty or its top hexagon is below
    /// local y 1. For example, a front hexagon at -3 with two more above it puts the top at -3 + 2
    /// * 1.6 = 0.2, so a fourth is added.
    /// </summary>
    void CheckGeneration()
    {
        if (Speed > 0)
        {
            if (Hexagons.Count == 0 || Hexagons[Hexagons.Count - 1].transform.localPosition.y < 1f)
            {
                Generate();
            }
        }
    }

    /// <summary>
    /// Draws a type, instantiates its prefab, parents it to a random row child and appends it as
    /// the new top of the stack.
    /// </summary>
    public void Generate()
    {
        M04_HexagonType type = SelectType();
        GameObject prefab = SelectPrefab(type);
        int row = Random.Range(0, M04_Levels.Current.Rows);
        // Integer Random.Range excludes its upper bound, so Rows 4 picks a row from 0 to 3. The
        // generator's transform needs at least Rows children, or GetChild throws.
        prefab.transform.parent = transform.GetChild(row);
        prefab.transform.localPosition = Vector3.zero;
        var script = prefab.AddComponent<M04_Hexagon>();
        script.Type = type;

        // Being last in the list makes it the hexagon that CheckGeneration measures on later
        // frames.
        Hexagons.Add(prefab);
    }

    /// <summary>
    /// Returns a type for the current level and records it in lastType. Simple and Complex01 levels
    /// never return the same type twice in a row, while Bonus levels may.
    /// </summary>
    M04_HexagonType SelectType()
    {
        M04_HexagonType result = M04_HexagonType.Random;

        switch (M04_Levels.Current.Type)
        {
            case LevelType.Simple:
                // result starts as Random, which forces at least one draw. The pool never holds
                // Random, so the loop ends on the first pick that differs from lastType.
                while (result == lastType || result == M04_HexagonType.Random)
                {
                    result = hexagonTypes_Simples[Random.Range(0, hexagonTypes_Simples.Count)];
                }
                break;

            // Complex01 draws by rejection. Setting result back to lastType and calling continue
            // jumps to the while test, which then forces another draw. A draw is refused if it
            // shares a shape (X, O, SQ) or a base colour with the previous type. It is also
            // refused if the previous type was a mixed colour and the draw contains one of that
            // mix's two components.
            case LevelType.Complex01:
                do
                {
                    result = hexagonTypes_Complexes[Random.Range(0, hexagonTypes_Complexes.Count)];
                    // ToString yields the enum member name, so these rules depend on how the
                    // M04_HexagonType members are spelled.
                    string resultName = result.ToString();
                    string lastTypeName = lastType.ToString();

                    // For example, after Blue_X a draw of Red_X fails here on the shared X, while
                    // Red_O matches no rule and is accepted.
                    if (lastTypeName.Contains("X") && resultName.Contains("X"))
                    {
                        result = lastType;
                        continue;
                    }
                    // Orange contains a capital O, so it is excluded here to keep it from counting
                    // as a circle. For example, after Orange a draw of Grey_O passes this test and
                    // also the Orange rule below.
                    if (lastTypeName.Contains("O") && resultName.Contains("O") && lastType != M04_HexagonType.Orange && result != M04_HexagonType.Orange)
                    {
                        result = lastType;
                        continue;
                    }
                    if (lastTypeName.Contains("SQ") && resultName.Contains("SQ"))
                    {
                        result = lastType;
                        continue;
                    }
                    if (lastTypeName.Contains("Blue") && resultName.Contains("Blue"))
                    {
                        result = lastType;
                        continue;
                    }
                    if (lastTypeName.Contains("Red") && resultName.Contains("Red"))
                    {
                        result = lastType;
                        continue;
                    }
                    if (lastTypeName.Contains("Yellow") && resultName.Contains("Yellow"))
                    {
                        result = lastType;
                        continue;
                    }
                    // Mixes are only checked in one direction: after Purple, any Blue or Red type
                    // is refused, but Purple may still follow a Blue type.
                    if (lastTypeName.Contains("Purple"))
                    {
                        if (resultName.Contains("Blue") || resultName.Contains("Red"))
                        {
                            result = lastType;
                            continue;
                        }
                    }
                    if (lastTypeName.Contains("Green"))
                    {
                        if (resultName.Contains("Blue") || resultName.Contains("Yellow"))
                        {
                            result = lastType;
                            continue;
                        }
                    }
                    if (lastTypeName.Contains("Orange"))
                    {
                        if (resultName.Contains("Yellow") || resultName.Contains("Red"))
                        {
                            result = lastType;
                            continue;
                        }
                    }

                } while (result == lastType || result == M04_HexagonType.Random);
                break;

            case LevelType.Bonus:
                // The + 1 makes the exclusive integer range return Bonus_Blue or Bonus_Red. This
                // relies on the two values being consecutive in the enum.
                result = ((M04_HexagonType)Random.Range((int)M04_HexagonType.Bonus_Blue, (int)M04_HexagonType.Bonus_Red + 1));
                break;
        }


        // Recorded for every level type, including Bonus.
        lastType = result;
        return result;
    }

    /// <summary>
    /// Maps each button to its single-feature type. AddType only fills this pool while the current
    /// level is Simple, and it keeps one copy when two buttons share a type.
    /// </summary>
    void ReloadHexagonTypes_Simples()
    {
        hexagonTypes_Simples.Clear();
        for (int i = 0; i < buttons.Count; i++)
        {
            switch (buttons[i])
            {
                case M04_GameButtonType.Cross:
                    AddType(M04_HexagonType.Grey_X);
                    break;

                case M04_GameButtonType.Circle:
                    AddType(M04_HexagonType.Grey_O);
                    break;

                case M04_GameButtonType.Square:
                    AddType(M04_HexagonType.Grey_SQ);
                    break;

                case M04_GameButtonType.Red:
                    AddType(M04_HexagonType.Red);
                    break;

                case M04_GameButtonType.Blue:
                    AddType(M04_HexagonType.Blue);
                    break;

                case M04_GameButtonType.Yellow:
                    AddType(M04_HexagonType.Yellow);
                    break;
            }
        }
    }
    /// <summary>
    /// Builds the Complex01 pool. A shape button adds its grey shape plus that shape in every
    /// colour present among the buttons. A colour button adds its plain colour plus that colour in
    /// every shape present. Coloured shapes are reached from both sides, and AddType keeps one
    /// copy. For example, Cross, Circle, Red and Blue give nine types: Grey_X, Blue_X, Red_X,
    /// Grey_O, Blue_O, Red_O, Red, Blue and Purple.
    /// </summary>
    void ReloadHexagonTypes_Complexes01()
    {
        hexagonTypes_Complexes.Clear();
        for (int i = 0; i < buttons.Count; i++)
        {
            switch (buttons[i])
            {
                case M04_GameButtonType.Cross:
                    AddType(M04_HexagonType.Grey_X);
                    if (buttons.Contains(M04_GameButtonType.Blue))
                    {
                        AddType(M04_HexagonType.Blue_X);
                    }
                    if (buttons.Contains(M04_GameButtonType.Red))
                    {
                        AddType(M04_HexagonType.Red_X);
                    }
                    if (buttons.Contains(M04_GameButtonType.Yellow))
                    {
                        AddType(M04_HexagonType.Yellow_X);
                    }
                    break;
                case M04_GameButtonType.Circle:
                    AddType(M04_HexagonType.Grey_O);
                    if (buttons.Contains(M04_GameButtonType.Blue))
                    {
                        AddType(M04_HexagonType.Blue_O);
                    }
                    if (buttons.Contains(M04_GameButtonType.Red))
                    {
                        AddType(M04_HexagonType.Red_O);
                    }
                    if (buttons.Contains(M04_GameButtonType.Yellow))
                    {
                        AddType(M04_HexagonType.Yellow_O);
                    }
                    break;
                case M04_GameButtonType.Square:
                    AddType(M04_HexagonType.Grey_SQ);
                    if (buttons.Contains(M04_GameButtonType.Blue))
                    {
                        AddType(M04_HexagonType.Blue_SQ);
                    }
                    if (buttons.Contains(M04_GameButtonType.Red))
                    {
                        AddType(M04_HexagonType.Red_SQ);
                    }
                    if (buttons.Contains(M04_GameButtonType.Yellow))
                    {
                        AddType(M04_HexagonType.Yellow_SQ);
                    }
                    break;
                case M04_GameButtonType.Red:
                    AddType(M04_HexagonType.Red);
                    if (buttons.Contains(M04_GameButtonType.Cross))
                    {
                        AddType(M04_HexagonType.Red_X);
                    }
                    if (buttons.Contains(M04_GameButtonType.Circle))
                    {
                        AddType(M04_HexagonType.Red_O);
                    }
                    if (buttons.Contains(M04_GameButtonType.Square))
                    {
                        AddType(M04_HexagonType.Red_SQ);
                    }
                    break;
                case M04_GameButtonType.Blue:
                    AddType(M04_HexagonType.Blue);
                    if (buttons.Contains(M04_GameButtonType.Cross))
                    {
                        AddType(M04_HexagonType.Blue_X);
                    }
                    if (buttons.Contains(M04_GameButtonType.Circle))
                    {
                        AddType(M04_HexagonType.Blue_O);
                    }
                    if (buttons.Contains(M04_GameButtonType.Square))
                    {
                        AddType(M04_HexagonType.Blue_SQ);
                    }
                    break;
                case M04_GameButtonType.Yellow:
                    AddType(M04_HexagonType.Yellow);
                    if (buttons.Contains(M04_GameButtonType.Cross))
                    {
                        AddType(M04_HexagonType.Yellow_X);
                    }
                    if (buttons.Contains(M04_GameButtonType.Circle))
                    {
                        AddType(M04_HexagonType.Yellow_O);
                    }
                    if (buttons.Contains(M04_GameButtonType.Square))
                    {
                        AddType(M04_HexagonType.Yellow_SQ);
                    }
                    break;
            }
        }
        // A mix needs both of its colours among the buttons: Red and Blue add Purple, Blue and
        // Yellow add Green, Red and Yellow add Orange.
        if (buttons.Contains(M04_GameButtonType.Red))
        {
            if (buttons.Contains(M04_GameButtonType.Blue))
            {
                AddType(M04_HexagonType.Purple);
            }
        }
        if (buttons.Contains(M04_GameButtonType.Blue))
        {
            if (buttons.Contains(M04_GameButtonType.Yellow))
            {
                AddType(M04_HexagonType.Green);
            }
        }
        if (buttons.Contains(M04_GameButtonType.Red))
        {
            if (buttons.Contains(M04_GameButtonType.Yellow))
            {
                AddType(M04_HexagonType.Orange);
            }
        }
    }

    /// <summary>
    /// Appends to the pool that matches the current level type and skips a type already present. On
    /// any other level type it adds nothing, so the reload methods only work while their level type
    /// is current.
    /// </summary>
    void AddType(M04_HexagonType type)
    {

        if (M04_Levels.Current.Type == LevelType.Simple)
        {
            if (hexagonTypes_Simples.Contains(type))
            {
                return;
            }
            hexagonTypes_Simples.Add(type);
        }

        if (M04_Levels.Current.Type == LevelType.Complex01)
        {
            if (hexagonTypes_Complexes.Contains(type))
            {
                return;
            }
            hexagonTypes_Complexes.Add(type);
        }
    }

    /// <summary>
    /// Loads the prefab for a type from Resources under Prefabs/HEX and instantiates a fresh copy
    /// on each call. A type with no case here, such as Random, leaves the result null.
    /// </summary>
    GameObject SelectPrefab(M04_HexagonType type)
    {
        GameObject prefab = null;
        switch (type)
        {
            case M04_HexagonType.Grey_O:
                prefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Grey_O")) as GameObject;
                break;

            case M04_HexagonType.Grey_X:
                prefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Grey_X")) as GameObject;
                break;

            case M04_HexagonType.Grey_SQ:
                prefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Grey_SQ")) as GameObject;
                break;

            case M04_HexagonType.Blue:
                prefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Blue")) as GameObject;
                break;

            case M04_HexagonType.Red:
                prefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Red")) as GameObject;
                break;

            case M04_HexagonType.Yellow:
                prefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Yellow")) as GameObject;
                break;

            case M04_HexagonType.Grey_XO:
                prefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Grey_XO")) as GameObject;
                break;

            case M04_HexagonType.Grey_XSQ:
                prefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Grey_XSQ")) as GameObject;
                break;

            case M04_HexagonType.Grey_OSQ:
                prefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Grey_OSQ")) as GameObject;
                break;

            case M04_HexagonType.Blue_X:
                prefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Blue_X")) as GameObject;
                break;

            case M04_HexagonType.Blue_O:
                prefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Blue_O")) as GameObject;
                break;

            case M04_HexagonType.Blue_SQ:
                prefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Blue_SQ")) as GameObject;
                break;

            case M04_HexagonType.Red_X:
                prefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Red_X")) as GameObject;
                break;

            case M04_HexagonType.Red_O:
                prefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Red_O")) as GameObject;
                break;

            case M04_HexagonType.Red_SQ:
                prefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Red_SQ")) as GameObject;
                break;

            case M04_HexagonType.Yellow_X:
                prefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Yellow_X")) as GameObject;
                break;

            case M04_HexagonType.Yellow_O:
                prefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Yellow_O")) as GameObject;
                break;

            case M04_HexagonType.Yellow_SQ:
                prefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Yellow_SQ")) as GameObject;
                break;

            case M04_HexagonType.Purple:
            
                prefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Purple")) as GameObject;
                break;

            case M04_HexagonType.Green:
                prefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Green")) as GameObject;
                break;

            case M04_HexagonType.Orange:
                prefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Orange")) as GameObject;
                break;

            case M04_HexagonType.Bonus_Blue:
                prefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Blue_Bonus")) as GameObject;
                break;

            case M04_HexagonType.Bonus_Red:
                prefab = Instantiate(Resources.Load("Prefabs/HEX/HEX_Red_Bonus")) as GameObject;
                break;
        }

        return prefab;
    }

    /// <summary>
    /// Only the front hexagon moves. It falls at 10 units per second while above local y -5, then
    /// at Speed. For example, a front hexagon at -6 places index 3 at -6 + 4.8 = -1.2.
    /// </summary>
    void MoveHexagons()
    {
        if (Hexagons.Count > 0)
        {
            var pos = Hexagons[0].transform.localPosition;
            float speed = pos.y > -5 ? 10 : Speed;
            // smoothDeltaTime keeps the step tied to time rather than frame count, while damping
            // single-frame spikes.
            Hexagons[0].transform.localPosition -= new Vector3(0, speed * Time.smoothDeltaTime, 0);

            for (int i = 1; i < Hexagons.Count; i++)
            {
                // Followers are placed from the front's position read before this frame's step, so
                // the stack trails the front by one step. Their x and z are reset to their row
                // origin.
                Hexagons[i].transform.localPosition = new Vector3(0, pos.y + i * HEXAGON_OFFSET, 0);
            }
        }
    }

    /// <summary>
    /// Setting Speed to 0 stops spawning and halts a front hexagon that is at or below -5. The loop
    /// then destroys the front hexagon every 0.1 seconds until the list is empty, so five hexagons
    /// take about half a second. The loop depends on DestroyHexagon removing index 0.
    /// </summary>
    IEnumerator ClearScreenSortedCoroutine(bool isDestroyedByUser)
    {
        Speed = 0;
        while (Hexagons.Count > 0)
        {
            GameObject hexagon = Hexagons[0];
            hexagon.GetComponent<M04_Hexagon>().DestroyHexagon(isDestroyedByUser);
            yield return new WaitForSeconds(0.1f);
        }

        // Speed is read from whichever level is current when the clear finishes, and restoring it
        // re-enables spawning.
        Speed = M04_Levels.Current.Speed;
    }

    /// <summary>
    /// Destroys every object under each row child and empties Hexagons, with no scoring and no
    /// particles. Object.Destroy takes effect after the current frame, so childCount stays fixed
    /// while the loops index through it.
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

    /// <summary>
    /// Always yields four entries, one per button, in button order.
    /// </summary>
    void ReloadButtons()
    {
        buttons.Clear();

        buttons.Add(Buttons.Button01.Type);
        buttons.Add(Buttons.Button02.Type);
        buttons.Add(Buttons.Button03.Type);
        buttons.Add(Buttons.Button04.Type);
    }

    /// <summary>
    /// Detaches from the static events so they no longer call into a destroyed generator.
    /// </summary>
    void OnDestroy()
    {
        Fader.OnBlack -= Fader_OnBlack;
        M04_GameManager.OnNewGame -= M04_GameManager_OnNewGame;
        M04_GameButtons.OnChanged -= M04_GameButtons_OnChanged;
        M04_GameManager.OnEndGame -= M04_GameManager_OnEndGame;
        M04_GameManager.OnBombUsed -= M04_GameManager_OnBombUsed;
    }
}
