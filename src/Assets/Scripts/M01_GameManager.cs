/*
 * Holds the M01 game state in static fields and turns button presses and line crossings into hits,
 * misses, levels and the end of the game. A press sets its flag and starts a coroutine. While the
 * flag is up, Update's CheckButtons destroys the front hexagon of M01_Generator.Hexagons if the
 * pressed combination matches its type. When the coroutine ends, it clears the flag and judges the
 * press by whether CurrentScore rose meanwhile. A non-bonus hexagon crossing the death line ends
 * the game.
 */
using UnityEngine;
using System.Collections;

public class M01_GameManager : MonoBehaviour
{
    public static int CurrentLevel;
    public static int CurrentScore;
    /// <summary>
    /// Hits counted toward the next level; raised by hits and bonus crossings, lowered by misses on
    /// normal levels, and not reset on level-up.
    /// </summary>
    public static int CurrentHits;
    /// <summary>
    /// Value of CurrentHits at which CheckLevel raises the level.
    /// </summary>
    public static int NextHits;
    /// <summary>
    /// Backing field; assign through ComboMultiplier so OnCombo fires.
    /// </summary>
    private static int comboMultiplier;
    /// <summary>
    /// Hits counted on bonus levels toward a bomb; any miss on a bonus level resets it to 0.
    /// </summary>
    public static int BonusHits;
    /// <summary>
    /// Set when the bonus reward is granted so it is given once per level; LevelUP clears it.
    /// </summary>
    public static bool IsBombAchieved;
    public static int Bombs;

    public static bool IsPlaying;

    /// <summary>
    /// Each flag stays true from a click until OnButtonPressedCoroutine clears it, so two buttons
    /// clicked close together count as pressed together.
    /// </summary>
    public static bool IsPressed_O;
    public static bool IsPressed_Red;
    public static bool IsPressed_X;
    public static bool IsPressed_Blue;
    public static bool IsPressed_Bomb;

    public const int RIGHTS_TO_GET_A_BOMB = 25;

    public M01_DeathLine DeathLine;
    public ParticleSystem ErrorSignal;

    public static event GameEventHandler OnNewGame;
    public static event GameEventHandler OnLevelUP;
    public static event GameEventHandler OnBombUsed;
    public static event GameEventHandler OnEndGame;
    public static event GameEventHandler OnCombo;

    /// <summary>
    /// Every set raises OnCombo, including increments and resets, so listeners see each change.
    /// </summary>
    public static int ComboMultiplier
    {
        get
        {
            return comboMultiplier;
        }

        set
        {
            comboMultiplier = value;

            if (OnCombo != null)
            {
                OnCombo();
            }
        }
    }

    private void Awake ()
	{
        M01_DeathLine.OnHexagonCross += this.M01_DeathLine_OnHexagonCross;
        M01_GameButton.OnButtonClick += this.GameButton_OnPressed;

        new M01_Levels();
	}

    /// <summary>
    /// Treats the front hexagon of the list as the one that crossed. A bonus hexagon reaching the
    /// line counts as a hit without score; any other type stops play and starts EndGame.
    /// </summary>
    private void M01_DeathLine_OnHexagonCross ()
    {
        var hexagon = M01_Generator.Hexagons[0].GetComponent <M01_Hexagon>();

        if
        (
            hexagon.Type == M01_HexagonType.Bonus_Blue ||
            hexagon.Type == M01_HexagonType.Bonus_Red
        )
        {
            CurrentHits++;
            hexagon.DestroyHexagon (false);
        }
        else
        {
            // IsPlaying is cleared first so Update stops checking buttons and levels and the death
            // line stops moving.
            IsPlaying = false;
            hexagon.DestroyHexagon (false);
            this.StartCoroutine (this.EndGame());
        }
    }

    private void GameButton_OnPressed (GameButtonType type)
    {
        switch (type)
        {
            case GameButtonType.Circle:
                IsPressed_O = true;
                break;

            case GameButtonType.Cross:
                IsPressed_X = true;
                break;

            case GameButtonType.Red:
                IsPressed_Red = true;
                break;

            case GameButtonType.Blue:
                IsPressed_Blue = true;
                break;
        }

        // Each press gets its own coroutine, so the flags of different buttons can overlap.
        this.StartCoroutine (this.OnButtonPressedCoroutine (type));
    }

