/*
 * Runs the rules of a two-lane matching game through static state that the generators and hexagons
 * read and write directly. A button click sets an IsPressed flag. Each Update, CheckButtons tests
 * the front hexagon of the left and right generators against the exact set of pressed flags and
 * destroys any match, which adds to CurrentScore inside M02_Hexagon.DestroyHexagon. A coroutine
 * for each click waits, clears its flag, then calls the click a hit or a miss by whether
 * CurrentScore rose, driving hits, combo, bombs and feedback. Reaching NextHits raises the level,
 * and a non-bonus hexagon crossing the death line ends the game.
 */
using System.Collections;
using UnityEngine;

public class M02_GameManager : MonoBehaviour
{
    // ================================

    public static event GameEventHandler OnNewGame;

    public static event GameEventHandler OnLevelUP;

    public static event GameEventHandler OnBombUsed;

    public static event GameEventHandler OnEndGame;

    public static event GameEventHandler OnCombo;

    // ================================

    public const int RIGHTS_TO_GET_A_BOMB = 25;

    public static int CurrentLevel = 0;

    public static int CurrentScore = 0;

    /// <summary>
    /// Progress toward NextHits: raised by hits and by bonus hexagons crossing the death line,
    /// lowered by misses outside bonus levels.
    /// </summary>
    public static int CurrentHits = 0;

    public static int NextHits = 0;

