/*
 * Spawns and moves the falling hexagons of the M00 stage in response to M00_GameManager events.
 * OnStartTutorial clears the rows and restarts GenerateHexagons. For each step below 7, that loop
 * spawns the step's set of hexagons, but only once the shared static Hexagons list is empty.
 * OnNextStep restarts the loop without clearing. Update slides the front hexagon down and stacks
 * the rest above it. M00_Hexagon.DestroyHexagon removes entries from the front and M00_NextHexagon
 * reads entry 0, so list order is the order in which hexagons are taken.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class M00_Generator : MonoBehaviour
{
    /// <summary>
    /// Vertical gap, in local units, between consecutive hexagons stacked above the front one.
    /// </summary>
    public const float HEXAGON_OFFSET = 1.6f;

    /// <summary>
    /// Fall speed of the front hexagon once it is at y -5 or below. Set to 2 at tutorial start and
    /// held at 0 while a bomb clears the screen.
    /// </summary>
    public static float Speed;
    /// <summary>
    /// Static so M00_Hexagon and M00_NextHexagon can reach it. Index 0 is the hexagon MoveHexagons
    /// drives and DestroyHexagon removes.
    /// </summary>
    public static List <GameObject> Hexagons;


    void Awake ()
    {
        M00_GameManager.OnStartTutorial += this.M00_GameManager_OnStartTutorial;
        M00_GameManager.OnNextStep += this.M00_GameManager_OnNextStep;
        M00_GameManager.OnBombUsed += this.M00_GameManager_OnBombUsed;

        // Created in Awake because OnEnable, which runs right after, calls Clear on it.
        Hexagons = new List <GameObject>();
    }

    private void M00_GameManager_OnStartTutorial ()
    {
        Speed = 2.0f;

        this.ClearScreen();
        // Stopping first keeps a single GenerateHexagons loop alive; a second loop would spawn a
        // duplicate set whenever the list empties.
        this.StopAllCoroutines();
        this.StartCoroutine (this.GenerateHexagons());
    }

    private void M00_GameManager_OnNextStep ()
    {
        // The list is not cleared here, so the new step's hexagons appear only after the remaining
        // ones are gone.
        this.StopAllCoroutines();
        this.StartCoroutine (this.GenerateHexagons());
    }

    private void M00_GameManager_OnBombUsed ()
    {
        // Generation keeps running, so it may refill the list once the bomb has emptied it.
        this.StartCoroutine (this.ClearScreenSortedCoroutine (true));
    }

    /// <summary>
    /// Polls every 2 seconds and spawns only when the list is empty. Example: at step 3 with an
    /// empty list, one Blue hexagon is spawned and nothing more until it is cleared. Steps 5 and 6
    /// spawn several hexagons 0.1 s apart, so the list is already non-empty while spawning
    /// continues. Any step of 7 or above ends the loop.
    /// </summary>
    private IEnumerator GenerateHexagons ()
    {
        while (M00_GameManager.CurrentStep < 7)
        {
            if (Hexagons.Count == 0)
            {
                if (M00_GameManager.CurrentStep == 1)
                {
                    this.Generate (M01_HexagonType.Grey_X);
                }

                if (M00_GameManager.CurrentStep == 2)
                {
                    this.Generate (M01_HexagonType.Red);
                }

                if (M00_GameManager.CurrentStep == 3)
                {
                    this.Generate (M01_HexagonType.Blue);
                }

                if (M00_GameManager.CurrentStep == 4)
                {
                    this.Generate (M01_HexagonType.Grey_O);
                }

                if (M00_GameManager.CurrentStep == 5)
                {
                    this.Generate (M01_HexagonType.Red_O);
                    yield return new WaitForSeconds (0.1f);
                    this.Generate (M01_HexagonType.Blue_X);
                    yield return new WaitForSeconds (0.1f);
                    this.Generate (M01_HexagonType.Grey_XO);
                    yield return new WaitForSeconds (0.1f);
                    this.Generate (M01_HexagonType.Purple);
                    yield return new WaitForSeconds (0.1f);
                }

                if (M00_GameManager.CurrentStep == 6)
                {
                    for (int c = 0; c < 8; c++)
                    {
                        // Random.Range with int arguments excludes the upper bound, so a value
                        // from 1 to 10 is cast to M01_HexagonType.
                        var value = (M01_HexagonType) Random.Range (1, 11);

                        this.Generate (value);
                        yield return new WaitForSeconds (0.1f);
                    }
                }
            }

            yield return new WaitForSeconds (2.0f);
        }
    }

    /// <summary>
    /// Instantiates the prefab for the type and parents it to one of the first three children,
    /// picked at random. It then appends the hexagon to the end of the queue. A type SelectPrefab
    /// does not match yields null, and the next line then throws.
    /// </summary>
    public void Generate (M01_HexagonType type)
    {
        var hexagon = this.SelectPrefab (type);
        var row = Random.Range (0, 3);

        hexagon.transform.parent = this.transform.GetChild (row);
        // Local zero is only a start; MoveHexagons overwrites the position of every hexagon after
        // the front one each frame.
        hexagon.transform.localPosition = Vector3.zero;

        // Type is set right after AddComponent, so it is in place before M00_Hexagon.Start reads
        // it in SetPoints.
        var script = hexagon.AddComponent <M00_Hexagon>();
        script.Type = type;

        Hexagons.Add (hexagon);
    }

    /// <summary>
    /// Loads and instantiates the prefab under Resources/Prefabs/HEX that matches the type; any
    /// type not listed leaves the result null.
    /// </summary>
    private GameObject SelectPrefab (M01_HexagonType type)
    {
        GameObject hexagon = null;

        switch (type)
        {
            case M01_HexagonType.Blue:
                hexagon = Instantiate (Resources.Load ("Prefabs/HEX/HEX_Blue")) as GameObject;
                break;

            case M01_HexagonType.Red:
                hexagon = Instantiate (Resources.Load ("Prefabs/HEX/HEX_Red")) as GameObject;
                break;

            case M01_HexagonType.Grey_O:
                hexagon = Instantiate (Resources.Load ("Prefabs/HEX/HEX_Grey_O")) as GameObject;
                break;

            case M01_HexagonType.Grey_X:
                hexagon = Instantiate (Resources.Load ("Prefabs/HEX/HEX_Grey_X")) as GameObject;
                break;

            case M01_HexagonType.Blue_O:
                hexagon = Instantiate (Resources.Load ("Prefabs/HEX/HEX_Blue_O")) as GameObject;
                break;

            case M01_HexagonType.Blue_X:
                hexagon = Instantiate (Resources.Load ("Prefabs/HEX/HEX_Blue_X")) as GameObject;
                break;

            case M01_HexagonType.Grey_XO:
                hexagon = Instantiate (Resources.Load ("Prefabs/HEX/HEX_Grey_XO")) as GameObject;
                break;

            case M01_HexagonType.Purple:
                hexagon = Instantiate (Resources.Load ("Prefabs/HEX/HEX_Purple")) as GameObject;
                break;

            case M01_HexagonType.Red_O:
                hexagon = Instantiate (Resources.Load ("Prefabs/HEX/HEX_Red_O")) as GameObject;
                break;

            case M01_HexagonType.Red_X:
                hexagon = Instantiate (Resources.Load ("Prefabs/HEX/HEX_Red_X")) as GameObject;
                break;

            case M01_HexagonType.Bonus_Blue:
                hexagon = Instantiate (Resources.Load ("Prefabs/HEX/HEX_Blue_Bonus")) as GameObject;
                break;

            case M01_HexagonType.Bonus_Red:
                hexagon = Instantiate (Resources.Load ("Prefabs/HEX/HEX_Red_Bonus")) as GameObject;
                break;
        }

        return hexagon;
    }

    private void OnEnable ()
    {
        // Empties the shared queue each time the object is enabled, without destroying any
        // GameObjects.
        Hexagons.Clear();
    }

    private void Update ()
    {
        if (M00_GameManager.IsPlayingTutorial)
        {
            this.MoveHexagons();
        }
    }

    /// <summary>
    /// The front hexagon falls at 10 units per second until its local y reaches -5, then at Speed.
    /// Every other entry c is placed at the front's pre-move y plus c × 1.6. Example: with the
    /// front at y -6, the entry at index 2 gets y -2.8. Only the front hexagon carries motion; the
    /// rest follow it.
    /// </summary>
    private void MoveHexagons ()
    {
        if (Hexagons.Count > 0)
        {
            var position = Hexagons[0].transform.localPosition;
            var speed = position.y > -5.0f ? 10.0f : Speed;

            Hexagons[0].transform.localPosition -= new Vector3 (0.0f, speed * Time.smoothDeltaTime, 0.0f);

            for (var c = 1; c < Hexagons.Count; c++)
            {
                Hexagons[c].transform.localPosition = new Vector3 (0.0f,
                                                                   position.y + c * HEXAGON_OFFSET,
                                                                   0.0f);
            }
        }
    }

    /// <summary>
    /// Saves Speed and freezes the front hexagon at 0. It then destroys the front hexagon every 0.1
    /// s until the list is empty, and restores Speed. Each DestroyHexagon call removes index 0,
    /// which is what advances the loop. Points reach the score only when isDestroyedByUser is true.
    /// </summary>
    private IEnumerator ClearScreenSortedCoroutine (bool isDestroyedByUser)
    {
        var speed = Speed;
        Speed = 0.0f;

        while (Hexagons.Count > 0)
        {
            var hexagon = Hexagons[0];
            hexagon.GetComponent <M00_Hexagon>().DestroyHexagon (isDestroyedByUser);
            yield return new WaitForSeconds (0.1f);
        }

        Speed = speed;
    }

    /// <summary>
    /// Destroys the children of every child of this transform except the last three, then empties
    /// the queue. Destroy is deferred to the end of the frame, so the index-based inner loop still
    /// visits every child.
    /// </summary>
    private void ClearScreen ()
    {
        for (var c = 0; c < this.transform.childCount - 3; c++)
        {
            for (var i = 0; i < this.transform.GetChild (c).childCount; i++)
            {
                Destroy (this.transform.GetChild (c).GetChild (i).gameObject);
            }
        }

        Hexagons.Clear();
    }

    private void OnDestroy ()
    {
        // Unsubscribes from the static events, which would otherwise keep invoking this destroyed
        // component.
        M00_GameManager.OnStartTutorial -= this.M00_GameManager_OnStartTutorial;
        M00_GameManager.OnNextStep -= this.M00_GameManager_OnNextStep;
        M00_GameManager.OnBombUsed -= this.M00_GameManager_OnBombUsed;
    }
}
