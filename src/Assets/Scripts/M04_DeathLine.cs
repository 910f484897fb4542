/*
 * Moves a line up and down between a per-level bottom limit and a fixed top of 0. M04_GameManager
 * calls Right after a correct press to lower the line by one unit, and Error after a mistake to
 * raise it by one unit; each move runs as an animated coroutine while Update clamps the line to
 * the limits. When a collider tagged "Hexagon" touches the line, it raises OnHexagonCross for the
 * game manager and plays a sound. New games and level-ups put the line back at the current level's
 * DeathLine position.
 */
using UnityEngine;
using System.Collections;

public class M04_DeathLine : MonoBehaviour
{
    public const float LIMIT_TOP = 0;
    /// <summary>
    /// Set from the current level on each new game and level-up; while playing, Update never lets
    /// the line stay below it.
    /// </summary>
    private float LIMIT_BOTTOM;
    Transform line;

    public static event GameEventHandler OnHexagonCross;

    void Awake ()
    {
        M04_GameManager.OnNewGame += M04_GameManager_OnNewGame;
        M04_GameManager.OnLevelUP += M04_GameManager_OnLevelUP;

        line = transform;
    }

    private void M04_GameManager_OnNewGame ()
    {
        StopAllCoroutines();
        if (M04_Levels.Current != null)
        {
            LIMIT_BOTTOM = M04_Levels.Current.DeathLine;
            line.localPosition = new Vector2(0, LIMIT_BOTTOM);
        }
    }
    private void M04_GameManager_OnLevelUP ()
    {
        if (M04_Levels.Current != null)
        {
            LIMIT_BOTTOM = M04_Levels.Current.DeathLine;
            line.localPosition = new Vector2(0, LIMIT_BOTTOM);
        }
    }

    /// <summary>
    /// Lowers only while above the bottom limit; Update clamps any overshoot.
    /// </summary>
    public void Right ()
    {
        if (line.localPosition.y > LIMIT_BOTTOM)
            StartCoroutine(MoveLineDOWN());
    }
    public void Error ()
    {
        // Rises only while at or below the top of 0.
        if (line.localPosition.y <= LIMIT_TOP)
            StartCoroutine(MoveLineUP());
    }

    IEnumerator MoveLineUP ()
    {
        // The target is fixed when the coroutine starts, so overlapping calls each run their own
        // coroutine toward their own target, and Update stops them all at a limit.
        float nextPos = line.localPosition.y + 1f;

        while (line.localPosition.y < nextPos)
        {
            if (M04_GameManager.IsPlaying)
            {
                // Each step moves 3 × deltaTime and waits at least 0.01 s, so at 60 fps the line
                // climbs about 0.05 per frame and reaches its target in about 20 frames.
                line.localPosition += new Vector3(0, 3 * Time.deltaTime, 0);
                yield return new WaitForSeconds(0.01f);
            }
            else break;
        }
    }
    IEnumerator MoveLineDOWN ()
    {
        float nextPos = line.localPosition.y - 1f;

        while (line.localPosition.y > nextPos)
        {
            if (M04_GameManager.IsPlaying)
            {
                line.localPosition -= new Vector3(0, 3 * Time.deltaTime, 0);
                yield return new WaitForSeconds(0.01f);
            }
            else break;
        }
    }

    void Update ()
    {
        if (M04_GameManager.IsPlaying)
        {
            //CHECK LIMIT TOP
            if (line.localPosition.y > LIMIT_TOP)
            {
                line.localPosition = new Vector2(0, LIMIT_TOP);
                // Stopping coroutines here ends any move still heading past the limit.
                StopAllCoroutines();
            }
            //CHECK LIMIT BOTTOM
            if (line.localPosition.y < LIMIT_BOTTOM)
            {
                line.localPosition = new Vector2(0, LIMIT_BOTTOM);
                StopAllCoroutines();
            }
        }
    }

    void OnTriggerEnter2D (Collider2D other)
    {
        if (other.tag == "Hexagon")
        {
            if (OnHexagonCross != null)
            {
                // The event is raised before the sound, so the game manager has already handled
                // the crossing.
                OnHexagonCross();
            }

            //SOUND
            if (M04_Levels.Current != null)
            {
                if (M04_Levels.Current.Type == LevelType.Bonus)
                {
                    Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GAME_Crystal01);
                }
                else
                {
                    Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GAME_Defeat);
                }
            }
        }
    }

    void OnDestroy ()
    {
        // Static events keep a reference to this instance, so the handlers are removed on destroy.
        M04_GameManager.OnNewGame -= M04_GameManager_OnNewGame;
        M04_GameManager.OnLevelUP -= M04_GameManager_OnLevelUP;
    }
}
