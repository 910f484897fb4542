/*
 * Moves a line up and down within a band. The bottom of the band is the current M03 level's
 * DeathLine, and the top is y = 0. Right() starts a one-unit glide down and Error() a one-unit
 * glide up, each running only while play continues, and Update clamps the line back into the band
 * and cancels glides that overshoot. A hexagon touching the line raises OnHexagonCross and plays a
 * crystal sound on Bonus levels or a defeat sound otherwise.
 */
using UnityEngine;
using System.Collections;

public class M03_DeathLine : MonoBehaviour
{
    public static event GameEventHandler OnHexagonCross;

    public const float LIMIT_TOP = 0f;
    /// <summary>
    /// Bottom of the band, refreshed from the level on a new game and on level-up. It is 0 until
    /// then.
    /// </summary>
    float LIMIT_BOTTOM;

    Transform line;

    void Awake()
    {
        M03_GameManager.OnNewGame += M03_GameManager_OnNewGame;
        M03_GameManager.OnLevelUP += M03_GameManager_OnLevelUP;

        line = transform;
    }

    void M03_GameManager_OnNewGame()
    {
        // Stops leftover glides before the line is repositioned, so an old glide can't carry it
        // away from the new bottom.
        StopAllCoroutines();

        if (M03_Levels.Current != null)
        {
            LIMIT_BOTTOM = M03_Levels.Current.DeathLine;
            line.localPosition = new Vector2(0f, LIMIT_BOTTOM);
        }       
    }

    void M03_GameManager_OnLevelUP()
    {
        if (M03_Levels.Current != null)
        {
            LIMIT_BOTTOM = M03_Levels.Current.DeathLine;
            line.localPosition = new Vector2(0f, LIMIT_BOTTOM);
        }
    }

    public void Right()
    {
        // Moves down only if there is room. Near the bottom, a glide can still go past
        // LIMIT_BOTTOM, and Update then clamps it.
        if (line.localPosition.y > LIMIT_BOTTOM)
        {
            StartCoroutine(MoveLineDOWN());
        }
    }

    public void Error()
    {
        // Uses <= so that a line already at the top still starts a glide. Update then snaps it
        // back to 0 and cancels the glide.
        if (line.localPosition.y <= LIMIT_TOP)
        {
            StartCoroutine(MoveLineUP());
        }
    }

    IEnumerator MoveLineUP()
    {
        // The target is fixed when the coroutine starts. Overlapping calls run separate
        // coroutines, each moving the line by its own steps.
        float nextPos = line.localPosition.y + 1f;

        while (line.localPosition.y < nextPos)
        {
            if (M03_GameManager.IsPlaying)
            {
                // Moves 3 * deltaTime per step. When play stops, the glide ends wherever the line
                // is.
                line.localPosition += new Vector3(0, 3f * Time.deltaTime);
                yield return new WaitForSeconds(0.01f);
            }
            else
            {
                break;
            }
        }
    }

    IEnumerator MoveLineDOWN()
    {
        float nextPos = line.localPosition.y - 1f;

        while (line.localPosition.y > nextPos)
        {
            if (M03_GameManager.IsPlaying)
            {
                line.localPosition -= new Vector3(0, 3f * Time.deltaTime);
                yield return new WaitForSeconds(0.01f);
            }
            else
            {
                break;
            }
        }
    }

    void Update()
    {
        if (M03_GameManager.IsPlaying)
        {
            // Overshooting either limit snaps the line back and cancels every glide, including any
            // heading the other way.
            if (line.localPosition.y > LIMIT_TOP)
            {
                line.localPosition = new Vector2(0f, LIMIT_TOP);
                StopAllCoroutines();
            }

            if (line.localPosition.y < LIMIT_BOTTOM)
            {
                line.localPosition = new Vector2(0f, LIMIT_BOTTOM);
                StopAllCoroutines();
            }
        }
    }


    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Hexagon")
        {
            // Fires once for each Hexagon-tagged collider that enters. The sound below plays even
            // when nothing is subscribed.
            if (OnHexagonCross != null)
            {
                OnHexagonCross.Invoke();
            }

            if (M03_Levels.Current != null)
            {
                if (M03_Levels.Current.Type == LevelType.Bonus)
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

    void OnDestroy()
    {
        M03_GameManager.OnNewGame -= M03_GameManager_OnNewGame;
        M03_GameManager.OnLevelUP -= M03_GameManager_OnLevelUP;
    }
}
