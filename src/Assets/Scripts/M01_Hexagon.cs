/*
 * Holds one hexagon's type and score value and carries out its destruction. Destroying it takes
 * the front entry out of M01_Generator.Hexagons, optionally adds score, hides its visual child,
 * plays its particle child and removes the object 0.25 s later. Every hexagon also destroys
 * itself, with scoring, on level up.
 */
using UnityEngine;

/// <summary>
/// The explicit numbers matter: M01_Generator casts Random.Range results to this enum, using 1–4
/// for basic types, up to 8 or 12 for complex levels and 11–12 for bonus levels.
/// </summary>
public enum M01_HexagonType { Blue = 1, Red = 2, Grey_O = 3, Grey_X = 4, Blue_X = 5, Red_O = 6, Grey_XO = 7, Purple = 8, Red_X = 9, Blue_O = 10, Bonus_Blue = 11, Bonus_Red = 12 }

public class M01_Hexagon : MonoBehaviour
{
    public M01_HexagonType Type;
    public int Points { get; private set; }

    /// <summary>
    /// Guards DestroyHexagon so each hexagon leaves the list and scores at most once.
    /// </summary>
    private bool isDestroyed;
    
    private GameObject content;
    private ParticleSystem particles;

    private float startDestroyTime;

    private void Awake()
    {
        M01_GameManager.OnLevelUP += OnLevelUp;       
    }

    private void OnLevelUp()
    {
        DestroyHexagon(true);
    }

    private void Start () 
    {
        // The prefab must have its visual content as child 0 and a ParticleSystem on child 1.
        content = transform.GetChild(0).gameObject;
        particles = transform.GetChild(1).GetComponent<ParticleSystem>();

        isDestroyed = false;

        SetPoints();
    }

    /// <summary>
    /// Points stays 0 until Start calls this, so a hexagon destroyed before its Start adds nothing
    /// to the score.
    /// </summary>
    private void SetPoints()
    {
        switch (Type)
        {
            case M01_HexagonType.Red: Points = 10; break;
            case M01_HexagonType.Blue: Points = 10; break;

            case M01_HexagonType.Grey_O: Points = 10; break;
            case M01_HexagonType.Grey_X: Points = 10; break;

            case M01_HexagonType.Blue_X: Points = 20; break;
            case M01_HexagonType.Red_O: Points = 20; break;
            case M01_HexagonType.Grey_XO: Points = 20; break;
            case M01_HexagonType.Purple: Points = 20; break;

            case M01_HexagonType.Red_X: Points = 50; break;
            case M01_HexagonType.Blue_O: Points = 50; break;

            case M01_HexagonType.Bonus_Blue: Points = 100; break;
            case M01_HexagonType.Bonus_Red: Points = 100; break;
        }
    }

    private void Update()
    {
        if (isDestroyed)
        {
            // The 0.25 s delay lets the particles play before the object is removed.
            if (Time.time - startDestroyTime > 0.25f )
            {
                Destroy(gameObject);
            }
        }
    }

    public void DestroyHexagon(bool isDestroyedByPlayer)
    {
        if (!isDestroyed)
        {
            if (M01_Generator.Hexagons.Count > 0)
            {
                // Removes the front entry rather than looking up this object, which matches the
                // front-first order in which the generator destroys hexagons.
                M01_Generator.Hexagons.RemoveAt(0);
            }

            isDestroyed = true;
            
            if (isDestroyedByPlayer)
            {
                Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GAME_Crystal01);

                if (M01_GameManager.ComboMultiplier > 0)
                {
                    // The combo scales the value: a Red_X worth 50 with multiplier 3 adds 150.
                    M01_GameManager.CurrentScore += (Points * M01_GameManager.ComboMultiplier);
                }
                else
                {
                    M01_GameManager.CurrentScore += Points;
                }
            }

            // These null checks cover a call made before Start has assigned the children.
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

    private void OnDestroy()
    {
        M01_GameManager.OnLevelUP -= OnLevelUp;
    }
}
