/*
 * Represents one falling piece and its removal. The generator sets Type and IsLeft right after
 * adding this component, and Start then reads its two children and fixes Points from Type.
 * DestroyHexagon removes the first entry of its lane's list in the generator, optionally adds
 * score using the combo, hides the visual and plays particles; Update deletes the object 0.25 s
 * later. Each level-up destroys every live hexagon as a player kill.
 */
using UnityEngine;

public enum M02_HexagonType { Blue = 1, Red = 2, Grey_O = 3, Grey_X = 4, Blue_X = 5, Red_O = 6, Grey_XO = 7, Purple = 8, Red_X = 9, Blue_O = 10, Bonus_Blue = 11, Bonus_Red = 12 }

public delegate void GameHexagonEventHandler(M02_Hexagon hexagon);

public class M02_Hexagon : MonoBehaviour
{
    // ================================

    public M02_HexagonType Type;

    /// <summary>
    /// 10 for single types, 20 or 50 for two-part types and 100 for bonus types. Multiplied by the
    /// combo when a player destroys it.
    /// </summary>
    public int Points { get; private set; }

    public bool IsLeft { get; set; }

    private bool isDestroyed = false;

    private GameObject content;

    private ParticleSystem particles;

    private float startDestroyTime = 0f;

    // ================================

    private void Awake()
    {
        M02_GameManager.OnLevelUP += OnLevelUp;
    }

    private void OnLevelUp()
    {
        DestroyHexagon(true);
    }

    private void Start()
    {
        // Expects child 0 to be the visual and child 1 to hold the particle system.
        content = transform.GetChild(0).gameObject;
        particles = transform.GetChild(1).GetComponent<ParticleSystem>();
        isDestroyed = false;

        SetPoints();
    }

    private void SetPoints()
    {
        switch (Type)
        {
            case M02_HexagonType.Red:
                Points = 10;
                break;
            case M02_HexagonType.Blue:
                Points = 10;
                break;
            case M02_HexagonType.Grey_O:
                Points = 10;
                break;
            case M02_HexagonType.Grey_X:
                Points = 10;
                break;
            case M02_HexagonType.Blue_X:
                Points = 20;
                break;
            case M02_HexagonType.Red_O:
                Points = 20;
                break;
            case M02_HexagonType.Grey_XO:
                Points = 20;
                break;
            case M02_HexagonType.Purple:
                Points = 20;
                break;
            case M02_HexagonType.Red_X:
                Points = 50;
                break;
            case M02_HexagonType.Blue_O:
                Points = 50;
                break;
            case M02_HexagonType.Bonus_Blue:
                Points = 100;
                break;
            case M02_HexagonType.Bonus_Red:
                Points = 100;
                break;
        }
    }

    private void Update()
    {
        // The 0.25 s delay leaves time for the hide and the particle burst before the object is
        // removed.
        if (isDestroyed && Time.time - startDestroyTime > 0.25f)
            Destroy(gameObject);
    }

    public void DestroyHexagon(bool isDestroyedByPlayer)
    {
        // Later calls do nothing, so a hexagon never removes a second list entry or scores twice.
        if (!isDestroyed)
        {
            // Removes the first entry of this hexagon's lane, not this object by reference.
            if (M02_Generator.Right.Hexagons.Count > 0 && !IsLeft)
                M02_Generator.Right.Hexagons.RemoveAt(0);
            if (M02_Generator.Left.Hexagons.Count > 0 && IsLeft)
                M02_Generator.Left.Hexagons.RemoveAt(0);

            isDestroyed = true;

            if (isDestroyedByPlayer)
            {
                Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GAME_Crystal01);

                // The score adds Points times the combo, or Points alone at combo 0. For example,
                // Blue_X at combo 4 adds 20 * 4 = 80.
                if (M02_GameManager.ComboMultiplier > 0)
                    M02_GameManager.CurrentScore += Points * M02_GameManager.ComboMultiplier;
                else
                    M02_GameManager.CurrentScore += Points;
            }

            // These are assigned in Start, so they can still be null if the hexagon is destroyed
            // before Start has run.
            if(content!=null)content.SetActive(false);
            if(particles!=null)particles.Play();

            startDestroyTime = Time.time;
        }
    }

    private void OnDestroy()
    {
        M02_GameManager.OnLevelUP -= OnLevelUp;
    }
}
