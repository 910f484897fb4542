/*
 * Component added to each spawned hexagon; it derives a point value from its Type. When destroyed,
 * it removes the front entry of M04_Generator.Hexagons and may add score. It then hides its visual
 * child, plays its particles and deletes its GameObject 0.25 seconds later. A level-up event
 * destroys every live hexagon and credits its points.
 */
using UnityEngine;

/// <summary>
/// SelectType matches these names by substring, and the Bonus draw uses the numeric range 22 to 23.
/// Renaming or renumbering members therefore changes which types can be drawn.
/// </summary>
public enum M04_HexagonType { Random = 0, Grey_O = 1, Grey_X = 2, Grey_SQ = 3, Blue = 4, Red = 5, Yellow = 6, Grey_XO = 7, Grey_XSQ = 8, Grey_OSQ = 9, Blue_X = 10, Blue_O = 11, Blue_SQ = 12, Red_X = 13, Red_O = 14, Red_SQ = 15, Yellow_X = 16, Yellow_O = 17, Yellow_SQ = 18, Purple = 19, Green = 20, Orange = 21, Bonus_Blue = 22, Bonus_Red = 23 }

public class M04_Hexagon : MonoBehaviour
{
    public M04_HexagonType Type;

    /// <summary>
    /// Set once DestroyHexagon has run, so later calls neither remove another list entry nor score
    /// again.
    /// </summary>
    private bool isDestroyed;
    private GameObject content;
    private ParticleSystem particles;
    private float startDestroyTime;

    public int Points { get; private set; }

    void Awake()
    {
        M04_GameManager.OnLevelUP += OnLevelUp;
    }

    /// <summary>
    /// Every live hexagon receives this event and each removes one front entry, so the list
    /// empties.
    /// </summary>
    void OnLevelUp()
    {
        DestroyHexagon(true);
    }

    /// <summary>
    /// Expects child 0 to be the visible content and child 1 to carry a ParticleSystem. Points must
    /// be computed here, not in Awake: Awake runs inside AddComponent, before Generate assigns
    /// Type.
    /// </summary>
    void Start()
    {
        content = transform.GetChild(0).gameObject;
        particles = transform.GetChild(1).GetComponent<ParticleSystem>();
        isDestroyed = false;

        SetPoints();
    }

    /// <summary>
    /// Single features score 10, combined or mixed types 20 and bonus types 100. Random has no case
    /// and leaves Points at 0.
    /// </summary>
    void SetPoints()
    {
        switch (Type)
        {
            case M04_HexagonType.Grey_O:
                Points = 10;
                break;
            case M04_HexagonType.Grey_X:
                Points = 10;
                break;
            case M04_HexagonType.Grey_SQ:
                Points = 10;
                break;
            case M04_HexagonType.Red:
                Points = 10;
                break;
            case M04_HexagonType.Blue:
                Points = 10;
                break;
            case M04_HexagonType.Yellow:
                Points = 10;
                break;

            case M04_HexagonType.Grey_XO:
                Points = 20;
                break;

            case M04_HexagonType.Grey_XSQ:
                Points = 20;
                break;

            case M04_HexagonType.Grey_OSQ:
                Points = 20;
                break;

            case M04_HexagonType.Blue_X:
                Points = 20;
                break;

            case M04_HexagonType.Blue_O:
                Points = 20;
                break;

            case M04_HexagonType.Blue_SQ:
                Points = 20;
                break;

            case M04_HexagonType.Red_X:
                Points = 20;
                break;

            case M04_HexagonType.Red_O:
                Points = 20;
                break;

            case M04_HexagonType.Red_SQ:
                Points = 20;
                break;

            case M04_HexagonType.Yellow_X:
                Points = 20;
                break;

            case M04_HexagonType.Yellow_O:
                Points = 20;
                break;

            case M04_HexagonType.Yellow_SQ:
                Points = 20;
                break;

            case M04_HexagonType.Purple:
                Points = 20;
                break;

            case M04_HexagonType.Green:
                Points = 20;
                break;

            case M04_HexagonType.Orange:
                Points = 20;
                break;
            case M04_HexagonType.Bonus_Blue:
                Points = 100;
                break;
            case M04_HexagonType.Bonus_Red:
                Points = 100;
                break;
        }
    }

    /// <summary>
    /// Keeps the object alive for 0.25 seconds after DestroyHexagon so the particle effect plays
    /// before removal.
    /// </summary>
    void Update()
    {
        if (isDestroyed && Time.time - startDestroyTime > 0.25f)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Removes index 0 of the shared list, which is not necessarily this hexagon, so callers act on
    /// the front hexagon. Credited points are multiplied by ComboMultiplier when it is positive: 20
    /// points at multiplier 3 add 60, and at multiplier 0 add 20.
    /// </summary>
    public void DestroyHexagon(bool isDestroyedByPlayer)
    {
        if (!isDestroyed)
        {
            if (M04_Generator.Hexagons.Count > 0)
            {
                M04_Generator.Hexagons.RemoveAt(0);
            }
            isDestroyed = true;
            if (isDestroyedByPlayer)
            {
                Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GAME_Crystal01);
                if(M04_GameManager.ComboMultiplier > 0)
                {
                    M04_GameManager.CurrentScore += Points * M04_GameManager.ComboMultiplier;
                }
                else
                {
                    M04_GameManager.CurrentScore += Points;
                }
            }

            // content and particles are still null if this runs before Start.
            if (content != null)
            {
                content.SetActive(false);
            }

            if (particles != null)
            {
                particles.Play();
            }

            startDestroyTime = Time.time;
        }
    }

    void OnDestroy()
    {
        M04_GameManager.OnLevelUP -= OnLevelUp;
    }
}
