/*
 * Moves a trigger line between LIMIT_BOTTOM, read from the current level, and LIMIT_TOP at 0. A
 * right answer starts a one-unit slide down and an error a one-unit slide up, each at 3 units per
 * second while the game is playing. Update clamps the line into that range and cancels all slides
 * when it leaves it. A hexagon entering the trigger raises OnHexagonCross and plays a sound chosen
 * by level type.
 */
using UnityEngine;
using System.Collections;

public class M01_DeathLine : MonoBehaviour
{
    public const float LIMIT_TOP = 0.0f;

    /// <summary>
    /// Set from M01_Levels.Current.DeathLine on a new game or level-up, and the line is reset to it
    /// there.
    /// </summary>
    private float LIMIT_BOTTOM;

    private Transform line;

    public static event GameEventHandler OnHexagonCross;

    private void Awake ()
    {
        M01_GameManager.OnNewGame += this.M01_GameManager_OnNewGame;
        M01_GameManager.OnLevelUP += this.M01_GameManager_OnLevelUP;

        this.line = this.transform;
    }

    private void M01_GameManager_OnNewGame ()
    {
        // Cancels slides left over from the previous game before repositioning.
        this.StopAllCoroutines();

        if (M01_Levels.Current != null)
        {
            this.LIMIT_BOTTOM = M01_Levels.Current.DeathLine;
            this.line.localPosition = new Vector2 (0.0f, LIMIT_BOTTOM);
        }
    }

    private void M01_GameManager_OnLevelUP ()
    {
        if (M01_Levels.Current != null)
        {
            LIMIT_BOTTOM = M01_Levels.Current.DeathLine;
            this.line.localPosition = new Vector2 (0.0f, LIMIT_BOTTOM);
        }
    }

    /// <summary>
    /// Each call starts its own coroutine, so several quick hits overlap and can move the line more
    /// than one unit in total.
    /// </summary>
    public void Right ()
    {
        if (this.line.localPosition.y > LIMIT_BOTTOM)
        {
            this.StartCoroutine (this.MoveLineDOWN());
        }
    }

    public void Error ()
    {
        if (this.line.localPosition.y <= LIMIT_TOP)
        {
            this.StartCoroutine (this.MoveLineUP());
        }
    }

    /// <summary>
    /// The target is the starting y plus one. The step is 3 × deltaTime every 0.01 s or so, so the
    /// last step can overshoot slightly. The slide ends early when play stops.
    /// </summary>
    private IEnumerator MoveLineUP ()
    {
        var nextPos = this.line.localPosition.y + 1.0f;

        while (this.line.localPosition.y < nextPos)
        {
            if (M01_GameManager.IsPlaying)
            {
                this.line.localPosition += new Vector3 (0.0f, 3.0f * Time.deltaTime, 0.0f);
                yield return new WaitForSeconds (0.01f);
            }
            else
            {
                break;
            }
        }
    }

    private IEnumerator MoveLineDOWN ()
    {
        var nextPos = this.line.localPosition.y - 1.0f;

        while (this.line.localPosition.y > nextPos)
        {
            if (M01_GameManager.IsPlaying)
            {
                this.line.localPosition -= new Vector3 (0.0f, 3.0f * Time.deltaTime, 0.0f);
                yield return new WaitForSeconds (0.01f);
            }
            else
            {
                break;
            }
        }
    }

    private void Update ()
    {
        if (M01_GameManager.IsPlaying)
        {
            if (this.line.localPosition.y > LIMIT_TOP)
            {
                this.line.localPosition = new Vector2 (0.0f, LIMIT_TOP);
                // StopAllCoroutines cancels every running slide, up and down alike.
                this.StopAllCoroutines();
            }

            if (this.line.localPosition.y < LIMIT_BOTTOM)
            {
                this.line.localPosition = new Vector2 (0.0f, LIMIT_BOTTOM);
                this.StopAllCoroutines();
            }
        }
    }

    private void OnTriggerEnter2D (Collider2D other)
    {
        if (other.tag == "Hexagon")
        {
            // Listeners run before the sound; M01_GameManager decides whether the crossing ends
            // the game.
            if (OnHexagonCross != null)
            {
                OnHexagonCross();
            }

            if (M01_Levels.Current != null)
            {
                if (M01_Levels.Current.Type == LevelType.Bonus)
                {
                    Global.Audio.PlayOneShot (AudioManager.Sounds.FX_GAME_Crystal01);
                }
                else
                {
                    Global.Audio.PlayOneShot (AudioManager.Sounds.FX_GAME_Defeat);
                }
            }
        }
    }

    private void OnDestroy ()
    {
        M01_GameManager.OnNewGame -= this.M01_GameManager_OnNewGame;
        M01_GameManager.OnLevelUP -= this.M01_GameManager_OnLevelUP;
    }
}
