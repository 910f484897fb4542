/*
 * Drives the particle effects of a round. New games show the Fast effect, each level-up alternates
 * Fast and Slow by the parity of the level number, and combo milestones of 10, 50 and 100 get a
 * five-second burst. New games and the end of a game stop every child particle system and cancel
 * pending bursts through StopAll.
 */
using UnityEngine;
using System.Collections;

public class M03_Bonus : MonoBehaviour
{
    public GameObject Bonus_Level;
    public GameObject Combo_x10;
    public GameObject Combo_x50;
    public GameObject Combo_x100;
    public GameObject Fast;
    public GameObject Slow;

    void Awake()
    {
        M03_GameManager.OnNewGame += M03_GameManager_OnNewGame;
        M03_GameManager.OnCombo += M03_GameManager_OnCombo;
        M03_GameManager.OnLevelUP += M03_GameManager_OnLevelUP;
        M03_GameManager.OnEndGame += M03_GameManager_OnEndGame;
    }

    void M03_GameManager_OnNewGame()
    {
        StopAll();
        Fast.GetComponent<ParticleSystem>().Play();
    }

    void M03_GameManager_OnCombo()
    {
        // Zero passes every modulo test below, so it is filtered out first.
        if (M03_GameManager.ComboMultiplier == 0)
        {
            return;
        }

        // The largest divisor is checked first. 100 plays only Combo_x100, 150 plays Combo_x50
        // (150 % 100 is 50), 30 plays Combo_x10, and 25 plays nothing.
        if (M03_GameManager.ComboMultiplier % 100 == 0)
        {
            StartCoroutine(ShowBonus(BonusType.Combo_x100));
        }
        else if (M03_GameManager.ComboMultiplier % 50 == 0)
        {
            StartCoroutine(ShowBonus(BonusType.Combo_x50));
        }
        else if (M03_GameManager.ComboMultiplier % 10 == 0)
        {
            StartCoroutine(ShowBonus(BonusType.Combo_x10));
        }
    }

    void M03_GameManager_OnLevelUP()
    {
        // Even levels show Fast and odd levels show Slow. The other effect stops emitting but lets
        // its live particles finish.
        bool isEven = M03_GameManager.CurrentLevel % 2 == 0;

        if (isEven)
        {
            Fast.GetComponent<ParticleSystem>().Play();
            Slow.GetComponent<ParticleSystem>().Stop(true, ParticleSystemStopBehavior.StopEmitting);
        }
        else
        {
            Slow.GetComponent<ParticleSystem>().Play();
            Fast.GetComponent<ParticleSystem>().Stop(true, ParticleSystemStopBehavior.StopEmitting);
        }
    }

    void M03_GameManager_OnEndGame()
    {
        StopAll();
    }

    public IEnumerator ShowBonus(BonusType type)
    {
        // A BonusType not listed in the switch falls back to Combo_x10.
        GameObject bonus = Combo_x10;

        switch (type)
        {
            case BonusType.Combo_x10: bonus = Combo_x10; break;
            case BonusType.Combo_x50: bonus = Combo_x50; break;
            case BonusType.Combo_x100: bonus = Combo_x100; break;
            default:
                break;
        }

        ParticleSystem particle = bonus.GetComponent<ParticleSystem>();

        particle.Play(true);

        // A new milestone within these 5 s starts another coroutine, and each coroutine stops its
        // own system after its own wait.
        yield return new WaitForSeconds(5f);

        particle.Stop(true, ParticleSystemStopBehavior.StopEmitting);
    }

    void StopAll()
    {
        // Cancelling the coroutines drops their pending Stop calls, so the loop below stops the
        // systems directly.
        StopAllCoroutines();

        for (int i = 0; i < transform.childCount; i++)
        {
            // Each child is expected to carry a ParticleSystem. One without it would leave
            // particle null here.
            ParticleSystem particle = transform.GetChild(i).GetComponent<ParticleSystem>();

            if (particle.isPlaying)
            {
                particle.Stop(true, ParticleSystemStopBehavior.StopEmitting);
            }
        }
    }

    void OnDestroy()
    {
        M03_GameManager.OnNewGame -= M03_GameManager_OnNewGame;
        M03_GameManager.OnCombo -= M03_GameManager_OnCombo;
        M03_GameManager.OnLevelUP -= M03_GameManager_OnLevelUP;
        M03_GameManager.OnEndGame -= M03_GameManager_OnEndGame;
    }
}
