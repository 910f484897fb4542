/*
 * Keeps mode 1's HUD in step with M01_GameManager and shows timed pop-up messages. SetData copies
 * the score, the hits, the next-hit target and the combo or bonus counter into the labels, on
 * Start and on every frame while play is running. Manager events start PopUpCoroutine for a
 * level-up, a bonus level, an earned bomb, every tenth combo step, and the first time the score
 * beats a nonzero stored best. Level-up and bonus pop-ups clear IsPlaying while they run, which
 * also pauses the HUD updates. The pause button stays off while any pop-up shows and after the
 * game ends.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class M01_GameScreen : MonoBehaviour
{
    public TextMeshProUGUI TextCurrentScore;
    public TextMeshProUGUI TextCurrentHits;
    public TextMeshProUGUI TextNextHits;
    public TextMeshProUGUI TextCombo;
    public Button ButtonPause;

    public GameObject PopUpText;

    /// <summary>
    /// isNewRecordShowed limits the record pop-up to once per game. isEndGame keeps the pause
    /// button off when a pop-up finishes after the game has ended.
    /// </summary>
    bool isNewRecordShowed;
    bool isEndGame;

    public static event GameEventHandler OnPopUpAnimationEnd;

    void Awake()
    {
        M01_GameManager.OnNewGame += M01_GameManager_OnNewGame;
        M01_GameManager.OnLevelUP += M01_GameManager_OnLevelUP;
        M01_GameManager.OnEndGame += M01_GameManager_OnEndGame;
        M01_GameManager.OnCombo += M01_GameManager_OnCombo;
    }

    private void M01_GameManager_OnNewGame()
    {
        ButtonPause.interactable = true;

        isNewRecordShowed = false;
        isEndGame = false;
        StopAllCoroutines();
    }

    /// <summary>
    /// Hits and combo are written here directly, because level-up and bonus pop-ups set IsPlaying
    /// to false and Update then stops calling SetData.
    /// </summary>
    private void M01_GameManager_OnLevelUP()
    {
        TextCurrentHits.text = M01_GameManager.CurrentHits.ToString();
        TextCombo.text = "X" + M01_GameManager.ComboMultiplier;

        bool isBonusLevel = M01_Levels.Current.Type == LevelType.Bonus;

        if (isBonusLevel)
        {
            StartCoroutine(PopUpCoroutine(PopUpType.Bonus));
        }
        else
        {
            // Once bonus hits reach RIGHTS_TO_GET_A_BOMB, the ordinary level-up message is
            // replaced by the earned-bomb message.
            if (M01_GameManager.BonusHits >= M01_GameManager.RIGHTS_TO_GET_A_BOMB)
            {
                StartCoroutine(PopUpCoroutine(PopUpType.NewBomb));
            }
            else
            {
                StartCoroutine(PopUpCoroutine(PopUpType.LevelUP));
            }
        }
    }

    private void M01_GameManager_OnEndGame()
    {
        ButtonPause.interactable = false;
        isEndGame = true;
    }

    private void M01_GameManager_OnCombo()
    {
        // Only multiples of 10 trigger the pop-up: 10, 20 and 30 show it, while 11 or 15 do not.
        if (M01_GameManager.ComboMultiplier > 0 && M01_GameManager.ComboMultiplier % 10 == 0)
        {
            StartCoroutine(PopUpCoroutine(PopUpType.Combo));
        }

        // A stored best of 0 means there is no record to beat yet, so a first game never shows NEW
        // RECORD.
        if (Global.Configuration.M01_BestScore > 0 && !isNewRecordShowed && M01_GameManager.CurrentScore > Global.Configuration.M01_BestScore)
        {
            isNewRecordShowed = true;
            StartCoroutine(PopUpCoroutine(PopUpType.NewRecord));
        }
    }

    void Start()
    {
        SetData();
    }

    void Update()
    {
        if (M01_GameManager.IsPlaying)
        {
            SetData();
        }
    }

    private void SetData()
    {
        // The leading 0 placeholder pads the score to at least nine digits, so 1234 shows as
        // 000001234.
        TextCurrentScore.text = M01_GameManager.CurrentScore.ToString("0########");
        TextCurrentHits.text = M01_GameManager.CurrentHits.ToString("#,##0");
        TextNextHits.text = M01_GameManager.NextHits.ToString("#,##0");

        if (M01_Levels.Current.Type == LevelType.Bonus)
        {
            // On bonus levels the combo label shows bonus hits instead of the multiplier.
            TextCombo.text = "BONUS X" + M01_GameManager.BonusHits.ToString("#,##0");
        }
        else
        {
            TextCombo.text = "X" + M01_GameManager.ComboMultiplier.ToString("#,##0");
        }
    }

    private void SetComboText()
    {
        TextCombo.gameObject.SetActive(false);
    }

    public IEnumerator PopUpCoroutine(PopUpType type)
    {
        var popUpText = PopUpText.GetComponent<TextMeshProUGUI>();

        // Pause is switched off first so the player cannot pause during a pop-up.
        ButtonPause.interactable = false;

        if (type == PopUpType.LevelUP || type == PopUpType.Bonus)
        {
            M01_GameManager.IsPlaying = false;
        }

        PopUpText.SetActive(true);

        switch (type)
        {
            case PopUpType.Bonus: popUpText.text = "BONUS LEVEL!"; break;
            case PopUpType.Combo: Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GAME_Combo); popUpText.text = "COMBO X" + M01_GameManager.ComboMultiplier; break;
            case PopUpType.LevelUP: PopUpText.GetComponent<TextMeshProUGUI>().text = "LEVEL " + (M01_GameManager.CurrentLevel + 1); break;
            case PopUpType.NewRecord: popUpText.text = "NEW RECORD!!"; break;
            case PopUpType.NewBomb: popUpText.text = "GOT A BOMB"; break;
        }

        // Five steps of +0.1 alpha, 0.05 seconds apart, raise alpha by 0.5 over 0.25 seconds. The
        // fade-out below removes the same 0.5, and the whole pop-up takes about 1.3 seconds.
        int index = 0;

        while (index < 5)
        {
            popUpText.color = new Color(popUpText.color.r, popUpText.color.g, popUpText.color.b, popUpText.color.a + 0.1f);
            yield return new WaitForSeconds(0.05f);
            index++;
        }

        yield return new WaitForSeconds(0.3f);

        index = 0;

        while (index < 5)
        {
            popUpText.color = new Color(popUpText.color.r, popUpText.color.g, popUpText.color.b, popUpText.color.a - 0.1f);
            yield return new WaitForSeconds(0.05f);
            index++;
        }

        yield return new WaitForSeconds(0.5f);

        PopUpText.SetActive(false);

        // Pause comes back only if the game has not ended while the pop-up was showing.
        ButtonPause.interactable = !isEndGame;

        // Only level-up and bonus pop-ups paused play, so only they resume it.
        if (type == PopUpType.LevelUP || type == PopUpType.Bonus)
        {
            M01_GameManager.IsPlaying = true;
        }
    }


    /// <summary>
    /// Removes all four handlers so the static events stop calling into a destroyed screen.
    /// </summary>
    void OnDestroy()
    {
        M01_GameManager.OnNewGame -= M01_GameManager_OnNewGame;
        M01_GameManager.OnLevelUP -= M01_GameManager_OnLevelUP;
        M01_GameManager.OnEndGame -= M01_GameManager_OnEndGame;
        M01_GameManager.OnCombo -= M01_GameManager_OnCombo;
    }
}
