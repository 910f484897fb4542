/*
 * Tints the background sprite. It restores the starting colour on a new game or when the fader
 * reaches black, and on each level-up it fades toward Colors[0] for Bonus levels or toward a
 * random other entry of Colors.
 */
using UnityEngine;
using System.Collections;

public class M03_Background : MonoBehaviour
{
    public SpriteRenderer Background;
    public Color[] Colors;

    Color initialColor;

    Color currentColor;
    Color nextColor;

    void Awake()
    {
        M03_GameManager.OnNewGame += M03_GameManager_OnNewGame;
        M03_GameManager.OnLevelUP += M03_GameManager_OnLevelUP;
        Fader.OnBlack += Fader_OnBlack;

        // Captured before any event can fire, so every reset returns to the colour set in the
        // scene.
        initialColor = Background.color;
    }

    void M03_GameManager_OnNewGame()
    {
        Background.color = initialColor;
    }

    void M03_GameManager_OnLevelUP()
    {
        if (M03_Levels.Current.Type == LevelType.Bonus)
        {
            nextColor = Colors[0];
        }
        else
        {
            // The integer overload of Random.Range excludes its upper bound, so index 0 is picked
            // only for Bonus levels.
            nextColor = Colors[UnityEngine.Random.Range(1, Colors.Length)];
        }

        // Cancels any fade still running so that two fades don't fight over the colour.
        StopAllCoroutines();
        StartCoroutine(ChangeColor(nextColor));
    }

    void Fader_OnBlack()
    {
        StopAllCoroutines();
        Background.color = initialColor;
    }

    void Start()
    {
        StopAllCoroutines();
    }

    public IEnumerator ChangeColor(Color newColor)
    {
        currentColor = Background.color;
        while (currentColor != newColor)
        {
            // Each step moves part of the remaining gap, so the fade slows as it nears the target.
            currentColor = Color.Lerp(currentColor, newColor, 2f * Time.deltaTime);
            Background.color = currentColor;
            yield return new WaitForEndOfFrame();
        }
    }

    void OnDestroy()
    {
        M03_GameManager.OnNewGame -= M03_GameManager_OnNewGame;
        M03_GameManager.OnLevelUP -= M03_GameManager_OnLevelUP;
        Fader.OnBlack -= Fader_OnBlack;
    }
}
