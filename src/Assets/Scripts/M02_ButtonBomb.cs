/*
 * Runs mode 2's bomb button from M02_GameManager's level-up and end-game events, and decides bonus
 * levels from M02_Levels.CurrentLeft. After a level-up the button stays greyed out for one second,
 * then returns unless the level is a bonus level. On bonus levels the label shows either the hits
 * counted toward a bomb, the new-bomb notice, or the points given when all three slots are full.
 * Pressing the button spends one bomb through M02_GameManager.UseBomb.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class M02_ButtonBomb : MonoBehaviour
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
        M02_GameManager.OnLevelUP += M02_GameManager_OnLevelUP;
        M02_GameManager.OnEndGame += M02_GameManager_OnEndGame;
    }

    private void M02_GameManager_OnLevelUP()
    {
        StartCoroutine(LevelUpCoroutine(1f));
    }

    IEnumerator LevelUpCoroutine(float seconds)
    {
        isLevelUp = true;
        EnableButton(false);
        isBonusLevel = M02_Levels.CurrentLeft.Type == LevelType.Bonus ? true : false;

        if(isBonusLevel)
        {
            EnableButton(false);
        }

        // isLevelUp stays true during this wait, so Update keeps the bonus label empty.
        yield return new WaitForSeconds(seconds);

        EnableButton(!isBonusLevel);
        isLevelUp = false;
    }

    private void M02_GameManager_OnEndGame()
    {
        EnableButton(false);
    }

    void OnEnable()
    {
        EnableButton(true);
    }

    void Update()
    {
        isBonusLevel = M02_Levels.CurrentLeft.Type == LevelType.Bonus ? true : false;

        if(isLevelUp || !isBonusLevel)
        {
            TextBonusHits.text = string.Empty;
        }
        else if (isBonusLevel)
        {
            if (!M02_GameManager.IsBombAchieved)
            {
                TextBonusHits.text = M02_GameManager.BonusHits.ToString() + " / " + M02_GameManager.RIGHTS_TO_GET_A_BOMB;
            }
            else
            {
                if (M02_GameManager.Bombs >= 3)
                {
                    // For example, CurrentLevel 4 gives (4 + 1) * 10000 = 50000, shown as "+
                    // 50,000 POINTS".
                    int bonusPoints = (M02_GameManager.CurrentLevel + 1) * 10000;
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
        // The button is clickable only while enabled and with at least one bomb left. With 1 bomb,
        // icon 1 gets alpha 1 and icons 2 and 3 get 0.2.
        ButtonBomb.enabled = enable && M02_GameManager.Bombs > 0;

        BombImage01.color = new Color(1f, 1f, 1f, enable && M02_GameManager.Bombs >= 1 ? 1f : 0.2f);
        BombImage02.color = new Color(1f, 1f, 1f, enable && M02_GameManager.Bombs >= 2 ? 1f : 0.2f);
        BombImage03.color = new Color(1f, 1f, 1f, enable && M02_GameManager.Bombs >= 3 ? 1f : 0.2f);

        BombImage01.gameObject.SetActive(enable);
        BombImage02.gameObject.SetActive(enable);
        BombImage03.gameObject.SetActive(enable);

    }

    public void OnButtonPressed()
    {
        // Presses outside 1 to 3 bombs are ignored. After UseBomb the icons are redrawn from the
        // count it leaves.
        if (M02_GameManager.Bombs > 0 && M02_GameManager.Bombs <= 3)
        {
            M02_GameManager.UseBomb();
            EnableButton(!isBonusLevel);
            ButtonParticles.Play();
            BombParticles.Play();
        }
    }

    /// <summary>
    /// Removes both handlers so the static events stop calling into a destroyed button.
    /// </summary>
    void OnDestroy()
    {
        M02_GameManager.OnLevelUP -= M02_GameManager_OnLevelUP;
        M02_GameManager.OnEndGame -= M02_GameManager_OnEndGame;
    }
}
