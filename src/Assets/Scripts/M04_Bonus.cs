/*
 * Drives the particle effects that react to game events. It listens to M04_GameManager's static
 * new-game, combo, level-up and end-game events. It switches between the ordinary dots particles
 * and the victory particles depending on whether the current level is a bonus level. It also plays
 * a combo effect for five seconds when the combo reaches a multiple of 10, 50 or 100. A new game
 * or the end of a game stops every effect, and a new game then restarts the level particles
 * through the level-up handler.
 */
using UnityEngine;
using System.Collections;

public class M04_Bonus : MonoBehaviour
{
    public GameObject Bonus_Level;
    public GameObject Combo_x10;
    public GameObject Combo_x50;
    public GameObject Combo_x100;
    public GameObject GameParticles;

    void Awake ()
    {
        // The events are static, so these handlers stay attached until OnDestroy removes them.
        M04_GameManager.OnNewGame += M04_GameManager_OnNewGame;
        M04_GameManager.OnCombo += M04_GameManager_OnCombo;
        M04_GameManager.OnLevelUP += M04_GameManager_OnLevelUP;
        M04_GameManager.OnEndGame += M04_GameManager_OnEndGame;
    }

    void M04_GameManager_OnNewGame ()
    {
        // Clearing everything first and then reusing the level-up handler picks the dots or the
        // victory particles for the first level.
        StopAll();
        M04_GameManager_OnLevelUP();
    }

    void M04_GameManager_OnCombo ()
    {
        // The ComboMultiplier setter raises OnCombo on every assignment, including the reset to 0.
        // Without this return, 0 % 100 == 0 would show the x100 effect on every reset.
        if (M04_GameManager.ComboMultiplier == 0)
        {
            return;
        }

        // The largest multiple is tested first: 200 shows x100, 150 fails % 100 but passes % 50
        // and shows x50, 30 shows x10, and 25 shows nothing.
        if (M04_GameManager.ComboMultiplier % 100 == 0)
        {
            StartCoroutine(ShowBonus(BonusType.Combo_x100));
        }
        else if (M04_GameManager.ComboMultiplier % 50 == 0)
        {
            StartCoroutine(ShowBonus(BonusType.Combo_x50));
        }
        else if (M04_GameManager.ComboMultiplier % 10 == 0)
        {
            StartCoroutine(ShowBonus(BonusType.Combo_x10));
        }
    }

    void M04_GameManager_OnLevelUP ()
    {
        ParticleSystem pVictory = Bonus_Level.GetComponent<ParticleSystem>();
        ParticleSystem pDots = GameParticles.GetComponent<ParticleSystem>();

        // Bonus levels show only the victory particles and normal levels only the dots; the other
        // system is stopped and cleared first.
        if (M04_Levels.Current.Type == LevelType.Bonus)
        {
            //LevelUP with DOTS
            if (pDots.isPlaying)
            {
                pDots.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
            }

            //VICTORY PARTICLES
            pVictory.Play(true);
        }
        else
        {
            //NORMAL LevelUP
            if (pVictory.isPlaying)
            {
                pVictory.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
            }

            //dots particles
            pDots.Play(true);
        }
    }

    void M04_GameManager_OnEndGame ()
    {
        StopAll();
    }

    public IEnumerator ShowBonus (BonusType type)
    {
        // Combo_x10 is the fallback for any value outside the three cases.
        GameObject bonus = Combo_x10;
        switch (type)
        {
            case BonusType.Combo_x10: bonus = Combo_x10; break;
            case BonusType.Combo_x50: bonus = Combo_x50; break;
            case BonusType.Combo_x100: bonus = Combo_x100; break;
        }

        ParticleSystem p = bonus.GetComponent<ParticleSystem>();
        p.Play(true);
        // If StopAll runs during this wait, StopAllCoroutines ends the coroutine before this Stop
        // is reached, which is why StopAll stops the child particles itself.
        yield return new WaitForSeconds(5f);
        p.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
    }

    private void StopAll ()
    {
        StopAllCoroutines();

        //MESSAGE BONUS PARTICLES
        for (int i = 0; i < transform.childCount; i++)
        {
            ParticleSystem p = transform.GetChild(i).GetComponent<ParticleSystem>();
            if (p.isPlaying)
            {
                p.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
            }
        }

        //GAME PARTICLES
        ParticleSystem pDots = GameParticles.GetComponent<ParticleSystem>();
        if (pDots.isPlaying)
        {
            pDots.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
        }

        //VICTORY PARTICLES
        ParticleSystem pVictory = Bonus_Level.GetComponent<ParticleSystem>();
        if (pVictory.isPlaying)
        {
            pVictory.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
        }
    }

    void OnDestroy ()
    {
        // Static events keep a reference to this instance, so the handlers are removed when it is
        // destroyed.
        M04_GameManager.OnNewGame -= M04_GameManager_OnNewGame;
        M04_GameManager.OnCombo -= M04_GameManager_OnCombo;
        M04_GameManager.OnLevelUP -= M04_GameManager_OnLevelUP;
        M04_GameManager.OnEndGame -= M04_GameManager_OnEndGame;
    }

}
