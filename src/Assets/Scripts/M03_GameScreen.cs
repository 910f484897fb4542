/*
 * Keeps the M03 in-game HUD in step with the static M03_GameManager state. While IsPlaying is set,
 * it refreshes the score, hits, next-hits and combo texts every frame. On level-up and combo
 * events it shows a fading pop-up through PopUpCoroutine. Unlike a pause, the pop-up leaves
 * IsPlaying alone and only makes the pause button non-interactive while it runs. isEndGame decides
 * whether the pause button returns afterwards, and isNewRecordShowed limits the new-record pop-up
 * to once per game.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class M03_GameScreen : MonoBehaviour
{
    #region public fields
    public static event GameEventHandler OnPopUpAnimationEnd;

    public TextMeshProUGUI TextCurrentScore;
    public TextMeshProUGUI TextCurrentHits;
    public TextMeshProUGUI TextNextHits;
    public TextMeshProUGUI TextCombo;
    public Button ButtonPause;
    public GameObject PopUpText;

    private bool isNewRecordShowed;
    private bool isEndGame;

    #endregion

    #region Own Methods
    private void Awake()
    {
        M03_GameManager.OnNewGame += M03_GameManager_OnNewGame;
        M03_GameManager.OnLevelUP += M03_GameManager_OnLevelUP;
        M03_GameManager.OnEndGame += M03_GameManager_OnEndGame;
        M03_GameManager.OnCombo += M03_GameManager_OnCombo;
    }

    private void M03_GameManager_OnNewGame()
    {
        ButtonPause.interactable = true;
        isNewRecordShowed = false;
        isEndGame = false;
        // Cancels pop-ups still running from the previous game.
        StopAllCoroutines();
    }

    private void M03_GameManager_OnLevelUP()
    {
        // Written immediately so the new level's hits and multiplier appear even before the next
        // per-frame refresh.
        TextCurrentHits.text = M03_GameManager.CurrentHits.ToString();
        TextCombo.text = "X" + M03_GameManager.ComboMultiplier.ToString();

        bool levelBonus = M03_Levels.Current.Type == LevelType.Bonus;

        // One pop-up per level up, in priority order: bonus level, then the bomb notice once
        // BonusHits reaches RIGHTS_TO_GET_A_BOMB, then the level number.
        if(levelBonus)
        {
            StartCoroutine(PopUpCoroutine(PopUpType.Bonus));
        }
        else if(M03_GameManager.BonusHits >= M03_GameManager.RIGHTS_TO_GET_A_BOMB)
        {
            StartCoroutine(PopUpCoroutine(PopUpType.NewBomb));
        }
        else
        {
            StartCoroutine(PopUpCoroutine(PopUpType.LevelUP));
        }
    }

    private void M03_GameManager_OnEndGame()
    {
        ButtonPause.interactable = false;
        isEndGame = true;
    }

    private void M03_GameManager_OnCombo()
    {
        // Fires at nonzero multiples of 10, such as 10, 20 and 30, checked only when OnCombo is
        // raised.
        if(M03_GameManager.ComboMultiplier > 0 && (M03_GameManager.ComboMultiplier % 10) == 0)
        {
            StartCoroutine(PopUpCoroutine(PopUpType.Combo));
        }

        // No record pop-up appears while the stored best is 0. Otherwise it appears once per game,
        // on the first combo after CurrentScore exceeds the best.
        if(Global.Configuration.M03_BestScore > 0 && isNewRecordShowed == false && M03_GameManager.CurrentScore > Global.Configuration.M03_BestScore)
        {
            isNewRecordShowed = true; 
            StartCoroutine(PopUpCoroutine(PopUpType.NewRecord));
        }
    }

    private void Start()
    {
        SetData();
    }

    private void Update()
    {
        if(M03_GameManager.IsPlaying)
        {
            SetData();
        }

    }

    private void SetData()
    {
        // Pads to at least nine digits, so 1234 shows as 000001234.
        TextCurrentScore.text = M03_GameManager.CurrentScore.ToString("0########");
        // Groups thousands per the current culture and prints 0 for zero, for example 12,345.
        TextCurrentHits.text = M03_GameManager.CurrentHits.ToString("#,##0");
        TextNextHits.text = M03_GameManager.NextHits.ToString("#,##0");

        // A bonus level shows the BonusHits count in the combo slot instead of the multiplier.
        if(M03_Levels.Current.Type == LevelType.Bonus)
        {
            TextCombo.text = "BONUS X" + M03_GameManager.BonusHits.ToString("#,##0");
        }
        else
        {
            TextCombo.text = "X" + M03_GameManager.ComboMultiplier.ToString("#,##0");
        }
    }

    private void SetComboText()
    {
        TextCombo.gameObject.SetActive(false);
    }

    public System.Collections.IEnumerator PopUpCoroutine(PopUpType type)
    {  
        var popUpText = PopUpText.GetComponent<TextMeshProUGUI>();
        // The pause button is blocked for the whole pop-up, about 1.35 s.
        ButtonPause.interactable = false;
        PopUpText.SetActive(true);

        switch(type)
        {
            case PopUpType.Bonus:
                popUpText.text = "BONUS LEVEL!";
                break;
            case PopUpType.Combo:
                Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GAME_Combo);
                popUpText.text = "COMBO X" + M03_GameManager.ComboMultiplier;
                break;
            case PopUpType.LevelUP:
                // Shows CurrentLevel + 1, for example "LEVEL 3" when CurrentLevel is 2.
                PopUpText.GetComponent<TextMeshProUGUI>().text = "LEVEL " + (M03_GameManager.CurrentLevel + 1);
                break;
            case PopUpType.NewRecord:
                popUpText.text = "NEW RECORD!!";
                break;
            case PopUpType.NewBomb:
                popUpText.text = "GOT A BOMB";
                break;
        }

        // Five +0.1 alpha steps 0.05 s apart fade in, then after a 0.3 s hold, five -0.1 steps
        // fade out. The change is relative to the alpha on entry.
        int count = 0;
        while(count < 5)
        {
            popUpText.color = new Color(
                popUpText.color.r, popUpText.color.g, popUpText.color.b,
                popUpText.color.a + 0.1f );
            
            yield return new WaitForSeconds(0.05f);
            count++;
        }

        yield return new WaitForSeconds(0.3f);

        count = 0;
        while(count < 5)
        {
            popUpText.color = new Color(
                popUpText.color.r, popUpText.color.g, popUpText.color.b,
                popUpText.color.a - 0.1f);
            yield return new WaitForSeconds(0.05f);
            count++;
        }

        yield return new WaitForSeconds(0.5f);

        PopUpText.SetActive(false);
        // The pause button stays off if the game ended during the pop-up.
        ButtonPause.interactable = !isEndGame;


    }

    private void OnDestroy()
    {
        //Unscribing from static GameManager events
        M03_GameManager.OnNewGame -= M03_GameManager_OnNewGame;
        M03_GameManager.OnLevelUP -= M03_GameManager_OnLevelUP;
        M03_GameManager.OnEndGame -= M03_GameManager_OnEndGame;
        M03_GameManager.OnCombo -= M03_GameManager_OnCombo;

    }
    #endregion
}
