/*
 * Holds one falling hexagon's type and point value and handles its removal. DestroyHexagon takes
 * it off the front of the generator list, adds score when the player earned it, hides its visual
 * and plays its particles. Update then destroys the object a quarter second later.
 */
using UnityEngine;


/// <summary>
/// The generator draws these by numeric range, so the numbering decides which types each level type
/// can produce.
/// </summary>
public enum M03_HexagonType { Blue = 1, Red = 2, Grey_O = 3, Grey_X = 4, Blue_X = 5, Red_O = 6, Grey_XO = 7, Purple = 8, Red_X = 9, Blue_O = 10, Bonus_Blue = 11, Bonus_Red = 12 }

public class M03_Hexagon : MonoBehaviour
{
    public M03_HexagonType Type;

    public int Points { get; private set; }

    bool isDestroyed;

    GameObject content;
    ParticleSystem particles;
    float startDestroyTime;

    #region Main Methods
    void Start()
    {
        // Child 0 is the visible shape and child 1 holds the particle effect.
        content = transform.GetChild(0).gameObject;
        particles = transform.GetChild(1).GetComponent<ParticleSystem>();
        isDestroyed = false;
        SetPoints();
    }

    private void SetPoints()
    {
        switch (Type)
        {
            case M03_HexagonType.Red:
            case M03_HexagonType.Blue:
            case M03_HexagonType.Grey_O:
            case M03_HexagonType.Grey_X:
                Points = 10;
                break;
            case M03_HexagonType.Blue_X:
            case M03_HexagonType.Red_O:
            case M03_HexagonType.Grey_XO:
            case M03_HexagonType.Purple:
                Points = 20;
                break;
            case M03_HexagonType.Red_X:
            case M03_HexagonType.Blue_O:
                Points = 50;
                break;
            case M03_HexagonType.Bonus_Blue:
            case M03_HexagonType.Bonus_Red:
                Points = 100;
                break;
        }
    }

    void Update()
    {
        if (isDestroyed && Time.time - startDestroyTime > 0.25f)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Only the first call has any effect. Score grows by Points times the combo, e.g. Red_X with
    /// 50 points at combo 4 adds 200; at combo 0, plain Points is added. content and particles are
    /// still null if this runs before Start.
    /// </summary>
    public void DestroyHexagon(bool isDestroyedByPlayer)
    {
        if (!isDestroyed)
        {
            if (M03_Generator.Hexagons.Count > 0)
            {
                M03_Generator.Hexagons.RemoveAt(0);
            }
            isDestroyed = true;
            if (isDestroyedByPlayer)
            {
                Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GAME_Crystal01);
                if (M03_GameManager.ComboMultiplier > 0)
                {
                    M03_GameManager.CurrentScore += Points * M03_GameManager.ComboMultiplier;
                }
                else
                {
                    M03_GameManager.CurrentScore += Points;
                }
            }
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
    #endregion
}
