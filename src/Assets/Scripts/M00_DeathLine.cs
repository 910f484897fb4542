/*
 * Acts as a trigger line. When a collider tagged Hexagon enters it, it plays a crystal sound and
 * destroys the front entry of M00_Generator.Hexagons, passing false. That entry is not necessarily
 * the collider that touched it. When the tutorial starts, it stops its coroutines and moves to
 * local y -7.
 */
using UnityEngine;

public class M00_DeathLine : MonoBehaviour
{
    public static event GameEventHandler OnHexagonCross;

    public const float LIMIT_TOP = 0.0f;
    public float LIMIT_BOTTOM;

    Transform line;

    void Awake()
    {
        // Subscribed for the object's lifetime and removed in OnDestroy, so the static event stops
        // calling this line once it is destroyed.
        M00_GameManager.OnStartTutorial += M00_GameManager_OnStartTutorial;

        line = transform;
    }

    void M00_GameManager_OnStartTutorial()
    {
        StopAllCoroutines();

        LIMIT_BOTTOM = -7;
        line.localPosition = new Vector2(0, LIMIT_BOTTOM);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Hexagon")
        {
            Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GAME_Crystal01);
            M00_Generator.Hexagons[0].GetComponent<M00_Hexagon>().DestroyHexagon(false);
        }
    }

    // DESTROYED
    void OnDestroy()
    {
        M00_GameManager.OnStartTutorial -= M00_GameManager_OnStartTutorial;
    }
}
