/*
 * Drives the M04 bomb button and its bonus-level caption. On level up, LevelUpCoroutine hides and
 * disables the button for one second, then restores it only if the new level is not a bonus level.
 * The isLevelUp and isBonusLevel fields are shared with Update. Each frame, Update writes into
 * TextBonusHits either nothing, the bonus-hit progress, a new-bomb notice or the bonus points. A
 * press spends a bomb through M04_GameManager.UseBomb and redraws the icons.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class M04_ButtonBomb : MonoBehaviour
{
    #region public fields

    public Button ButtonBomb;
    public TextMeshProUGUI TextBonusHits;
    public Image BombImage01;
    public Image BombImage02;
    public Image BombImage03;
    public ParticleSystem ButtonParticles;
    public ParticleSystem BombParticles;

    #endregion

    #region Private Fields
    /// <summary>
    /// Written by LevelUpCoroutine and Update; Update reads them to choose the caption, and
    /// OnButtonPressed reads isBonusLevel.
    /// </summary>
    private bool isLevelUp, isBonusLevel;
    #endregion

    #region Private Methods

    private void Awake()
    {
        M04_GameManager.OnLevelUP += M04_GameManager_OnLevelUP;
        M04_GameManager.OnEndGame += M04_GameManager_OnEndGame;
    }

    private void M04_GameManager_OnLevelUP()
    {
        StartCoroutine(LevelUpCoroutine(1f));
    }

    private IEnumerator LevelUpCoroutine(float seconds)
    {
        isLevelUp = true;
        EnableButton(false);

        isBonusLevel = (M04_Levels.Current.Type == LevelType.Bonus);
        
        if(isBonusLevel)
        {
            EnableButton(false);
        }

        yield return new WaitForSeconds(seconds);
        // After the one-second pause, the button and icons return only on a non-bonus level.
        EnableButton(!isBonusLevel);
        isLevelUp = false;
    }

    private void M04_GameManager_OnEndGame()
    {
        EnableButton(false);
    }

    private void OnEnable()
    {
        EnableButton(true);
    }

    private void Update()
    {
        // Recomputed every frame from M04_Levels.Current, so it tracks the level even outside the
        // coroutine.
        isBonusLevel = M04_Levels.Current.Type == LevelType.Bonus;

        // The caption is blank during the level-up second and on every non-bonus level.
        if(isLevelUp || !isBonusLevel)
        {
            TextBonusHits.text = string.Empty;
        }
        else if(isBonusLevel)
        {
            if(M04_GameManager.IsBombAchieved == false)
            {
                // Shows progress as BonusHits, " / ", then RIGHTS_TO_GET_A_BOMB, for example "4 /
                // " followed by that constant.
                TextBonusHits.text = M04_GameManager.BonusHits.ToString() + " / " + M04_GameManager.RIGHTS_TO_GET_A_BOMB;
            }
            else if(M04_GameManager.Bombs < 3)
            {
                // Once the bomb is earned, the notice shows only while fewer than three bombs are
                // held; at three, bonus points are shown instead.
                TextBonusHits.text = "!! NEW BOMB !!";
            }
            else
            {
                // For example, CurrentLevel 4 gives (4 + 1) * 10000 = 50000, shown as "+ 50,000
                // POINTS".
                var bonusPoints = (M04_GameManager.CurrentLevel + 1) * 10000;
                TextBonusHits.text = "+ " + bonusPoints.ToString("#,##0") + " POINTS";
            }
        }
    }

    private void EnableButton(bool enable)
    {
        // Enabling does not check Bombs here. Disabling also hides all three icons, and enabled
        // icons below the bomb count are dimmed to 0.2.
        ButtonBomb.enabled = enable;
        BombImage01.color = new Color(1f, 1f, 1f, (enable && M04_GameManager.Bombs >= 1 ? 1f : 0.2f));
        BombImage02.color = new Color(1f, 1f, 1f, (enable && M04_GameManager.Bombs >= 2 ? 1f : 0.2f));
        BombImage03.color = new Color(1f, 1f, 1f, (enable && M04_GameManager.Bombs >= 3 ? 1f : 0.2f));
        BombImage01.gameObject.SetActive(enable);
        BombImage02.gameObject.SetActive(enable);
        BombImage03.gameObject.SetActive(enable);
    }

    public void OnButtonPressed()
    {
        // A count of 0 or above 3 does nothing. After a bomb is spent, the icons are redrawn with
        // the new count and hidden on a bonus level.
        if (M04_GameManager.Bombs > 0 && M04_GameManager.Bombs <= 3)
        {
            M04_GameManager.UseBomb();
            EnableButton(!isBonusLevel);
            ButtonParticles.Play();
            BombParticles.Play();
        }
    }

    private void OnDestroy()
    {
        M04_GameManager.OnLevelUP -= M04_GameManager_OnLevelUP;
        M04_GameManager.OnEndGame -= M04_GameManager_OnEndGame;
    }

    #endregion
}
