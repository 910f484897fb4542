/*
 * Shows particle effects for the M02 mode. Combo milestones start a five-second burst from the
 * matching effect, and bonus levels keep a level effect running. A new or ended game stops every
 * effect and any pending coroutine.
 */
using System.Collections;
using UnityEngine;

public class M02_Bonus : MonoBehaviour
{
    public GameObject Bonus_Level;
    public GameObject Combo_x10;
    public GameObject Combo_x50;
    public GameObject Combo_x100;
    
    private void Awake()
    {
        M02_GameManager.OnNewGame += M02_GameManager_OnNewGame;
        M02_GameManager.OnCombo += M02_GameManager_OnCombo;
        M02_GameManager.OnLevelUP += M02_GameManager_OnLevelUP;
        M02_GameManager.OnEndGame += M02_GameManager_OnEndGame;
    }
    
    private void M02_GameManager_OnNewGame()
    {
        StopAll();
    }

    private void M02_GameManager_OnCombo()
    {
        // A multiplier of 0 would pass every modulo check below, so it is excluded first.
        if (M02_GameManager.ComboMultiplier == 0)
        {
            return;
        }

        // Checked from largest to smallest because multiples of 100 are also multiples of 50 and
        // 10: 200 shows x100, 150 shows x50, 30 shows x10 and 25 shows nothing.
        if (M02_GameManager.ComboMultiplier % 100 == 0)
        {
            StartCoroutine(ShowBonus(BonusType.Combo_x100));
        }
        else if (M02_GameManager.ComboMultiplier % 50 == 0)
        {
            StartCoroutine(ShowBonus(BonusType.Combo_x50));
        }
        else if (M02_GameManager.ComboMultiplier % 10 == 0)
        {
            StartCoroutine(ShowBonus(BonusType.Combo_x10));
        }
    }

    private void M02_GameManager_OnLevelUP()
    {
        var particleSystem = Bonus_Level.GetComponent<ParticleSystem>();

        // The level effect plays while the left level's type is Bonus and stops emitting once a
        // non-bonus level starts.
        if (M02_Levels.CurrentLeft.Type == LevelType.Bonus)
        {
            particleSystem.Play(true);
        }
        else if (particleSystem.isPlaying)
        {
            particleSystem.Stop(true, ParticleSystemStopBehavior.StopEmitting);
        }
    }

    private void M02_GameManager_OnEndGame()
    {
        StopAll();
    }

    public IEnumerator ShowBonus(BonusType type)
    {
        // Falls back to the x10 effect for any type not matched below.
        GameObject bonus = Combo_x10;

        switch (type)
        {
            case BonusType.Combo_x10: bonus = Combo_x10; break;
            case BonusType.Combo_x50: bonus = Combo_x50; break;
            case BonusType.Combo_x100: bonus = Combo_x100; break;
        }

        var particleSystem = bonus.GetComponent<ParticleSystem>();

        particleSystem.Play(true);

        yield return new WaitForSeconds(5f);

        // StopEmitting lets particles already emitted finish after the five seconds.
        particleSystem.Stop(true, ParticleSystemStopBehavior.StopEmitting);      
    }

    private void StopAll()
    {
        StopAllCoroutines();

        for (int i = 0; i < transform.childCount; i++)
        {
            // Every child must carry a ParticleSystem, since a missing one makes this line throw.
            var particleSystem = transform.GetChild(i).GetComponent<ParticleSystem>();

            if (particleSystem.isPlaying)
            {
                particleSystem.Stop(true, ParticleSystemStopBehavior.StopEmitting);
            }
        }
    }

    private void OnDestroy()
    {
        M02_GameManager.OnNewGame -= M02_GameManager_OnNewGame;
        M02_GameManager.OnCombo -= M02_GameManager_OnCombo;
        M02_GameManager.OnLevelUP -= M02_GameManager_OnLevelUP;
        M02_GameManager.OnEndGame -= M02_GameManager_OnEndGame;
    }
}
