/*
 * Drives the tutorial's bomb button by polling M00_GameManager's static step and bomb count every
 * frame. At step 6 the button is enabled and its particles pulse every 0.25 seconds. At that step
 * the bomb count is also refilled to 3 whenever it reaches 0, so the tutorial never runs out. At
 * any other step the pulse stops and the button is disabled.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class M00_ButtonBomb : MonoBehaviour
{
    public Button ButtonBomb;
    public Image BombImage01;
    public Image BombImage02;
    public Image BombImage03;
    public ParticleSystem ButtonParticles;
    public ParticleSystem BombParticles;

    private bool isShowingParticles;

    void OnEnable()
    {
        EnableButton(true);
        isShowingParticles = false;
    }

    void Update()
    {
        if (M00_GameManager.CurrentStep == 6)
        {
            EnableButton(true);

            if (!isShowingParticles)
            {
                StartCoroutine(ShowParticles());
            }

            if(M00_GameManager.Bombs == 0)
            {
                M00_GameManager.Bombs = 3;
            }
        }
        else
        {
            StopAllCoroutines();
            ButtonParticles.Stop();
            EnableButton(false);
        }
    }

    /// <summary>
    /// isShowingParticles stops Update from starting a new pulse until this 0.25-second wait ends.
    /// </summary>
    IEnumerator ShowParticles()
    {
        isShowingParticles = true;
        ButtonParticles.Play();
        yield return new WaitForSeconds(0.25f);
        isShowingParticles = false;
    }


    private void EnableButton(bool enable)
    {
        // The button is clickable only while enabled and with at least one bomb left. Each icon is
        // bright when its slot is filled: with 2 bombs, icons 1 and 2 get alpha 1 and icon 3 gets
        // 0.2.
        ButtonBomb.enabled = enable && M00_GameManager.Bombs > 0;

        BombImage01.color = new Color(1f, 1f, 1f, enable && M00_GameManager.Bombs >= 1 ? 1f : 0.2f);
        BombImage02.color = new Color(1f, 1f, 1f, enable && M00_GameManager.Bombs >= 2 ? 1f : 0.2f);
        BombImage03.color = new Color(1f, 1f, 1f, enable && M00_GameManager.Bombs >= 3 ? 1f : 0.2f);

        BombImage01.gameObject.SetActive(enable);
        BombImage02.gameObject.SetActive(enable);
        BombImage03.gameObject.SetActive(enable);
    }

    public void OnButtonPressed()
    {
        // Presses are ignored unless the count is between 1 and 3.
        if (M00_GameManager.Bombs > 0 && M00_GameManager.Bombs <= 3)
        {
            M00_GameManager.UseBomb();
            ButtonParticles.Play();
            BombParticles.Play();
        }
    }
}
