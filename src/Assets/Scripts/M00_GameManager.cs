/*
 * Runs the button tutorial. Each click raises a static pressed flag for a quarter second, and each
 * frame Update compares the flags with the type of the front hexagon in M00_Generator.Hexagons,
 * destroying it on an exact match. Whether the score rose while the flag was up decides between a
 * step check and an error signal. Steps 1 to 6 each need a score threshold, and passing step 6
 * fades to the mode stored in ModeSelector.LastMode. OnEnable resets the shared statics and raises
 * OnStartTutorial, which M00_DeathLine uses to reposition itself.
 */
using UnityEngine;
using System.Collections;

public class M00_GameManager : MonoBehaviour
{
    public static event GameEventHandler OnStartTutorial;

    public static event GameEventHandler OnBombUsed;
    public static event GameEventHandler OnNextStep;

    /// <summary>
    /// These statics are read by other tutorial objects; OnEnable resets all of them, so a
    /// re-enabled manager starts again at step 1 with score 0.
    /// </summary>
    public static bool IsPlayingTutorial;
    public static int CurrentStep;
    public static int CurrentScore;

    public M00_DeathLine DeathLine;
    public ParticleSystem ErrorSignal;

    /// <summary>
    /// Changed here only by UseBomb, which subtracts one, and by OnEnable, which sets it to 0.
    /// </summary>
    public static int Bombs;
    /// <summary>
    /// Each IsPressed flag stays true for 0.25 s after its button's click, so two buttons clicked
    /// within that window count as held together.
    /// </summary>
    public static bool IsPressed_O;
    public static bool IsPressed_Red;
    public static bool IsPressed_X;
    public static bool IsPressed_Blue;

    // INITIALIZE
    void Awake()
    {
        // Removed in OnDestroy so the static button event does not keep calling a destroyed
        // manager.
        M00_GameButton.OnButtonClick += GameButton_OnPressed;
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

            case GameButtonType.Red:
                IsPressed_Red = true;
                break;

            case GameButtonType.Blue:
                IsPressed_Blue = true;
                break;
        }

