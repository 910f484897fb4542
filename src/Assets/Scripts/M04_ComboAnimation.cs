/*
 * Pulses the scale of a single combo object. Awake saves its transform and resets IsShowing
 * through static fields, so the static PlayEffectCoroutine can run from any MonoBehaviour's
 * StartCoroutine. IsShowing reports whether a pulse is in progress. Only the last instance to wake
 * is animated, and Awake must run first.
 */
using System.Collections;
using UnityEngine;

public class M04_ComboAnimation : MonoBehaviour
{
    public static bool IsShowing;
    private static Transform comboTransform;
    private static float startTime;

    private void Awake()
    {
        comboTransform = transform;
        IsShowing = false;
    }

    public static IEnumerator PlayEffectCoroutine()
    {
        startTime = Time.time;
        IsShowing = true;

        // Grows x and y by 0.2 per frame until x reaches 1.6, about three frames from a scale of
        // 1. It then holds until 0.25 s after the start and shrinks by 0.2 per frame until x is
        // back to 1.
        while(comboTransform.localScale.x < 1.6f)
        {
            comboTransform.localScale = new Vector3(
                comboTransform.localScale.x + 0.2f,
                comboTransform.localScale.y + 0.2f,
                comboTransform.localScale.z);

            yield return new WaitForEndOfFrame();
        }

        while (Time.time < startTime + 0.25f)
        {
            yield return new WaitForEndOfFrame();
            
        }

        while (comboTransform.localScale.x > 1f)
        {
            comboTransform.localScale = new Vector3(
                comboTransform.localScale.x - 0.2f,
                comboTransform.localScale.y - 0.2f,
                comboTransform.localScale.z);

            yield return new WaitForEndOfFrame();
        }

        IsShowing = false;
    }
}