    /// <summary>
    /// Score multiplier read by M02_Hexagon when a player destroys a hexagon. Every assignment,
    /// including ++ and a reset to 0, raises OnCombo.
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
                OnCombo();
        }
    }
    private static int comboMultiplier = 0;

    public static int BonusHits = 0;

    /// <summary>
    /// Limits bomb rewards to one per level; LevelUP clears it.
    /// </summary>
    public static bool IsBombAchieved = false;

    public static int Bombs = 0;

    public static bool IsPlaying = false;

    /// <summary>
    /// Pressed flags are set the moment a button is clicked and cleared by OnButtonPressedCoroutine
    /// after its wait, so CheckButtons can see two buttons pressed together as one combination.
    /// </summary>
    public static bool IsPressed_O = false;

    public static bool IsPressed_Red = false;

    public static bool IsPressed_X = false;

    public static bool IsPressed_Blue = false;

    public static bool IsPressed_Bomb = false;

    public M02_DeathLine DeathLine;

    public ParticleSystem ErrorSignal;

    // ================================

    private void Awake()
    {
        // Static events: these subscriptions are removed in OnDestroy so a destroyed manager is
        // not called again.
        M02_DeathLine.OnHexagonCross += M02_DeathLine_OnHexagonCross;
        M02_GameButton.OnButtonClick += GameButton_OnPressed;

        new M02_Levels();
    }

    /// <summary>
    /// A bonus hexagon that reaches the line still counts as a hit, but it is removed without
    /// scoring. Any other type stops play and starts the end sequence.
    /// </summary>
    private void M02_DeathLine_OnHexagonCross(M02_Hexagon hex)
    {
        if (hex.Type == M02_HexagonType.Bonus_Blue || hex.Type == M02_HexagonType.Bonus_Red)
        {
            CurrentHits++;
            hex.DestroyHexagon(false);
        }
        else
        {
            IsPlaying = false;
            hex.DestroyHexagon(false);
            StartCoroutine(EndGame());
        }
    }

    private void GameButton_OnPressed(GameButtonType type)
    {
        // Flags are raised at once so the next Update's CheckButtons sees them; the coroutine
        // started below lowers them later.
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

        StartCoroutine(OnButtonPressedCoroutine(type));
    }

    private IEnumerator OnButtonPressedCoroutine(GameButtonType type)
    {
        // Snapshot of the score. Any score gained before the check below, from either lane, is
        // what makes this click a hit.
        int checkScore = CurrentScore;

        if (M02_Generator.Left.Hexagons.Count > 0)
        {
            M02_Hexagon currentLeftHexagon = M02_Generator.Left.Hexagons[0].GetComponent<M02_Hexagon>();
            // Types 5 to 10 (Blue_X through Blue_O) need two buttons, so the flag stays up for
            // 0.25 s to let the second press arrive; other types wait 0.01 s. When both fronts are
            // two-button types the waits add up to 0.5 s.
            bool isComplex = currentLeftHexagon.Type > M02_HexagonType.Grey_X && currentLeftHexagon.Type < M02_HexagonType.Bonus_Blue;
            yield return new WaitForSeconds(isComplex ? 0.25f : 0.01f);
        }
        if (M02_Generator.Right.Hexagons.Count > 0)
        {
            M02_Hexagon currentRightHexagon = M02_Generator.Right.Hexagons[0].GetComponent<M02_Hexagon>();
            bool isComplex = currentRightHexagon.Type > M02_HexagonType.Grey_X && currentRightHexagon.Type < M02_HexagonType.Bonus_Blue;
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
            case GameButtonType.Red:
                IsPressed_Red = false;
                break;
            case GameButtonType.Blue:
                IsPressed_Blue = false;
                break;
        }

        // Scored, so this is a hit. Outside bonus levels the combo grows; inside them BonusHits
        // grows toward a bomb.
        if (CurrentScore > checkScore)
        {
            CurrentHits++;
            DeathLine.Right();

            if (M02_Levels.CurrentLeft.Type != LevelType.Bonus)
            {
                ComboMultiplier++;
                // Applause plays each time the combo reaches a multiple of 100 (100, 200, ...).
                if (ComboMultiplier % 100 == 0)
                    Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GAME_Applause);
                if (!M02_ComboAnimation.IsShowing) StartCoroutine(M02_ComboAnimation.PlayEffectCoroutine());
            }
            else
            {
                BonusHits++;
                if (!M02_ComboAnimation.IsShowing) StartCoroutine(M02_ComboAnimation.PlayEffectCoroutine());
                // Bombs are capped at 3. A fourth award becomes score instead: (CurrentLevel + 1)
                // * 10000, e.g. 30000 at level 2.
                if (BonusHits >= RIGHTS_TO_GET_A_BOMB && !IsBombAchieved)
                {
                    IsBombAchieved = true;
                    if (Bombs < 3)
                        Bombs++;
                    else
                        CurrentScore += (CurrentLevel + 1) * 10000;
                }
            }

        }
        else
        {
            // A miss lowers CurrentHits, never below 0, and never in a bonus level.
            if (CurrentHits > 0 && M02_Levels.CurrentLeft.Type != LevelType.Bonus) CurrentHits--;
            Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GAME_Error);
            ErrorSignal.Play();
            DeathLine.Error();

            if (M02_Levels.CurrentLeft.Type != LevelType.Bonus)
            {
                // Losing a combo above 50 plays a disappointed sound before the reset.
                if (ComboMultiplier > 50)
                    Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GAME_Aww);
                ComboMultiplier = 0;
            }
            else
            {
                BonusHits = 0;
            }
        }
    }

    /// <summary>
    /// Raising OnBombUsed makes each generator destroy its hexagons one by one as player kills, so
    /// they score. Bombs is decremented with no check here.
    /// </summary>
    public static void UseBomb()
    {
        Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GAME_Bomb);
        Bombs--;
        if (OnBombUsed != null)
            OnBombUsed();
    }

    // ================================

    private void OnEnable()
    {
        NewGame();
    }

    /// <summary>
    /// Resets all shared state and raises OnNewGame, on which each generator clears its hexagons
    /// and reloads its speed. Bombs starts at 1, and BonusHits at 3 (LevelUP sets 1).
    /// </summary>
    public static void NewGame()
    {
        Global.Audio.PlayMusic(AudioManager.Sounds.MUSIC_Main);
        IsPlaying = false;
        CurrentLevel = 0;
        CurrentScore = 0;
        CurrentHits = 0;
        // The first hits target is read from the current level data.
        NextHits = M02_Levels.CurrentLeft.Hits;
        BonusHits = 3;
        // This reset goes through the property, so OnCombo listeners are notified as well.
        ComboMultiplier = 0;
        Bombs = 1;
        IsPlaying = true;
        if (OnNewGame != null)
            OnNewGame();
    }

    private void Update()
    {
        // The level check runs before the button check, so a level reached this frame takes effect
        // before new matches are tested.
        if (IsPlaying)
        {
            CheckLevel();
            CheckButtons();
        }
    }

    /// <summary>
    /// Saves a new best score first, then raises OnEndGame (generators clear their hexagons without
    /// scoring) and fades to the end screen after 3 seconds.
    /// </summary>
    private IEnumerator EndGame()
    {
        if (CurrentScore > Global.Configuration.M02_BestScore)
        {
            Global.Configuration.M02_BestScore = CurrentScore;
            Global.Configuration.Save();
        }

        if (OnEndGame != null)
            OnEndGame();

        yield return new WaitForSeconds(3f);
        Fader.Out(GUIScreenType.End);
    }

    private void CheckLevel()
    {
        // At most one level-up per frame. NextHits is then reloaded from the level data.
        if (CurrentHits >= NextHits)
            LevelUP();
    }

    /// <summary>
    /// Raising OnLevelUP makes every live hexagon destroy itself as a player kill (so it scores)
    /// and makes generators reload their speed.
    /// </summary>
    private void LevelUP()
    {
        CurrentLevel++;
        BonusHits = 1;
        IsBombAchieved = false;
        NextHits = M02_Levels.CurrentLeft.Hits;
        Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GAME_LevelUP);
        if (OnLevelUP != null)
            OnLevelUP();
    }

    /// <summary>
    /// Matching needs the exact set of flags. For example, Red_X needs Red and X pressed with Blue
    /// and O released, while bonus hexagons need only their own colour and not the other. Both
    /// lanes are tested against the same flags in one frame.
    /// </summary>
    private void CheckButtons()
    {
        // Nothing to match when both lanes are empty.
        if (M02_Generator.Left.Hexagons.Count <= 0 && M02_Generator.Right.Hexagons.Count <= 0) return;

        M02_Hexagon leftHexagon = null;
        M02_Hexagon rightHexagon = null;

        if (M02_Generator.Left.Hexagons.Count > 0) leftHexagon = M02_Generator.Left.Hexagons[0].GetComponent<M02_Hexagon>();
        if (M02_Generator.Right.Hexagons.Count > 0) rightHexagon = M02_Generator.Right.Hexagons[0].GetComponent<M02_Hexagon>();

        if (leftHexagon != null)
        {
            switch (leftHexagon.Type)
            {
                case M02_HexagonType.Red:
                    if (!IsPressed_Blue && !IsPressed_X && IsPressed_Red && !IsPressed_O)
                        leftHexagon.DestroyHexagon(true);
                    break;
                case M02_HexagonType.Red_X:
                    if (IsPressed_Red && IsPressed_X && !IsPressed_Blue && !IsPressed_O)
                        leftHexagon.DestroyHexagon(true);
                    break;
                case M02_HexagonType.Red_O:
                    if (!IsPressed_Blue && IsPressed_O && !IsPressed_X && IsPressed_Red)
                        leftHexagon.DestroyHexagon(true);
                    break;
                case M02_HexagonType.Grey_X:
                    if (IsPressed_X && !IsPressed_Blue && !IsPressed_O && !IsPressed_Red)
                        leftHexagon.DestroyHexagon(true);
                    break;
                case M02_HexagonType.Blue:
                    if (IsPressed_Blue && !IsPressed_X && !IsPressed_Red && !IsPressed_O)
                        leftHexagon.DestroyHexagon(true);
                    break;
                case M02_HexagonType.Blue_O:
                    if (IsPressed_Blue && IsPressed_O && !IsPressed_X && !IsPressed_Red)
                        leftHexagon.DestroyHexagon(true);
                    break;
                case M02_HexagonType.Blue_X:
                    if (IsPressed_Blue && !IsPressed_O && IsPressed_X && !IsPressed_Red)
                        leftHexagon.DestroyHexagon(true);
                    break;
                case M02_HexagonType.Grey_O:
                    if (IsPressed_O && !IsPressed_Blue && !IsPressed_X && !IsPressed_Red)
                        leftHexagon.DestroyHexagon(true);
                    break;
                case M02_HexagonType.Grey_XO:
                    if (IsPressed_O && !IsPressed_Blue && IsPressed_X && !IsPressed_Red)
                        leftHexagon.DestroyHexagon(true);
                    break;
                case M02_HexagonType.Purple:
                    if (!IsPressed_O && IsPressed_Blue && !IsPressed_X && IsPressed_Red)
                        leftHexagon.DestroyHexagon(true);
                    break;
                case M02_HexagonType.Bonus_Blue:
                    if (IsPressed_Blue && !IsPressed_Red)
                        leftHexagon.DestroyHexagon(true);
                    break;
                case M02_HexagonType.Bonus_Red:
                    if (IsPressed_Red && !IsPressed_Blue)
                        leftHexagon.DestroyHexagon(true);
                    break;
            }
        }

        if (rightHexagon != null)
        {
            switch (rightHexagon.Type)
            {
                case M02_HexagonType.Red:
                    if (!IsPressed_Blue && !IsPressed_X && IsPressed_Red && !IsPressed_O)
                        rightHexagon.DestroyHexagon(true);
                    break;
                case M02_HexagonType.Red_X:
                    if (IsPressed_Red && IsPressed_X && !IsPressed_Blue && !IsPressed_O)
                        rightHexagon.DestroyHexagon(true);
                    break;
                case M02_HexagonType.Red_O:
                    if (!IsPressed_Blue && IsPressed_O && !IsPressed_X && IsPressed_Red)
                        rightHexagon.DestroyHexagon(true);
                    break;
                case M02_HexagonType.Grey_X:
                    if (IsPressed_X && !IsPressed_Blue && !IsPressed_O && !IsPressed_Red)
                        rightHexagon.DestroyHexagon(true);
                    break;
                case M02_HexagonType.Blue:
                    if (IsPressed_Blue && !IsPressed_X && !IsPressed_Red && !IsPressed_O)
                        rightHexagon.DestroyHexagon(true);
                    break;
                case M02_HexagonType.Blue_O:
                    if (IsPressed_Blue && IsPressed_O && !IsPressed_X && !IsPressed_Red)
                        rightHexagon.DestroyHexagon(true);
                    break;
                case M02_HexagonType.Blue_X:
                    if (IsPressed_Blue && !IsPressed_O && IsPressed_X && !IsPressed_Red)
                        rightHexagon.DestroyHexagon(true);
                    break;
                case M02_HexagonType.Grey_O:
                    if (IsPressed_O && !IsPressed_Blue && !IsPressed_X && !IsPressed_Red)
                        rightHexagon.DestroyHexagon(true);
                    break;
                case M02_HexagonType.Grey_XO:
                    if (IsPressed_O && !IsPressed_Blue && IsPressed_X && !IsPressed_Red)
                        rightHexagon.DestroyHexagon(true);
                    break;
                case M02_HexagonType.Purple:
                    if (!IsPressed_O && IsPressed_Blue && !IsPressed_X && IsPressed_Red)
                        rightHexagon.DestroyHexagon(true);
                    break;
                case M02_HexagonType.Bonus_Blue:
                    if (IsPressed_Blue && !IsPressed_Red)
                        rightHexagon.DestroyHexagon(true);
                    break;
                case M02_HexagonType.Bonus_Red:
                    if (IsPressed_Red && !IsPressed_Blue)
                        rightHexagon.DestroyHexagon(true);
                    break;
            }
        }

        // In bonus levels the flags are cleared right after being tested, so one click is checked
        // in one frame only. The level type is read from the left side only.
        if (M02_Levels.CurrentLeft.Type == LevelType.Bonus)
        {
            IsPressed_Red = false;
            IsPressed_O = false;
            IsPressed_Blue = false;
            IsPressed_X = false;
        }
    }

    private void OnDisable()
    {
        // Stops Update logic here and in the generators, which also read IsPlaying.
        IsPlaying = false;
    }

    private void OnDestroy()
    {
        M02_DeathLine.OnHexagonCross -= M02_DeathLine_OnHexagonCross;
        M02_GameButton.OnButtonClick -= GameButton_OnPressed;
    }
}
