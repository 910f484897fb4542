using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Fader : MonoBehaviour
{
    public const float FADE_TIME = 0.05f;

    public static event GameEventHandler OnBlack;

    public Image Curtain;

    private static Fader instance;

    private void Awake()
    {
        instance = this;
    }

    public static void Out(GUIScreenType screen)
    {
        instance.StopAllCoroutines();
        instance.StartCoroutine(instance.FadeCoroutine(screen));
    }

    /// <summary>
    /// Fades the curtain to opaque black, switches screens while hidden, then fades back out. The
    /// fade-in starts from the curtain's current alpha, so a restarted fade carries on instead of
    /// jumping.
    /// </summary>
    private IEnumerator FadeCoroutine(GUIScreenType screen)
    {
        Curtain.gameObject.SetActive(true);

        // With FADE_TIME 0.05 a full fade takes about 0.05 s; at 60 fps each frame adds roughly
        // 0.33 alpha.
        for (float alpha = Curtain.color.a; alpha < 1f; alpha += Time.deltaTime / FADE_TIME)
        {
            Curtain.color = new Color(0f, 0f, 0f, alpha);
            yield return null;
        }

        // The loop can exit with alpha below 1, so full black is forced before the screen changes.
        Curtain.color = new Color(0f, 0f, 0f, 1f);
        GUIManager.Show(screen);

        if (OnBlack != null)
        {
            OnBlack();
        }

        for (float alpha = 1f; alpha > 0f; alpha -= Time.deltaTime / FADE_TIME)
        {
            Curtain.color = new Color(0f, 0f, 0f, alpha);
            yield return null;
        }

        Curtain.color = new Color(0f, 0f, 0f, 0f);
        Curtain.gameObject.SetActive(false);
    }
}
