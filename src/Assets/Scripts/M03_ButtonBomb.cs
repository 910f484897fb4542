/*
 * Drives the M03 bomb button. Three icons show how many of up to three bombs M03_GameManager
 * holds, and unavailable icons are dimmed to 0.2 alpha. A press spends a bomb through
 * M03_GameManager.UseBomb. BombTime then clears IsPlaying and keeps the button off for 1.5
 * seconds, re-enabling it only if bombs remain.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class M03_ButtonBomb : MonoBehaviour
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

    #region Private Methods

    private void Awake()
    {
        M03_GameManager.OnEndGame += M03_GameManager_OnEndGame;
    }

    private void M03_GameManager_OnEndGame()
    {
        EnableButton(false);
    }

    private void OnEnable()
    {
        EnableButton(true);
    }

    private void EnableButton(bool enable)
    {
        // The button is clickable only with at least one bomb. With Bombs = 2, icons 1 and 2 are
        // opaque and icon 3 is dimmed.
        ButtonBomb.enabled = enable && M03_GameManager.Bombs > 0;
        BombImage01.color = new Color(1f, 1f, 1f, (enable && M03_GameManager.Bombs >= 1 ? 1f : 0.2f));
        BombImage02.color = new Color(1f, 1f, 1f, (enable && M03_GameManager.Bombs >= 2 ? 1f : 0.2f));
        BombImage03.color = new Color(1f, 1f, 1f, (enable && M03_GameManager.Bombs >= 3 ? 1f : 0.2f));
        BombImage01.gameObject.SetActive(true);
        BombImage02.gameObject.SetActive(true);
        BombImage03.gameObject.SetActive(true);
    }

    public void OnButtonPressed()
    {
        // A count outside 1 to 3 spends nothing and only disables the button, but the pause below
        // still runs.
        if (M03_GameManager.Bombs > 0 && M03_GameManager.Bombs <= 3)
        {
            M03_GameManager.UseBomb();
            ButtonParticles.Play();
            BombParticles.Play();
        }
        else
        {
            EnableButton(false);
        }

        //Wait 1.5s
        StartCoroutine(BombTime());
    }

    private IEnumerator BombTime()
    {
        EnableButton(false);
        // Play pauses for the bomb effect even when no bomb was spent, and resumes after 1.5 s.
        M03_GameManager.IsPlaying = false;
        yield return new WaitForSeconds(1.5f);
        M03_GameManager.IsPlaying = true;
        EnableButton((M03_GameManager.Bombs > 0));
    }

    private void OnDestroy()
    {
        M03_GameManager.OnEndGame -= M03_GameManager_OnEndGame;
    }

    #endregion
}
