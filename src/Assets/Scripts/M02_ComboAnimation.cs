/*
 * Pulses the one transform registered in Awake through static members, so that any caller can
 * start the effect. Scale x and y grow by 0.2 per frame until they reach at least 1.6, hold until
 * 0.25 seconds after the start, then shrink by 0.2 per frame back to 1 or below, while z stays
 * unchanged. IsShowing is true from the start to the end of the run.
 */
using System.Collections;
using UnityEngine;

public class M02_ComboAnimation : MonoBehaviour
{
    public static bool IsShowing = false;
    static Transform comboTransform;
    static float startTime;

    void Awake()
    {
        comboTransform = transform;
        IsShowing = false;
    }

    public static IEnumerator PlayEffectCoroutine()
    {
        startTime = Time.time;
        IsShowing = true;

        while (comboTransform.localScale.x < 1.6f)
        {
            comboTransform.localScale = new Vector3(comboTransform.localScale.x + .2f, comboTransform.localScale.y + .2f, comboTransform.localScale.z);
            yield return new WaitForEndOfFrame();
        }

        while (Time.time < startTime + .25f)
        {
            yield return new WaitForEndOfFrame();
        }

        while (comboTransform.localScale.x > 1f)
        {
            comboTransform.localScale = new Vector3(comboTransform.localScale.x - .2f, comboTransform.localScale.y - .2f, comboTransform.localScale.z);
            yield return new WaitForEndOfFrame();
        }

        IsShowing = false;
    }
}
