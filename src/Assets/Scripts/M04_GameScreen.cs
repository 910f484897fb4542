/*
 * Drives the in-game HUD. While play is on, Update copies score, hit counts and combo from
 * M04_GameManager's statics into the texts, and the manager's events trigger pop-up messages. Each
 * pop-up is a coroutine that fades the shared PopUpText in and out over 1.3 s and disables the
 * pause button meanwhile. Level-up and bonus pop-ups also hold IsPlaying false until they end.
 * OnNewGame stops running pop-ups and resets the per-game flags.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class M04_GameScreen : MonoBehaviour
{
    public static event GameEventHandler OnPopUpAnimationEnd;

    public TextMeshProUGUI TextCurrentScore;
    public TextMeshProUGUI TextCurrentHits;
    public TextMeshProUGUI TextNextHits;
    public TextMeshProUGUI TextCombo;
    public Button ButtonPause;
    public GameObject PopUpText;
    /// <summary>
    /// Set once a new-record pop-up has shown, so it appears at most once per game until OnNewGame
    /// clears it.
    /// </summary>
    bool isNewRecordShowed;
    /// <summary>
    /// Set by OnEndGame so that a pop-up finishing after the game has ended leaves the pause button
    /// disabled.
    /// </summary>
    bool isEndGame;

    // INITIALIZE
    private void Awake()
    {
        M04_GameManager.OnNewGame += M04_GameManager_OnNewGame;
        M04_GameManager.OnLevelUP += M04_GameManager_OnLevelUP;
        M04_GameManager.OnEndGame += M04_GameManager_OnEndGame;
        M04_GameManager.OnCombo += M04_GameManager_OnCombo;
    }

    private void M04_GameManager_OnNewGame()
    {
        ButtonPause.interactable = true;
        isNewRecordShowed = false;
        isEndGame = false;
        // Stops pop-ups left over from the previous game, so their delayed steps, such as setting
        // IsPlaying back to true, do not run in the new one.
        StopAllCoroutines();
    }

    private void M04_GameManager_OnLevelUP()
    {
        TextCurrentHits.text = M04_GameManager.CurrentHits.ToString();

        TextCombo.text = "X" + M04_GameManager.ComboMultiplier;
        if (M04_Levels.Current.Type != LevelType.Bonus)
        {
            // On normal levels, a bomb notice replaces the level message once BonusHits reaches
            // RIGHTS_TO_GET_A_BOMB.
            if (M04_GameManager.BonusHits >= M04_GameManager.RIGHTS_TO_GET_A_BOMB)
            {
                StartCoroutine(PopUpCoroutine(PopUpType.NewBomb));
            }
            else
            {
                StartCoroutine(PopUpCoroutine(PopUpType.LevelUP));
            }
        }
        else
        {
            StartCoroutine(PopUpCoroutine(PopUpType.Bonus));
        }
    }

    private void M04_GameManager_OnEndGame()
    {
        ButtonPause.interactable = false;
        isEndGame = true;
    }

    private void M04_GameManager_OnCombo()
    {
        if (M04_GameManager.ComboMultiplier > 0)
        {
            // Pops up at every tenth combo step, such as 10, 20 or 30; a combo of 15 shows
            // nothing.
            if (M04_GameManager.ComboMultiplier % 10 == 0)
            {
                StartCoroutine(PopUpCoroutine(PopUpType.Combo));
            }
        }

        // Requires an earlier record above 0, so a first game with no record never shows this
        // message.
        if (Global.Configuration.M04_BestScore > 0 && !isNewRecordShowed)
        {
            if (M04_GameManager.CurrentScore > Global.Configuration.M04_BestScore)
            {
                isNewRecordShowed = true;
                StartCoroutine(PopUpCoroutine(PopUpType.NewRecord));
            }
        }
    }

    // UPDATE
    private void Start()
    {
        SetData();
    }

    private void Update ()
    {
        if (M04_GameManager.IsPlaying)
        {
            SetData();
        }
    }

    private void SetData()
    {
        // The leading 0 pads the score to nine digits, so 42 shows as 000000042. The other fields
        // group digits with the culture's separator, so 1234 shows as 1,234.
        TextCurrentScore.text = M04_GameManager.CurrentScore.ToString("0########");
        TextCurrentHits.text = M04_GameManager.CurrentHits.ToString("#,##0");
        TextNextHits.text = M04_GameManager.NextHits.ToString("#,##0");

        if (M04_Levels.Current.Type == LevelType.Bonus)
        {
            TextCombo.text = "BONUS X" + M04_GameManager.BonusHits.ToString("#,##0");
        }
        else
        {
            TextCombo.text = "X" + M04_GameManager.ComboMultiplier.ToString("#,##0");
        }
    }

    private void SetComboText()
    {
        TextCombo.gameObject.SetActive(false);
    }

    public IEnumerator PopUpCoroutine(PopUpType type)
    {
        TextMeshProUGUI popUpText = PopUpText.GetComponent<TextMeshProUGUI>();
        // Disabled so the game cannot be paused mid pop-up; it is re-enabled at the end only if
        // the game has not ended.
        ButtonPause.interactable = false;

        if (type == PopUpType.LevelUP || type == PopUpType.Bonus)
        {
            M04_GameManager.IsPlaying = false;
        }

        PopUpText.SetActive(true);

        switch (type)
        {
            case PopUpType.Bonus:
                popUpText.text = "BONUS LEVEL!";
                break;
            case PopUpType.Combo:
                Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GAME_Combo);
                popUpText.text = "COMBO X" + M04_GameManager.ComboMultiplier;
                break;
            case PopUpType.LevelUP:
                PopUpText.GetComponent<TextMeshProUGUI>().text = "LEVEL " + (M04_GameManager.CurrentLevel + 1);
                break;
            case PopUpType.NewRecord:
                popUpText.text = "NEW RECORD!!";
                break;
            case PopUpType.NewBomb:
                popUpText.text = "GOT A BOMB";
                break;
        }

        for (int i = 0; i < 5; i++)
        {
            // Alpha rises relative to its current value, in five steps of 0.1 every 0.05 s, so
            // from 0 it reaches 0.5. The fade below takes it back down by the same amount.
            popUpText.color = new Color(popUpText.color.r, popUpText.color.g, popUpText.color.b, popUpText.color.a + 0.1f);
            yield return new WaitForSeconds(0.05f);
        }

        yield return new WaitForSeconds(0.3f);

        for (int i = 0; i < 5; i++)
        {
            popUpText.color = new Color(popUpText.color.r, popUpText.color.g, popUpText.color.b, popUpText.color.a - 0.1f);
            yield return new WaitForSeconds(0.05f);
        }

        // The whole pop-up lasts 0.25 + 0.3 + 0.25 + 0.5 = 1.3 s.
        yield return new WaitForSeconds(0.5f);

        PopUpText.SetActive(false);
        ButtonPause.interactable = !isEndGame;

        // Resumes the play that was paused above; combo, record and bomb pop-ups never paused it.
        if (type == PopUpType.LevelUP || type == PopUpType.Bonus)
        {
            M04_GameManager.IsPlaying = true;
        }
    }

    // DESTROYED
    private void OnDestroy()
    {
        M04_GameManager.OnNewGame -= M04_GameManager_OnNewGame;
        M04_GameManager.OnLevelUP -= M04_GameManager_OnLevelUP;
        M04_GameManager.OnEndGame -= M04_GameManager_OnEndGame;
        M04_GameManager.OnCombo -= M04_GameManager_OnCombo;
    }
}