    private IEnumerator OnButtonPressedCoroutine (GameButtonType type)
    {
        var checkScore = M01_GameManager.CurrentScore;

        // With no hexagon listed there is no wait, so the flag is cleared within this call. The
        // score cannot have risen, and the press counts as a miss.
        if (M01_Generator.Hexagons.Count > 0)
        {
            var currentHexagon = M01_Generator.Hexagons[0].GetComponent <M01_Hexagon>();

            // Types after Purple and before Bonus_Blue in enum order count as complex. They get
            // 0.25 s for the second button of a pair; all others get 0.01 s.
            var isComplex = currentHexagon.Type > M01_HexagonType.Purple &&
                                currentHexagon.Type < M01_HexagonType.Bonus_Blue;

            yield return new WaitForSeconds (isComplex ? 0.25f : 0.01f);
        }

        switch (type)
        {
            case GameButtonType.Circle:
                IsPressed_O = false;
                break;

            case GameButtonType.Cross:
                IsPressed_X = false;
                break;

            case GameButtonType.Red:
                IsPressed_Red = false;
                break;

            case GameButtonType.Blue:
                IsPressed_Blue = false;
                break;
        }

        // A rise in score means CheckButtons destroyed a hexagon while the flag was up.
        if (M01_GameManager.CurrentScore > checkScore)
        {
            M01_GameManager.CurrentHits++;
            this.DeathLine.Right();

            // Normal levels build the combo, with applause at each multiple of 100.
            if (M01_Levels.Current.Type != LevelType.Bonus)
            {
                M01_GameManager.ComboMultiplier++;

                if (M01_GameManager.ComboMultiplier % 100 == 0)
                {
                    Global.Audio.PlayOneShot (AudioManager.Sounds.FX_GAME_Applause);
                }

                if (!M01_ComboAnimation.IsShowing)
                {
                    this.StartCoroutine (M01_ComboAnimation.PlayEffectCoroutine());
                }
            }
            else
            {
                M01_GameManager.BonusHits++;

                if (!M01_ComboAnimation.IsShowing)
                {
                    this.StartCoroutine (M01_ComboAnimation.PlayEffectCoroutine());
                }

                // Reaching 25 bonus hits earns one reward per level: a bomb while fewer than 3 are
                // held, otherwise (CurrentLevel + 1) × 10000 points, for example 30000 on level 2.
                if
                (
                    M01_GameManager.BonusHits >= M01_GameManager.RIGHTS_TO_GET_A_BOMB &&
                    !M01_GameManager.IsBombAchieved
                )
                {
                    M01_GameManager.IsBombAchieved = true;

                    if (M01_GameManager.Bombs < 3)
                    {
                        M01_GameManager.Bombs++;
                    }
                    else
                    {
                        M01_GameManager.CurrentScore += (M01_GameManager.CurrentLevel + 1) * 10000;
                    }
                }
            }
        }
        else
        {
            // On normal levels a miss takes one hit back, never going below 0.
            if (M01_GameManager.CurrentHits > 0 && M01_Levels.Current.Type != LevelType.Bonus)
            {
                M01_GameManager.CurrentHits--;
            }

            Global.Audio.PlayOneShot (AudioManager.Sounds.FX_GAME_Error);

            this.ErrorSignal.Play();
            this.DeathLine.Error();

            if (M01_Levels.Current.Type != LevelType.Bonus)
            {
                // Losing a combo above 50 plays an extra sound. The reset to 0 raises OnCombo,
                // which M01_Bonus ignores for 0.
                if (M01_GameManager.ComboMultiplier > 50)
                {
                    Global.Audio.PlayOneShot (AudioManager.Sounds.FX_GAME_Aww);
                }

                M01_GameManager.ComboMultiplier = 0;
            }
            else
            {
                M01_GameManager.BonusHits = 0;
            }
        }
    }

