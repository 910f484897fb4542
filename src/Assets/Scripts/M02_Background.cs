/*
 * Tints the background sprite during M01 play. A new game or a fade to black restores the starting
 * colour, and each level up fades toward a new colour.
 */
using System.Collections;
using UnityEngine;

public class M02_Background : MonoBehaviour
{
    public SpriteRenderer Background;
    public Color[] Colors;

    private Color initialColor;
    private Color currentColor;
    private Color nextColor;

    private void Awake()
    {
        M01_GameManager.OnNewGame += M01_GameManager_OnNewGame;
        M01_GameManager.OnLevelUP += M01_GameManager_OnLevelUP;

        Fader.OnBlack += Fader_OnBlack;

        initialColor = Background.color;
    }

    private void M01_GameManager_OnNewGame()
    {
        Background.color = initialColor;
    }

    private void M01_GameManager_OnLevelUP()
    {
        if (M01_Levels.Current.Type == LevelType.Bonus)
        {
            // Colors[0] is kept for bonus levels. Other levels pick from index 1 to Length - 1, so
            // the array needs at least two entries.
            nextColor = Colors[0];
        }
        else
        {
            nextColor = Colors[Random.Range(1, Colors.Length)];
        }

        // A running fade is stopped first so two fades don't pull the colour in different
        // directions.
        StopAllCoroutines();
        StartCoroutine(ChangeColor(nextColor));      
    }

    private void Fader_OnBlack()
    {
        StopAllCoroutines();
        Background.color = initialColor;
    }

    private void Start()
    {
        StopAllCoroutines();
    }

    public IEnumerator ChangeColor(Color newColor)
    {
        currentColor = Background.color;

        while (currentColor != newColor)
        {
            // Each frame covers 2 × deltaTime of the remaining distance, so the change slows as it
            // nears the target.
            currentColor = Color.Lerp(currentColor, newColor, 2f * Time.deltaTime);
            Background.color = currentColor;

            yield return new WaitForEndOfFrame();
        }       
    }

    private void OnDestroy()
    {
        M01_GameManager.OnNewGame -= M01_GameManager_OnNewGame;
        M01_GameManager.OnLevelUP -= M01_GameManager_OnLevelUP;

        Fader.OnBlack -= Fader_OnBlack;
    }
}
