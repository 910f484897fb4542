/*
 * Holds the game's whole state in static fields and runs its rules. Button clicks set press flags,
 * and each frame Update compares the flags with the front hexagon in M04_Generator.Hexagons and
 * destroys it on an exact match. A coroutine per press clears the flag after a short window and
 * judges the press right or wrong by whether CurrentScore rose in the meantime. Right presses
 * lower the death line, add hits and grow the combo (or bonus hits on bonus levels); wrong ones
 * raise the line and reset the combo. Reaching NextHits levels up, a non-bonus hexagon crossing
 * the death line ends the game, and static events announce each change.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class M04_GameManager : MonoBehaviour
{
    public static int CurrentLevel;
    public static int CurrentScore;
    public static int CurrentHits;
    /// <summary>
    /// Hit total at which the next level-up happens; it starts at the first level's Hits and grows
    /// by 40 per level.
    /// </summary>
    public static int NextHits;
    /// <summary>
    /// Backing field for ComboMultiplier; write through the property so OnCombo fires.
    /// </summary>
    static int comboMultiplier;
    /// <summary>
    /// Correct presses on bonus levels since the last error; reaching RIGHTS_TO_GET_A_BOMB earns
    /// the bomb reward.
    /// </summary>
    public static int BonusHits;
    /// <summary>
    /// Set once the bomb reward has been given; only LevelUP clears it, so the reward comes at most
    /// once until the next level-up.
    /// </summary>
    public static bool IsBombAchieved;
    public static int Bombs;
    /// <summary>
    /// Gates Update here as well as the death line's coroutines and clamping.
    /// </summary>
    public static bool IsPlaying;
    //INPUTS
    public static bool IsPressed_X;
    public static bool IsPressed_O;
    public static bool IsPressed_SQ;
    public static bool IsPressed_Red;
    public static bool IsPressed_Blue;
    public static bool IsPressed_Yellow;
    public static bool IsPressed_Bomb;

    /// <summary>
    /// Bonus-level correct presses needed in a row for the bomb reward.
    /// </summary>
    public const int RIGHTS_TO_GET_A_BOMB = 25;

    public M04_DeathLine DeathLine;
    public ParticleSystem ErrorSignal;

    /// <summary>
    /// Every set raises OnCombo, even when the value does not change, such as resetting 0 to 0.
    /// </summary>
    public static int ComboMultiplier
    {
        get { return comboMultiplier; }
        set
        {
            comboMultiplier = value;
            if (OnCombo != null)
            {
                OnCombo();
            }
        }
    }
    public static event GameEventHandler OnNewGame;
    public static event GameEventHandler OnLevelUP;
    public static event GameEventHandler OnBombUsed;
    public static event GameEventHandler OnEndGame;
    public static event GameEventHandler OnCombo;

    void Awake ()
    {
        // Both subscriptions are static and are removed in OnDestroy.
        M04_DeathLine.OnHexagonCross += M04_DeathLine_OnHexagonCross;
        M04_GameButton.OnButtonClick += GameButton_OnPressed;

        // Created in Awake, which Unity runs before OnEnable, so it exists before OnEnable calls
        // NewGame, which reads M04_Levels.Current.
        new M04_Levels();
    }

    void M04_DeathLine_OnHexagonCross ()
    {
        // The front of M04_Generator.Hexagons is taken to be the hexagon that crossed the line.
        M04_Hexagon hex = M04_Generator.Hexagons[0].GetComponent<M04_Hexagon>();

        // Bonus hexagons crossing the line count as a hit instead of ending the game.
        if (hex.Type == M04_HexagonType.Bonus_Blue ||
            hex.Type == M04_HexagonType.Bonus_Red)
        {
            CurrentHits++;
            hex.DestroyHexagon(false);
        }
        else
        {
            // Stopping play first halts Update and the death line coroutines before the end-game
            // sequence.
            IsPlaying = false;
            hex.DestroyHexagon(false);

            StartCoroutine(EndGame());
        }
    }

    /// <summary>
    /// Each flag stays true until its coroutine clears it, so two buttons pressed close together
    /// are seen as held at once by CheckButtons.
    /// </summary>
    void GameButton_OnPressed (M04_GameButtonType type)
    {
        switch (type)
        {
            case M04_GameButtonType.Cross: IsPressed_X = true; break;
            case M04_GameButtonType.Circle: IsPressed_O = true; break;
            case M04_GameButtonType.Square: IsPressed_SQ = true; break;
            case M04_GameButtonType.Red: IsPressed_Red = true; break;
            case M04_GameButtonType.Blue: IsPressed_Blue = true; break;
            case M04_GameButtonType.Yellow: IsPressed_Yellow = true; break;
        }

        // Each press gets its own coroutine, so a pair of presses gives two overlapping windows.
        StartCoroutine(OnButtonPressedCoroutine(type));
    }

    IEnumerator OnButtonPressedCoroutine (M04_GameButtonType type)
    {
        // Snapshot compared after the wait: a rise in CurrentScore means the press destroyed a
        // hexagon.
        int checkScore = CurrentScore;

        // With no hexagon on screen there is no wait, so the flag is cleared at once; because the
        // score cannot have risen, the press counts as an error.
        if (M04_Generator.Hexagons.Count > 0)
        {
            M04_Hexagon currentHexagon = M04_Generator.Hexagons[0].GetComponent<M04_Hexagon>();

            // Hexagon types ordered strictly between Yellow and Bonus_Blue in the enum hold the
            // flag for 0.25 s rather than 0.01 s. This leaves time for a second button, which the
            // two-flag cases in CheckButtons need.
            bool isComplex = (currentHexagon.Type > M04_HexagonType.Yellow && currentHexagon.Type < M04_HexagonType.Bonus_Blue);
            yield return new WaitForSeconds(isComplex ? 0.25f : 0.01f);
        }

        // Flags already cleared by a bonus hit in CheckButtons are simply set false again.
        switch (type)
        {
            case M04_GameButtonType.Cross: IsPressed_X = false; break;
            case M04_GameButtonType.Circle: IsPressed_O = false; break;
            case M04_GameButtonType.Square: IsPressed_SQ = false; break;
            case M04_GameButtonType.Red: IsPressed_Red = false; break;
            case M04_GameButtonType.Blue: IsPressed_Blue = false; break;
            case M04_GameButtonType.Yellow: IsPressed_Yellow = false; break;
        }

        //CHECK PLAYER SCORE
        if (CurrentScore > checkScore) //RIGHT
        {
            // CurrentHits feeds CheckLevel, so each correct press moves the game toward NextHits.
            CurrentHits++;
            DeathLine.Right();

            // On normal levels a correct press grows the combo, and the setter lets M04_Bonus show
            // its effect; bonus levels count BonusHits instead.
            if (M04_Levels.Current.Type != LevelType.Bonus)
            {
                //Increase Multiplier
                ComboMultiplier++;

                //Sound
                if (ComboMultiplier % 100 == 0)
                {
                    // Applause plays at 100, 200 and every further multiple of consecutive correct
                    // presses.
                    Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GAME_Applause);
                }

                //Effect Animation
                if (!M04_ComboAnimation.IsShowing)
                {
                    // The combo animation is started only when it is not already showing, so rapid
                    // hits do not stack it.
                    StartCoroutine(M04_ComboAnimation.PlayEffectCoroutine());
                }
            }
            else
            {
                //Combo Bonus Level
                BonusHits++;

                if (!M04_ComboAnimation.IsShowing)
                {
                    StartCoroutine(M04_ComboAnimation.PlayEffectCoroutine());
                }

                //Bomb reward
                if (BonusHits >= RIGHTS_TO_GET_A_BOMB && !IsBombAchieved)
                {
                    // For example, at CurrentLevel 2 with 3 bombs held, the reward becomes (2 + 1)
                    // × 10000 = 30000 points instead of a fourth bomb.
                    IsBombAchieved = true;
                    if (Bombs < 3)
                        Bombs++;
                    else CurrentScore += (CurrentLevel + 1) * 10000;
                }
            }
        }
        else //~ERROR
        {
            // Hits never drop below 0, and bonus levels keep their hit count on errors.
            if (CurrentHits > 0 && M04_Levels.Current.Type != LevelType.Bonus)
            {
                CurrentHits--;
            }

            //SOUND
            Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GAME_Error);

            //SIGNAL
            ErrorSignal.Play();
            DeathLine.Error();

            //COMBO
            if (M04_Levels.Current.Type != LevelType.Bonus)
            {
                // Losing a combo above 50 plays a separate sound before the reset.
                if (ComboMultiplier > 50)
                {
                    Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GAME_Aww);
                }
                //Reset Multiplier
                ComboMultiplier = 0;
            }
            else
            {
                // An error on a bonus level restarts the streak toward the bomb reward, but
                // IsBombAchieved stays as it was.
                BonusHits = 0;
            }
        }
    }

    /// <summary>
    /// Static so it can be called without an instance; it lowers Bombs and leaves the bomb's effect
    /// to OnBombUsed subscribers.
    /// </summary>
    public static void UseBomb ()
    {
        Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GAME_Bomb);
        Bombs--;

        if (OnBombUsed != null)
        {
            OnBombUsed();
        }
    }

    void OnEnable ()
    {
        // Each enable of this component starts a fresh game.
        NewGame();
    }

    public static void NewGame ()
    {
        //INITIAL CONFIG
        Global.Audio.PlayMusic(AudioManager.Sounds.MUSIC_Main);
        // IsPlaying stays false while the fields are reset and is set true before OnNewGame, so
        // subscribers see a running game.
        IsPlaying = false;
        CurrentLevel = 0;
        CurrentScore = 0;
        CurrentHits = 0;
        NextHits = M04_Levels.Current.Hits;
        // A new game starts BonusHits at 3, while a level-up resets it to 1.
        BonusHits = 3;
        // Assigning through the property raises OnCombo here, before OnNewGame is raised.
        ComboMultiplier = 0;
        Bombs = 1;
        IsPlaying = true;

        if (OnNewGame != null)
        {
            OnNewGame();
        }
    }

    void Update ()
    {
        // Nothing is checked once play stops, so after a game over no hexagon is matched and no
        // level-up happens.
        if (IsPlaying)
        {
            CheckLevel();
            CheckButtons();
        }
    }
    IEnumerator EndGame ()
    {
        //CHECK BEST SCORE
        if (CurrentScore > Global.Configuration.M04_BestScore)
        {
            Global.Configuration.M04_BestScore = CurrentScore;
            Global.Configuration.Save();
        }

        if (OnEndGame != null)
        {
            OnEndGame();
        }

        yield return new WaitForSeconds(3f);
        Fader.Out(GUIScreenType.End);
    }

    void CheckLevel ()
    {
        // At most one level-up happens per frame. CurrentHits is reset only by NewGame and
        // NextHits rises by 40 each time, so a first level needing 30 hits levels up at 30, 70,
        // 110 hits.
        if (CurrentHits >= NextHits)
        {
            LevelUP();
        }
    }
    void LevelUP ()
    {
        CurrentLevel++;

        // Each level restarts the bonus streak at 1 and makes the bomb reward available again.
        BonusHits = 1;
        IsBombAchieved = false;
        NextHits += 40;

        //Sound
        Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GAME_LevelUP);

        if (OnLevelUP != null)
        {
            OnLevelUP();
        }
    }

    void CheckButtons ()
    {
        // Nothing to match when no hexagon is waiting.
        if (M04_Generator.Hexagons.Count <= 0)
        {
            return;
        }

        // Only the front hexagon is checked. Each case needs exactly its own flags set and all
        // others clear, so an extra held button blocks the match.
        M04_Hexagon hex = M04_Generator.Hexagons[0].GetComponent<M04_Hexagon>();
        switch (hex.Type)
        {
            case M04_HexagonType.Grey_O:
                if (IsPressed_O && !IsPressed_X && !IsPressed_SQ && !IsPressed_Blue && !IsPressed_Red && !IsPressed_Yellow)
                {
                    hex.DestroyHexagon(true);
                }
                break;
            case M04_HexagonType.Grey_X:
                if (!IsPressed_O && IsPressed_X && !IsPressed_SQ && !IsPressed_Blue && !IsPressed_Red && !IsPressed_Yellow)
                {
                    hex.DestroyHexagon(true);
                }
                break;
            case M04_HexagonType.Grey_SQ:
                if (!IsPressed_O && !IsPressed_X && IsPressed_SQ && !IsPressed_Blue && !IsPressed_Red && !IsPressed_Yellow)
                {
                    hex.DestroyHexagon(true);
                }
                break;
            case M04_HexagonType.Blue:
                if (!IsPressed_O && !IsPressed_X && !IsPressed_SQ && IsPressed_Blue && !IsPressed_Red && !IsPressed_Yellow)
                {
                    hex.DestroyHexagon(true);
                }
                break;
            case M04_HexagonType.Red:
                if (!IsPressed_O && !IsPressed_X && !IsPressed_SQ && !IsPressed_Blue && IsPressed_Red && !IsPressed_Yellow)
                {
                    hex.DestroyHexagon(true);
                }
                break;
            case M04_HexagonType.Yellow:
                if (!IsPressed_O && !IsPressed_X && !IsPressed_SQ && !IsPressed_Blue && !IsPressed_Red && IsPressed_Yellow)
                {
                    hex.DestroyHexagon(true);
                }
                break;
            case M04_HexagonType.Grey_XO:
                if (IsPressed_O && IsPressed_X && !IsPressed_SQ && !IsPressed_Blue && !IsPressed_Red && !IsPressed_Yellow)
                {
                    hex.DestroyHexagon(true);
                }
                break;
            case M04_HexagonType.Grey_XSQ:
                if (!IsPressed_O && IsPressed_X && IsPressed_SQ && !IsPressed_Blue && !IsPressed_Red && !IsPressed_Yellow)
                {
                    hex.DestroyHexagon(true);
                }
                break;
            case M04_HexagonType.Grey_OSQ:
                if (IsPressed_O && !IsPressed_X && IsPressed_SQ && !IsPressed_Blue && !IsPressed_Red && !IsPressed_Yellow)
                {
                    hex.DestroyHexagon(true);
                }
                break;
            case M04_HexagonType.Blue_X:
                if (!IsPressed_O && IsPressed_X && !IsPressed_SQ && IsPressed_Blue && !IsPressed_Red && !IsPressed_Yellow)
                {
                    hex.DestroyHexagon(true);
                }
                break;
            case M04_HexagonType.Blue_O:
                if (IsPressed_O && !IsPressed_X && !IsPressed_SQ && IsPressed_Blue && !IsPressed_Red && !IsPressed_Yellow)
                {
                    hex.DestroyHexagon(true);
                }
                break;
            case M04_HexagonType.Blue_SQ:
                if (!IsPressed_O && !IsPressed_X && IsPressed_SQ && IsPressed_Blue && !IsPressed_Red && !IsPressed_Yellow)
                {
                    hex.DestroyHexagon(true);
                }
                break;
            case M04_HexagonType.Red_X:
                if (!IsPressed_O && IsPressed_X && !IsPressed_SQ && !IsPressed_Blue && IsPressed_Red && !IsPressed_Yellow)
                {
                    hex.DestroyHexagon(true);
                }
                break;
            case M04_HexagonType.Red_O:
                if (IsPressed_O && !IsPressed_X && !IsPressed_SQ && !IsPressed_Blue && IsPressed_Red && !IsPressed_Yellow)
                {
                    hex.DestroyHexagon(true);
                }
                break;
            case M04_HexagonType.Red_SQ:
                if (!IsPressed_O && !IsPressed_X && IsPressed_SQ && !IsPressed_Blue && IsPressed_Red && !IsPressed_Yellow)
                {
                    hex.DestroyHexagon(true);
                }
                break;
            case M04_HexagonType.Yellow_X:
                if (!IsPressed_O && IsPressed_X && !IsPressed_SQ && !IsPressed_Blue && !IsPressed_Red && IsPressed_Yellow)
                {
                    hex.DestroyHexagon(true);
                }
                break;
            case M04_HexagonType.Yellow_O:
                if (IsPressed_O && !IsPressed_X && !IsPressed_SQ && !IsPressed_Blue && !IsPressed_Red && IsPressed_Yellow)
                {
                    hex.DestroyHexagon(true);
                }
                break;
            case M04_HexagonType.Yellow_SQ:
                if (!IsPressed_O && !IsPressed_X && IsPressed_SQ && !IsPressed_Blue && !IsPressed_Red && IsPressed_Yellow)
                {
                    hex.DestroyHexagon(true);
                }
                break;
            case M04_HexagonType.Purple:
                if (!IsPressed_O && !IsPressed_X && !IsPressed_SQ && IsPressed_Blue && IsPressed_Red && !IsPressed_Yellow)
                {
                    hex.DestroyHexagon(true);
                }
                break;
            case M04_HexagonType.Green:
                if (!IsPressed_O && !IsPressed_X && !IsPressed_SQ && IsPressed_Blue && !IsPressed_Red && IsPressed_Yellow)
                {
                    hex.DestroyHexagon(true);
                }
                break;
            case M04_HexagonType.Orange:
                if (!IsPressed_O && !IsPressed_X && !IsPressed_SQ && !IsPressed_Blue && IsPressed_Red && IsPressed_Yellow)
                {
                    hex.DestroyHexagon(true);
                }
                break;
            case M04_HexagonType.Bonus_Blue:
                // Bonus hexagons need only Blue without Red; the other flags are ignored.
                if (IsPressed_Blue && !IsPressed_Red)
                {
                    hex.DestroyHexagon(true);
                    // Clearing the flags here keeps one press from destroying the next bonus
                    // hexagon on a later frame while its flag window is still open.
                    IsPressed_Blue = false;
                    IsPressed_X = false;
                }
                break;
            case M04_HexagonType.Bonus_Red:
                if (IsPressed_Red && !IsPressed_Blue)
                {
                    hex.DestroyHexagon(true);
                    // As in the blue case, clearing Red and O ends this press for later frames.
                    IsPressed_Red = false;
                    IsPressed_O = false;
                }
                break;
        }
    }

    /// <summary>
    /// Stopping play freezes the Update checks and makes running DeathLine move coroutines break
    /// out.
    /// </summary>
    void OnDisable ()
    {
        //STOP PLAYING
        IsPlaying = false;
    }

    void OnDestroy ()
    {
        // Static events keep a reference to this instance, so the handlers are removed when it is
        // destroyed.
        M04_DeathLine.OnHexagonCross -= M04_DeathLine_OnHexagonCross;
        M04_GameButton.OnButtonClick -= GameButton_OnPressed;
    }
}