    /// <summary>
    /// Plays the bomb sound, removes one bomb and raises OnBombUsed for listeners to act on.
    /// </summary>
    public static void UseBomb ()
    {
        Global.Audio.PlayOneShot (AudioManager.Sounds.FX_GAME_Bomb);

        M01_GameManager.Bombs--;

        if (OnBombUsed != null)
        {
            OnBombUsed();
        }
    }

    private void OnEnable ()
    {
        // Re-enabling the object restarts the game from scratch.
        M01_GameManager.NewGame();
    }

    /// <summary>
    /// IsPlaying stays false while fields are reset and turns true before OnNewGame fires, so
    /// listeners see a running game. The ComboMultiplier reset raises OnCombo before OnNewGame.
    /// </summary>
    public static void NewGame ()
    {
        Global.Audio.PlayMusic (AudioManager.Sounds.MUSIC_Main);

        M01_GameManager.IsPlaying = false;
        M01_GameManager.CurrentLevel = 0;
        M01_GameManager.CurrentScore = 0;
        M01_GameManager.CurrentHits = 0;
        M01_GameManager.NextHits = M01_Levels.Current.Hits;
        M01_GameManager.BonusHits = 3;
        M01_GameManager.ComboMultiplier = 0;
        M01_GameManager.Bombs = 1;
        M01_GameManager.IsPlaying = true;

        if (OnNewGame != null)
        {
            OnNewGame();
        }
    }

	private void Update ()
	{
        // Each frame, the level is checked before the buttons.
        if (IsPlaying)
        {
            this.CheckLevel();
            this.CheckButtons();
        }
	}

    /// <summary>
    /// Saves a new best score first, raises OnEndGame, then fades to the End screen after 3
    /// seconds.
    /// </summary>
    private IEnumerator EndGame ()
    {
        if (M01_GameManager.CurrentScore > Global.Configuration.M01_BestScore)
        {
            Global.Configuration.M01_BestScore = M01_GameManager.CurrentScore;
            Global.Configuration.Save();
        }

        if (OnEndGame != null)
        {
            OnEndGame();
        }

        yield return new WaitForSeconds (3.0f);

        Fader.Out (GUIScreenType.End);
    }

    private void CheckLevel ()
    {
        // CurrentHits is not reset on level-up, so the new NextHits must be above it or the next
        // frame levels up again.
        if (M01_GameManager.CurrentHits >= M01_GameManager.NextHits)
        {
            this.LevelUP();
        }
    }

    /// <summary>
    /// Resets the per-level bonus state and reads the next hit target. OnLevelUP follows, which
    /// M01_Bonus and M01_DeathLine use to switch particles and reposition the line.
    /// </summary>
    private void LevelUP()
    {
        M01_GameManager.CurrentLevel++;
        M01_GameManager.BonusHits = 1;
        M01_GameManager.IsBombAchieved = false;
        M01_GameManager.NextHits = M01_Levels.Current.Hits;

        Global.Audio.PlayOneShot (AudioManager.Sounds.FX_GAME_LevelUP);

        if (OnLevelUP != null)
        {
            OnLevelUP();
        }
    }