        // Each click starts its own release coroutine. When a button is clicked twice, the first
        // coroutine to finish clears the flag.
        StartCoroutine(OnButtonPressedCoroutine(type));
    }

    IEnumerator OnButtonPressedCoroutine(GameButtonType type)
    {
        // Snapshot taken at click time; any point gain during the following 0.25 s counts as this
        // press having matched.
        int checkScore = CurrentScore;

        yield return new WaitForSeconds(0.25f);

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

        // Example: with a score of 7 at the click and 8 after the wait, the step is checked; if it
        // is still 7, the error sound and particle signal play.
        if (CurrentScore > checkScore)
        {
            CheckCurrentStep();
        }
        else
        {
            Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GAME_Error);
            ErrorSignal.Play();
        }
    }

    void OnEnable()
    {
        IsPlayingTutorial = true;
        CurrentStep = 1;
        CurrentScore = 0;

        Bombs = 0;
        IsPressed_X = false;
        IsPressed_Red = false;
        IsPressed_Blue = false;
        IsPressed_O = false;

        // Null check because a static event with no subscribers is null.
        if (OnStartTutorial != null)
        {
            OnStartTutorial();
        }
    }

    void Update()
    {
        if (IsPlayingTutorial)
        {
            // Steps 1 to 5 are driven by matching buttons each frame. At step 6 CheckButtons no
            // longer runs, and only the score threshold is polled.
            if (CurrentStep < 6)
            {
                CheckButtons();
            }
            else
            {
                CheckCurrentStep();
            }
        }
    }

    /// <summary>
    /// Thresholds are 10 points for steps 1 to 4, 80 for step 5 and 200 for step 6. For example, at
    /// step 5 a score of 79 keeps the step and 80 moves to step 6.
    /// </summary>
    void CheckCurrentStep()
    {
        if (CurrentStep == 1 && CurrentScore >= 10)
        {
            NextStep();
        }
        else if (CurrentStep == 2 && CurrentScore >= 10)
        {
            NextStep();
        }
        else if (CurrentStep == 3 && CurrentScore >= 10)
        {
            NextStep();
        }
        else if (CurrentStep == 4 && CurrentScore >= 10)
        {
            NextStep();
        }
        else if (CurrentStep == 5 && CurrentScore >= 80)
        {
            NextStep();
        }
        else if (CurrentStep == 6 && CurrentScore >= 200)
        {
            NextStep();
        }
    }

    void NextStep()
    {
        CurrentStep++;

        // Moving into steps 2 to 6 resets the score and flags and raises OnNextStep; the increment
        // past 6 ends the tutorial instead.
        if (CurrentStep < 7)
        {
            CurrentScore = 0;
            // Cancels any pending release coroutines, which is why the four flags are cleared by
            // hand right after; otherwise they would stay true.
            StopAllCoroutines();
            IsPressed_X = false;
            IsPressed_Red = false;
            IsPressed_Blue = false;
            IsPressed_O = false;

            if (OnNextStep != null)
            {
                OnNextStep();
            }
        }
        else
        {
            // Clearing this first stops Update from polling steps or buttons during the 6 s wait
            // in EndTutorial.
            IsPlayingTutorial = false;
            StartCoroutine(EndTutorial());
        }
    }

    /// <summary>
    /// Only the front hexagon is checked. A match needs the exact set of flags for its type, so an
    /// extra held button blocks it; for example, Purple needs Red and Blue with neither X nor O.
    /// </summary>
    void CheckButtons()
    {
        if (M00_Generator.Hexagons.Count > 0)
        {
            M00_Hexagon hexagon = M00_Generator.Hexagons[0].GetComponent<M00_Hexagon>();

            switch (hexagon.Type)
            {
                case M01_HexagonType.Blue:
                    if (IsPressed_Blue && !IsPressed_X && !IsPressed_Red && !IsPressed_O)
                    {
                        hexagon.DestroyHexagon(true);
                    }
                    break;

                case M01_HexagonType.Blue_O:
                    if (IsPressed_Blue && IsPressed_O && !IsPressed_X && !IsPressed_Red)
                    {
                        hexagon.DestroyHexagon(true);
                    }
                    break;

                case M01_HexagonType.Blue_X:
                    if (IsPressed_Blue && IsPressed_X && !IsPressed_Red && !IsPressed_O)
                    {
                        hexagon.DestroyHexagon(true);
                    }
                    break;

                case M01_HexagonType.Grey_O:
                    if (IsPressed_O && !IsPressed_Blue && !IsPressed_X && !IsPressed_Red)
                    {
                        hexagon.DestroyHexagon(true);
                    }
                    break;

                case M01_HexagonType.Grey_X:
                    if (IsPressed_X && !IsPressed_Blue && !IsPressed_O && !IsPressed_Red)
                    {
                        hexagon.DestroyHexagon(true);
                    }
                    break;

                case M01_HexagonType.Grey_XO:
                    if (IsPressed_X && !IsPressed_Blue && IsPressed_O && !IsPressed_Red)
                    {
                        hexagon.DestroyHexagon(true);
                    }
                    break;

                case M01_HexagonType.Red:
                    if (IsPressed_Red && !IsPressed_Blue && !IsPressed_O && !IsPressed_X)
                    {
                        hexagon.DestroyHexagon(true);
                    }
                    break;

                case M01_HexagonType.Red_O:
                    if (IsPressed_Red && IsPressed_O && !IsPressed_Blue && !IsPressed_X)
                    {
                        hexagon.DestroyHexagon(true);
                    }
                    break;

                case M01_HexagonType.Red_X:
                    if (IsPressed_Red && IsPressed_X && !IsPressed_Blue && !IsPressed_O)
                    {
                        hexagon.DestroyHexagon(true);
                    }
                    break;

                case M01_HexagonType.Purple:
                    if (IsPressed_Red && IsPressed_Blue && !IsPressed_X && !IsPressed_O)
                    {
                        hexagon.DestroyHexagon(true);
                    }
                    break;

                // The bonus types only require their colour and the absence of the other colour;
                // the symbol flags are ignored.
                case M01_HexagonType.Bonus_Blue:
                    if (IsPressed_Blue && !IsPressed_Red)
                    {
                        hexagon.DestroyHexagon(true);
                        // The flags are cleared right after the hit so the same press, still
                        // inside its 0.25 s window, cannot count again on later frames.
                        IsPressed_Blue = false;
                        IsPressed_X = false;
                    }
                    break;

                case M01_HexagonType.Bonus_Red:
                    if (IsPressed_Red && !IsPressed_Blue)
                    {
                        hexagon.DestroyHexagon(true);
                        IsPressed_Red = false;
                        IsPressed_O = false;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Static, so other objects can spend a bomb without a reference to the manager.
    /// </summary>
    public static void UseBomb()
    {
        Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GAME_Bomb);
        Bombs -= 1;

        if (OnBombUsed != null)
        {
            OnBombUsed();
        }
    }

    /// <summary>
    /// After 6 s, restores the mode chosen on the modes screen and fades to the Game screen, where
    /// ModeSelector activates Modes[CurrentMode].
    /// </summary>
    IEnumerator EndTutorial()
    {
        yield return new WaitForSeconds(6);

        ModeSelector.CurrentMode = ModeSelector.LastMode;
        Fader.Out(GUIScreenType.Game);
    }
    // DESTROYED
    void OnDestroy()
    {
        M00_GameButton.OnButtonClick -= GameButton_OnPressed;
    }
}
