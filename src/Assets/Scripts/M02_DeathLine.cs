/*
 * Moves the M02 death line between its level's bottom limit and local y 0, and reports hexagons
 * that touch it. Right lowers the line by one unit and Error raises it by one, each through a
 * coroutine stepping at 3 units per second. Update clamps the line and cancels all steps once it
 * passes a limit. New games and level ups reset the line to the level's DeathLine.
 */
using System.Collections;
using UnityEngine;

public class M02_DeathLine : MonoBehaviour
{
    public const float LIMIT_TOP = 0f;
    /// <summary>
    /// Taken from M02_Levels.CurrentLeft.DeathLine, and stays at its previous value (0 at first)
    /// while that level is null.
    /// </summary>
    private float LIMIT_BOTTOM;

    private Transform line;
    
    private void Awake()
    {
        M02_GameManager.OnNewGame += M02_GameManager_OnNewGame;
        M02_GameManager.OnLevelUP += M02_GameManager_OnLevelUP;

        line = transform;               
    }

    private void M02_GameManager_OnNewGame()
    {
        StopAllCoroutines();

        if (M02_Levels.CurrentLeft != null)
        {
            LIMIT_BOTTOM = M02_Levels.CurrentLeft.DeathLine;
            line.localPosition = new Vector2(0f, LIMIT_BOTTOM);
        }
    }

    private void M02_GameManager_OnLevelUP()
    {
        if (M02_Levels.CurrentLeft != null)
        {
            LIMIT_BOTTOM = M02_Levels.CurrentLeft.DeathLine;
            line.localPosition = new Vector2(0f, LIMIT_BOTTOM);
        }
    }

    public static event GameHexagonEventHandler OnHexagonCross;

    /// <summary>
    /// Only moves while the line is above the bottom limit. Update clamps any move that overshoots.
    /// </summary>
    public void Right()
    {
        if (line.localPosition.y > LIMIT_BOTTOM)
        {
            StartCoroutine(MoveLineDOWN());
        }
    }
    
    public void Error()
    {
        if (line.localPosition.y <= LIMIT_TOP)
        {
            StartCoroutine(MoveLineUP());
        }
    }

    private IEnumerator MoveLineUP()
    {
        float speed = 3f;
        // The target is one unit above the line's position when the coroutine starts.
        float nextPos = line.localPosition.y + 1;

        while (line.localPosition.y < nextPos)
        {
            // If play stops, the loop breaks and the line stays where it is.
            if (M02_GameManager.IsPlaying)
            {
                line.localPosition += new Vector3(0f, speed * Time.deltaTime, 0f);

                yield return new WaitForSeconds(0.01f);
            }
            else
            {
                break;
            }
        }
    }

    private IEnumerator MoveLineDOWN()
    {
        float speed = 3f;
        float nextPos = line.localPosition.y - 1;

        while (line.localPosition.y > nextPos)
        {
            if (M02_GameManager.IsPlaying)
            {
                line.localPosition -= new Vector3(0f, speed * Time.deltaTime, 0f);

                yield return new WaitForSeconds(0.01f);

            }
            else
            {
                break;
            }
        }
    }

    private void Update()
    {
        if (M02_GameManager.IsPlaying)
        {
            // Clamping also stops every move coroutine, so a step aimed past a limit ends at the
            // limit.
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

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Hexagon")
        {
            // Subscribers receive the M02_Hexagon component of the collider that entered.
            if (OnHexagonCross != null)
            {
                OnHexagonCross(other.GetComponent<M02_Hexagon>());
            }

            if (M02_Levels.CurrentLeft != null)
            {
                // A crossing during a bonus level plays the crystal sound, and on any other level
                // it plays the defeat sound.
                if (M02_Levels.CurrentLeft.Type == LevelType.Bonus)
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

    private void OnDestroy()
    {
        M02_GameManager.OnNewGame -= M02_GameManager_OnNewGame;
        M02_GameManager.OnLevelUP -= M02_GameManager_OnLevelUP;
    }
}