    /// <summary>
    /// Destroys the front hexagon with player credit when the pressed flags match its type exactly,
    /// with every other flag down. Example: Red_X needs Red and X up while Blue and O are down, and
    /// Purple needs Red and Blue.
    /// </summary>
    private void CheckButtons ()
    {
        if (M01_Generator.Hexagons.Count > 0)
        {
            var hexagon = M01_Generator.Hexagons[0].GetComponent <M01_Hexagon>();

            switch (hexagon.Type)
            {
                case M01_HexagonType.Blue:
                    if (M01_GameManager.IsPressed_Blue && !M01_GameManager.IsPressed_X && !M01_GameManager.IsPressed_Red && !M01_GameManager.IsPressed_O)
                    {
                        hexagon.DestroyHexagon (true);
                    }
                    break;

                case M01_HexagonType.Blue_O:
                    if (M01_GameManager.IsPressed_Blue && M01_GameManager.IsPressed_O && !M01_GameManager.IsPressed_X && !M01_GameManager.IsPressed_Red)
                    {
                        hexagon.DestroyHexagon (true);
                    }
                    break;

                case M01_HexagonType.Blue_X:
                    if (M01_GameManager.IsPressed_Blue && M01_GameManager.IsPressed_X && !M01_GameManager.IsPressed_Red && !M01_GameManager.IsPressed_O)
                    {
                        hexagon.DestroyHexagon (true);
                    }
                    break;

                case M01_HexagonType.Grey_O:
                    if (M01_GameManager.IsPressed_O && !M01_GameManager.IsPressed_Blue && !M01_GameManager.IsPressed_X && !M01_GameManager.IsPressed_Red)
                    {
                        hexagon.DestroyHexagon (true);
                    }
                    break;

                case M01_HexagonType.Grey_X:
                    if (M01_GameManager.IsPressed_X && !M01_GameManager.IsPressed_Blue && !M01_GameManager.IsPressed_O && !M01_GameManager.IsPressed_Red)
                    {
                        hexagon.DestroyHexagon (true);
                    }
                    break;

                case M01_HexagonType.Grey_XO:
                    if (M01_GameManager.IsPressed_X && !M01_GameManager.IsPressed_Blue && M01_GameManager.IsPressed_O && !M01_GameManager.IsPressed_Red)
                    {
                        hexagon.DestroyHexagon (true);
                    }
                    break;

                case M01_HexagonType.Red:
                    if (M01_GameManager.IsPressed_Red && !M01_GameManager.IsPressed_Blue && !M01_GameManager.IsPressed_O && !M01_GameManager.IsPressed_X)
                    {
                        hexagon.DestroyHexagon (true);
                    }
                    break;

                case M01_HexagonType.Red_O:
                    if (M01_GameManager.IsPressed_Red && M01_GameManager.IsPressed_O && !M01_GameManager.IsPressed_Blue && !M01_GameManager.IsPressed_X)
                    {
                        hexagon.DestroyHexagon (true);
                    }
                    break;

                case M01_HexagonType.Red_X:
                    if (M01_GameManager.IsPressed_Red && M01_GameManager.IsPressed_X && !M01_GameManager.IsPressed_Blue && !M01_GameManager.IsPressed_O)
                    {
                        hexagon.DestroyHexagon (true);
                    }
                    break;

                case M01_HexagonType.Purple:
                    if (M01_GameManager.IsPressed_Red && M01_GameManager.IsPressed_Blue && !M01_GameManager.IsPressed_X && !M01_GameManager.IsPressed_O)
                    {
                        hexagon.DestroyHexagon (true);
                    }
                    break;

                case M01_HexagonType.Bonus_Blue:
                    // Bonus hexagons need only their own colour without the other colour. The
                    // flags are cleared at once so one press cannot also take the next bonus
                    // hexagon.
                    if (M01_GameManager.IsPressed_Blue && !M01_GameManager.IsPressed_Red)
                    {
                        hexagon.DestroyHexagon (true);
                        M01_GameManager.IsPressed_Blue = false;
                        M01_GameManager.IsPressed_X = false;
                    }
                    break;

                case M01_HexagonType.Bonus_Red:
                    if (M01_GameManager.IsPressed_Red && !M01_GameManager.IsPressed_Blue)
                    {
                        hexagon.DestroyHexagon (true);
                        M01_GameManager.IsPressed_Red = false;
                        M01_GameManager.IsPressed_O = false;
                    }
                    break;
            }
        }
    }

    private void OnDisable ()
    {
        // Stops every play-dependent update while the object is disabled.
        M01_GameManager.IsPlaying = false;
    }

    private void OnDestroy ()
    {
        // Unsubscribes from the static events so they stop invoking this destroyed component.
        M01_DeathLine.OnHexagonCross -= this.M01_DeathLine_OnHexagonCross;
        M01_GameButton.OnButtonClick -= this.GameButton_OnPressed;
    }
}
