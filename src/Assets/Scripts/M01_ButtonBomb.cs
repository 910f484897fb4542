/*
 * Runs mode 1's bomb button from M01_GameManager's level-up and end-game events and shows progress
 * on bonus levels. A level-up greys the button out for one second and then restores it, unless the
 * new level is a bonus level. Pressing the button spends a bomb through M01_GameManager.UseBomb.
 * Each frame the label, on bonus levels only, shows either the hits counted toward a bomb, the
 * new-bomb notice, or the points given instead when all three slots are full.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class M01_ButtonBomb : MonoBehaviour
{
    public Button ButtonBomb;
    public TextMeshProUGUI TextBonusHits;
    public Image BombImage01;
    public Image BombImage02;
    public Image BombImage03;
    public ParticleSystem ButtonParticles;
    public ParticleSystem BombParticles;

    private bool isLevelUp;
    private bool isBonusLevel;

    /// <summary>
    /// The handlers are added once here and removed in OnDestroy, so the static events keep no
    /// handler of a destroyed object.
    /// </summary>
    void Awake()
    {
        M01_GameManager.OnLevelUP += M01_GameManager_OnLevelUP;
        M01_GameManager.OnEndGame += M01_GameManager_OnEndGame;
    }

    private void M01_GameManager_OnLevelUP()
    {
        StartCoroutine(LevelUpCoroutine(1f));
    }

    IEnumerator LevelUpCoroutine(float seconds)
    {
        isLevelUp = true;
        EnableButton(false);
        isBonusLevel = M01_Levels.Current.Type == LevelType.Bonus ? true : false;

        if (isBonusLevel)
        {
            EnableButton(false);
        }

        // isLevelUp stays true during this wait, so Update keeps the bonus label empty.
        yield return new WaitForSeconds(seconds);

        EnableButton(!isBonusLevel);
        isLevelUp = false;
    }

    private void M01_GameManager_OnEndGame()
    {
        EnableButton(false);
    }

    void OnEnable()
    {
        EnableButton(true);
    }

    void Update()
    {
        isBonusLevel = M01_Levels.Current.Type == LevelType.Bonus ? true : false;

        if (isLevelUp || !isBonusLevel)
        {
            TextBonusHits.text = string.Empty;
        }
        else if (isBonusLevel)
        {
            if (!M01_GameManager.IsBombAchieved)
            {
                TextBonusHits.text = M01_GameManager.BonusHits.ToString() + " / " + M01_GameManager.RIGHTS_TO_GET_A_BOMB;
            }
            else
            {
                if (M01_GameManager.Bombs >= 3)
                {
                    // For example, CurrentLevel 2 gives (2 + 1) * 10000 = 30000, shown as "+
                    // 30,000 POINTS".
                    int bonusPoints = (M01_GameManager.CurrentLevel + 1) * 10000;
                    TextBonusHits.text = "+ " + bonusPoints.ToString("#,##0") + " POINTS";
                }
                else
                {
                    TextBonusHits.text = "!! NEW BOMB !!";
                }
            }
        }
    }

    private void EnableButton(bool enable)
    {
        // Clickability here does not check the bomb count; OnButtonPressed makes that check
        // instead.
        ButtonBomb.enabled = enable;

        BombImage01.color = new Color(1f, 1f, 1f, enable && M01_GameManager.Bombs >= 1 ? 1f : 0.2f);
        BombImage02.color = new Color(1f, 1f, 1f, enable && M01_GameManager.Bombs >= 2 ? 1f : 0.2f);
        BombImage03.color = new Color(1f, 1f, 1f, enable && M01_GameManager.Bombs >= 3 ? 1f : 0.2f);

        BombImage01.gameObject.SetActive(enable);
        BombImage02.gameObject.SetActive(enable);
        BombImage03.gameObject.SetActive(enable);

    }

    public void OnButtonPressed()
    {
        // Presses with 0 bombs or more than 3 do nothing. After UseBomb the icons are redrawn from
        // the count it leaves.
        if (M01_GameManager.Bombs > 0 && M01_GameManager.Bombs <= 3)
        {
            M01_GameManager.UseBomb();
            EnableButton(!isBonusLevel);
            ButtonParticles.Play();
            BombParticles.Play();
        }
    }

    void OnDestroy()
    {
        M01_GameManager.OnLevelUP -= M01_GameManager_OnLevelUP;
        M01_GameManager.OnEndGame -= M01_GameManager_OnEndGame;
    }
}
