/*
 * Drives the M01 particle effects from M01_GameManager events. It picks a bonus or normal
 * background by level type and plays timed combo effects at combo counts divisible by 10, 50 or
 * 100. A new game or the end of a game stops every effect and pending coroutine. A new game then
 * restarts the background through the level-up handler.
 */
using UnityEngine;
using System.Collections;

public class M01_Bonus : MonoBehaviour
{
    public GameObject Bonus_Level;
    public GameObject Combo_x10;
    public GameObject Combo_x50;
    public GameObject Combo_x100;
    public GameObject GameParticles;

    private void Awake ()
    {
        M01_GameManager.OnNewGame += this.M01_GameManager_OnNewGame;
        M01_GameManager.OnCombo += this.M01_GameManager_OnCombo;
        M01_GameManager.OnLevelUP += this.M01_GameManager_OnLevelUP;
        M01_GameManager.OnEndGame += this.M01_GameManager_OnEndGame;
    }

    private void M01_GameManager_OnNewGame ()
    {
        this.StopAll();
        this.M01_GameManager_OnLevelUP();
    }

    private void M01_GameManager_OnCombo ()
    {
        // The ComboMultiplier setter raises OnCombo on every assignment, including resets to 0,
        // and 0 is divisible by every test below, so it is filtered out here.
        if (M01_GameManager.ComboMultiplier == 0)
        {
            return;
        }

        // Tests run from largest to smallest because multiples of 100 are also multiples of 50 and
        // 10. Example: 150 shows x50, 200 shows x100, 30 shows x10 and 35 shows nothing.
        if (M01_GameManager.ComboMultiplier % 100 == 0)
        {
            this.StartCoroutine (this.ShowBonus (BonusType.Combo_x100));
        }
        else if (M01_GameManager.ComboMultiplier % 50 == 0)
        {
            this.StartCoroutine (this.ShowBonus (BonusType.Combo_x50));
        }
        else if (M01_GameManager.ComboMultiplier % 10 == 0)
        {
            this.StartCoroutine (this.ShowBonus (BonusType.Combo_x10));
        }
    }

    private void M01_GameManager_OnLevelUP ()
    {
        // Switches between the bonus-level and normal-level background particles, stopping
        // whichever one is not needed.
        var bonus = this.Bonus_Level.GetComponent <ParticleSystem>();
        var game = this.GameParticles.GetComponent <ParticleSystem>();

        if (M01_Levels.Current.Type == LevelType.Bonus)
        {
            if (game.isPlaying)
            {
                // StopEmitting lets existing particles finish instead of clearing them at once.
                game.Stop (true, ParticleSystemStopBehavior.StopEmitting);
            }

            bonus.Play (true);
        }
        else
        {
            if (bonus.isPlaying)
            {
                bonus.Stop (true, ParticleSystemStopBehavior.StopEmitting);
            }

            game.Play (true);
        }
    }

    private void M01_GameManager_OnEndGame ()
    {
        this.StopAll();
    }

    /// <summary>
    /// Plays the matching combo effect for 5 seconds and then stops its emission. A type not
    /// matched by the switch falls back to Combo_x10.
    /// </summary>
    public IEnumerator ShowBonus (BonusType type)
    {
        var bonus = this.Combo_x10;

        switch (type)
        {
            case BonusType.Combo_x10:
                bonus = this.Combo_x10;
                break;

            case BonusType.Combo_x50:
                bonus = this.Combo_x50;
                break;

            case BonusType.Combo_x100:
                bonus = this.Combo_x100;
                break;
        }

        var particle = bonus.GetComponent <ParticleSystem>();

        particle.Play (true);
        yield return new WaitForSeconds (5.0f);
        particle.Stop (true, ParticleSystemStopBehavior.StopEmitting);
    }

    /// <summary>
    /// StopAllCoroutines cancels pending ShowBonus waits so none of them stops an effect later.
    /// Each child's ParticleSystem is then stopped; its GetComponent result is used without a null
    /// check, so every child needs one.
    /// </summary>
    private void StopAll ()
    {
        this.StopAllCoroutines();

        for (var c = 0; c < this.transform.childCount; c++)
        {
            var particle = this.transform.GetChild (c).GetComponent <ParticleSystem>();

            if (particle.isPlaying)
            {
                particle.Stop (true, ParticleSystemStopBehavior.StopEmitting);
            }
        }

        var game = this.GameParticles.GetComponent <ParticleSystem>();

        if (game.isPlaying)
        {
            game.Stop (true, ParticleSystemStopBehavior.StopEmitting);
        }

        var bonus = this.Bonus_Level.GetComponent <ParticleSystem>();

        if (bonus.isPlaying)
        {
            bonus.Stop (true, ParticleSystemStopBehavior.StopEmitting);
        }
    }

    private void OnDestroy ()
    {
        // Unsubscribes from the static events so they stop invoking this destroyed component.
        M01_GameManager.OnNewGame -= this.M01_GameManager_OnNewGame;
        M01_GameManager.OnCombo -= this.M01_GameManager_OnCombo;
        M01_GameManager.OnLevelUP -= this.M01_GameManager_OnLevelUP;
        M01_GameManager.OnEndGame -= this.M01_GameManager_OnEndGame;
    }
}
