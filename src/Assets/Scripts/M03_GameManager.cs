/*
 * Runs one game session through static state shared with the generator, the hexagons and the level
 * table. Button clicks set the static IsPressed flags. While playing, Update calls CheckButtons
 * every frame, which destroys the front hexagon in M03_Generator.Hexagons when the held flags
 * match its type, and that raises CurrentScore. A coroutine started per click then clears the flag
 * and judges hit or miss by whether the score rose, updating hits, combo, bonus count and bombs.
 * CheckLevel advances the level once cumulative hits reach NextHits, and a non-bonus hexagon
 * crossing the death line ends the game.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class M03_GameManager : MonoBehaviour
{
    public static int CurrentLevel;
    public static int CurrentScore;

    /// <summary>
    /// Hits counted over the whole game; LevelUP does not reset it, so NextHits is compared against
    /// a running total taken from the level table.
    /// </summary>
    public static int CurrentHits;
    public static int NextHits;

    /// <summary>
    /// Backing field for ComboMultiplier; only the property setter raises OnCombo.
    /// </summary>
    static int comboMultiplier;

    /// <summary>
    /// Hits on bonus levels toward RIGHTS_TO_GET_A_BOMB; NewGame sets it to 3, LevelUP to 1, and a
    /// bonus-level miss to 0.
    /// </summary>
    public static int BonusHits;
    /// <summary>
    /// Limits the bomb reward to once per level; LevelUP clears it.
    /// </summary>
    public static bool IsBombAchieved;

    public static int Bombs;

    public static bool IsPlaying;

    /// <summary>
    /// Each flag stays true from its click until that click's OnButtonPressedCoroutine finishes, so
    /// CheckButtons can see two buttons held together.
    /// </summary>
    public static bool IsPressed_O;
    public static bool IsPressed_Red;
    public static bool IsPressed_X;
    public static bool IsPressed_Blue;
    public static bool IsPressed_Bomb;
    public const int RIGHTS_TO_GET_A_BOMB = 25;

    public M03_DeathLine DeathLine;
    public ParticleSystem ErrorSignal;

    #region Events
    public static event GameEventHandler OnNewGame;
    public static event GameEventHandler OnLevelUP;
    public static event GameEventHandler OnBombUsed;
    public static event GameEventHandler OnEndGame;
    public static event GameEventHandler OnCombo;

    /// <summary>
    /// Every set raises OnCombo, including the reset to 0 on a miss.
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
    #endregion

    #region Main Methods
    /// <summary>
    /// Constructing M03_Levels fills the static level table that NewGame and LevelUP read through
    /// M03_Levels.Current.
    /// </summary>
    void Awake()
    {
        // Subscribe events
        M03_DeathLine.OnHexagonCross += M03_DeathLine_OnHexagonCross;
        M03_GameButton.OnButtonClick += GameButton_OnPressed;
        // Init levels
        new M03_Levels();
    }

    /// <summary>
    /// Treats the front of the list as the hexagon that crossed. A bonus hexagon that passes counts
    /// as a hit but gives no points, because DestroyHexagon gets false. Any other type stops play
    /// and starts EndGame.
    /// </summary>
    void M03_DeathLine_OnHexagonCross()
    {
        M03_Hexagon hexagon = M03_Generator.Hexagons[0].GetComponent<M03_Hexagon>();
        if (hexagon.Type == M03_HexagonType.Bonus_Blue || hexagon.Type == M03_HexagonType.Bonus_Red)
        {
            CurrentHits++;
            hexagon.DestroyHexagon(false);
        }
        else
        {
            IsPlaying = false;
            hexagon.DestroyHexagon(false);
            StartCoroutine(EndGame());
        }
    }

    void GameButton_OnPressed(GameButtonType type)
    {
        switch (type)
        {
            case GameButtonType.Circle:
                IsPressed_O = true;
                break;
            case GameButtonType.Cross:
                IsPressed_X = true;
                break;
            case GameButtonType.Blue:
                IsPressed_Blue = true;
                break;
            case GameButtonType.Red:
                IsPressed_Red = true;
                break;
        }
        // One coroutine per click, so overlapping clicks each judge their own window.
        StartCoroutine(OnButtonPressedCoroutine(type));
    }

    /// <summary>
    /// Snapshots the score, waits, then counts a hit only if the score rose meanwhile, which
    /// happens when CheckButtons destroyed the front hexagon during the window.
    /// </summary>
    IEnumerator OnButtonPressedCoroutine(GameButtonType type)
    {
        int checkScore = CurrentScore;
        if (M03_Generator.Hexagons.Count > 0)
        {
            M03_Hexagon currentHexagon = M03_Generator.Hexagons[0].GetComponent<M03_Hexagon>();
            // Types 3 to 10 (Grey_O through Blue_O) get a quarter-second window so a second button
            // can join the first before this flag is cleared; all others get 0.01 s.
            bool isComplex = (currentHexagon.Type > M03_HexagonType.Red
                             && currentHexagon.Type < M03_HexagonType.Bonus_Blue);
            yield return new WaitForSeconds(isComplex ? 0.25f : 0.01f);
        }
        switch (type)
        {
            case GameButtonType.Circle:
                IsPressed_O = false;
                break;
            case GameButtonType.Cross:
                IsPressed_X = false;
                break;
            case GameButtonType.Blue:
                IsPressed_Blue = false;
                break;
            case GameButtonType.Red:
                IsPressed_Red = false;
                break;
        }
        if (CurrentScore > checkScore)
        {
            CurrentHits++;
            DeathLine.Right();
            if (M03_Levels.Current.Type != LevelType.Bonus)
            {
                ComboMultiplier++;
                // Applause at every hundredth consecutive hit, e.g. at a combo of 100 and again at
                // 200.
                if (ComboMultiplier % 100 == 0)
                {
                    Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GAME_Applause);
                }
                if (!M03_ComboAnimation.IsShowing)
                {
                    StartCoroutine(M03_ComboAnimation.PlayEffectCoroutine());
                }
            }
            else
            {
                BonusHits++;
                if (!M03_ComboAnimation.IsShowing)
                {
                    StartCoroutine(M03_ComboAnimation.PlayEffectCoroutine());
                }
                // Example: on level 4 with three bombs already held, reaching 25 bonus hits adds
                // (4 + 1) * 10000 = 50000 points instead of a fourth bomb.
                if (BonusHits >= RIGHTS_TO_GET_A_BOMB && !IsBombAchieved)
                {
                    IsBombAchieved = true;
                    if (Bombs < 3)
                    {
                        Bombs++;
                    }
                    else
                    {
                        CurrentScore += (CurrentLevel + 1) * 10000;
                    }
                }
            }
        }
        else
        {
            // CurrentHits never drops below zero, and misses on bonus levels cost no hits.
            if (CurrentHits > 0 && M03_Levels.Current.Type != LevelType.Bonus)
            {
                CurrentHits--;
            }
            Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GAME_Error);
            ErrorSignal.Play();
            DeathLine.Error();
            if (M03_Levels.Current.Type != LevelType.Bonus)
            {
                // A miss resets the combo; losing a combo above 50 also plays a disappointed
                // sound.
                if (ComboMultiplier > 50)
                {
                    Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GAME_Aww);
                }
                ComboMultiplier = 0;
            }
            else
            {
                BonusHits = 0;
            }
        }
    }

    /// <summary>
    /// Listeners such as the generator react to OnBombUsed by clearing the hexagons.
    /// </summary>
    public static void UseBomb()
    {
        Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GAME_Bomb);
        Bombs--;
        if (OnBombUsed != null)
        {
            OnBombUsed();
        }
    }

    void OnEnable()
    {
        NewGame();
    }

    /// <summary>
    /// CurrentLevel must be 0 before M03_Levels.Current is read, because that makes the getter
    /// reset to levels[0] and gives NextHits 15. IsPlaying stays false while the values are reset
    /// and turns true just before OnNewGame fires.
    /// </summary>
    public static void NewGame()
    {
        Global.Audio.PlayMusic(AudioManager.Sounds.MUSIC_Main);

        IsPlaying = false;
        CurrentLevel = 0;
        CurrentScore = 0;
        CurrentHits = 0;
        NextHits = M03_Levels.Current.Hits;
        BonusHits = 3;
        ComboMultiplier = 0;
        Bombs = 3;

        IsPlaying = true;

        if (OnNewGame != null)
        {
            OnNewGame();
        }
    }

    void Update()
    {
        if (IsPlaying)
        {
            CheckLevel();
            CheckButtons();
        }
    }

    /// <summary>
    /// Saves a new best score, notifies listeners, then keeps the final scene for three seconds
    /// before fading to the end screen.
    /// </summary>
    IEnumerator EndGame()
    {
        if (CurrentScore > Global.Configuration.M03_BestScore)
        {
            Global.Configuration.M03_BestScore = CurrentScore;
            Global.Configuration.Save();
        }
        if (OnEndGame != null)
        {
            OnEndGame();
        }
        yield return new WaitForSeconds(3f);
        Fader.Out(GUIScreenType.End);
    }

    void CheckLevel()
    {
        if (CurrentHits >= NextHits)
        {
            LevelUP();
        }
    }

    /// <summary>
    /// CurrentLevel is raised before M03_Levels.Current is read, so the getter loads the new
    /// level's Hits. The bonus count restarts at 1 and the bomb reward becomes available again.
    /// </summary>
    void LevelUP()
    {
        CurrentLevel++;

        BonusHits = 1;
        IsBombAchieved = false;
        NextHits = M03_Levels.Current.Hits;

        Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GAME_LevelUP);

        if (OnLevelUP != null)
        {
            OnLevelUP();
        }
    }

    /// <summary>
    /// A matching press destroys the front hexagon on the first frame the flags agree. Each
    /// non-bonus type needs exactly its own buttons and no others; e.g. Purple needs Red and Blue
    /// with neither X nor O.
    /// </summary>
    void CheckButtons()
    {
        if (M03_Generator.Hexagons.Count <= 0) return;
        M03_Hexagon hexagon = M03_Generator.Hexagons[0].GetComponent<M03_Hexagon>();

        switch (hexagon.Type)
        {
            case M03_HexagonType.Blue:
                if (IsPressed_Blue && !IsPressed_X && !IsPressed_Red && !IsPressed_O)
                {
                    hexagon.DestroyHexagon(true);
                }
                break;
            case M03_HexagonType.Blue_O:
                if (IsPressed_Blue && IsPressed_O && !IsPressed_X && !IsPressed_Red)
                {
                    hexagon.DestroyHexagon(true);
                }
                break;
            case M03_HexagonType.Blue_X:
                if (IsPressed_Blue && IsPressed_X && !IsPressed_Red && !IsPressed_O)
                {
                    hexagon.DestroyHexagon(true);
                }
                break;
            case M03_HexagonType.Grey_O:
                if (IsPressed_O && !IsPressed_Blue && !IsPressed_X && !IsPressed_Red)
                {
                    hexagon.DestroyHexagon(true);
                }
                break;
            case M03_HexagonType.Grey_X:
                if (IsPressed_X && !IsPressed_Blue && !IsPressed_O && !IsPressed_Red)
                {
                    hexagon.DestroyHexagon(true);
                }
                break;
            case M03_HexagonType.Grey_XO:
                if (IsPressed_X && !IsPressed_Blue && IsPressed_O && !IsPressed_Red)
                {
                    hexagon.DestroyHexagon(true);
                }
                break;
            case M03_HexagonType.Red:
                if (IsPressed_Red && !IsPressed_Blue && !IsPressed_O && !IsPressed_X)
                {
                    hexagon.DestroyHexagon(true);
                }
                break;
            case M03_HexagonType.Red_O:
                if (IsPressed_Red && IsPressed_O && !IsPressed_Blue && !IsPressed_X)
                {
                    hexagon.DestroyHexagon(true);
                }
                break;
            case M03_HexagonType.Red_X:
                if (IsPressed_Red && IsPressed_X && !IsPressed_Blue && !IsPressed_O)
                {
                    hexagon.DestroyHexagon(true);
                }
                break;
            case M03_HexagonType.Purple:
                if (IsPressed_Red && IsPressed_Blue && !IsPressed_X && !IsPressed_O)
                {
                    hexagon.DestroyHexagon(true);
                }
                break;
            // A bonus type only needs its colour without the other colour. The colour flag and one
            // symbol flag are cleared so a press still held cannot also match the next hexagon on
            // a later frame.
            case M03_HexagonType.Bonus_Blue:
                if (IsPressed_Blue && !IsPressed_Red)
                {
                    hexagon.DestroyHexagon(true);
                    IsPressed_Blue = false;
                    IsPressed_X = false;
                }
                break;
            case M03_HexagonType.Bonus_Red:
                if (IsPressed_Red && !IsPressed_Blue)
                {
                    hexagon.DestroyHexagon(true);
                    IsPressed_Red = false;
                    IsPressed_O = false;
                }
                break;
        }
    }

    void OnDisable()
    {
        IsPlaying = false;
    }

    /// <summary>
    /// Unsubscribes from the static events, which would otherwise keep pointing at this destroyed
    /// component.
    /// </summary>
    void OnDestroy()
    {
        // Remove subscribe from events
        M03_DeathLine.OnHexagonCross -= M03_DeathLine_OnHexagonCross;
        M03_GameButton.OnButtonClick -= GameButton_OnPressed;
    }
    #endregion
}
