/*
 * Holds one hexagon's type and point value and plays its removal. On the first DestroyHexagon call
 * it pops the front of M00_Generator.Hexagons and plays a sound. It optionally adds Points to the
 * M00 score, hides its visual child and plays its particles. Update then destroys the GameObject
 * 0.25 s later.
 */
using UnityEngine;

public class M00_Hexagon : MonoBehaviour
{
    public M01_HexagonType Type;

    /// <summary>
    /// Guards DestroyHexagon so a second call neither pops another list entry nor scores twice.
    /// </summary>
    private bool isDestroyed;

    private GameObject content;
    private ParticleSystem particles;

    private float startDestroyTime;

    #region API

    public int Points
    {
        get;
        private set;
    }

    #endregion API

    private void Start ()
    {
        // Expects child 0 to be the visible content and child 1 to carry the ParticleSystem.
        this.content = this.transform.GetChild (0).gameObject;
        this.particles = this.transform.GetChild (1).GetComponent <ParticleSystem >();

        this.isDestroyed = false;

        this.SetPoints();
    }

    /// <summary>
    /// Types not listed leave Points at its default of 0.
    /// </summary>
    private void SetPoints()
    {
        switch (this.Type)
        {
            case M01_HexagonType.Red:
                this.Points = 10;
                break;

            case M01_HexagonType.Blue:
                this.Points = 10;
                break;

            case M01_HexagonType.Grey_O:
                this.Points = 10;
                break;

            case M01_HexagonType.Grey_X:
                this.Points = 10;
                break;

            case M01_HexagonType.Blue_X:
                this.Points = 20;
                break;

            case M01_HexagonType.Red_O:
                this.Points = 20;
                break;

            case M01_HexagonType.Grey_XO:
                this.Points = 20;
                break;

            case M01_HexagonType.Purple:
                this.Points = 20;
                break;

            case M01_HexagonType.Red_X:
                this.Points = 50;
                break;

            case M01_HexagonType.Blue_O:
                this.Points = 50;
                break;

            case M01_HexagonType.Bonus_Blue:
                this.Points = 100;
                break;

            case M01_HexagonType.Bonus_Red:
                this.Points = 100;
                break;
        }
    }

    private void Update ()
    {
        // The 0.25 s delay gives the particles time to play before the object is removed.
        if (isDestroyed && Time.time - startDestroyTime > 0.25f)
        {
            Destroy (this.gameObject);
        }
    }

    /// <summary>
    /// Pops index 0 whichever hexagon it is called on, so it is meant only for the front hexagon.
    /// The null checks cover a call made before Start has cached the children; in that case Points
    /// is also still 0.
    /// </summary>
    public void DestroyHexagon (bool isDestroyedByPlayer)
    {
        if (!this.isDestroyed)
        {
            if (M00_Generator.Hexagons.Count > 0)
            {
                M00_Generator.Hexagons.RemoveAt (0);
            }
            
            isDestroyed = true;

            Global.Audio.PlayOneShot (AudioManager.Sounds.FX_GAME_Crystal01);

            if (isDestroyedByPlayer)
            {
                M00_GameManager.CurrentScore += this.Points;
            }

            if (this.content != null)
            {
                this.content.SetActive (false);
            }

            if (this.particles != null)
            {
                this.particles.Play();
            }

            startDestroyTime = Time.time;
        }
    }
}
