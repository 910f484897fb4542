using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// CheckAppareance maps Cross, Circle and Square to Sprites[0..2] in white. Red, Blue and Yellow
/// share Sprites[3], tinted with Colors[0..2]. Sprites needs 4 entries and Colors needs 3.
/// </summary>
public enum M04_GameButtonType { Cross = 0, Circle = 1, Square = 2, Red = 3, Blue = 4, Yellow = 5 }

public delegate void M04_GameButtonPressedEventHandler(M04_GameButtonType type);

public class M04_GameButton : MonoBehaviour
{
    #region public fields

    public static event M04_GameButtonPressedEventHandler OnButtonClick;

    public int Index;
    /// <summary>
    /// Setting Type redraws the button right away.
    /// </summary>
    public M04_GameButtonType Type
    {
        get { return type; }
        set
        {
            type = value;
            CheckAppareance();
        }
    }

    public Sprite[] Sprites;
    public Color[] Colors;
    #endregion

    #region private fields
    private M04_GameButtonType type;
    private bool isEnabled;

    #endregion

    #region Own Methods

    private void Awake()
    {
        M04_GameManager.OnNewGame += M04_GameManager_OnNewGame;
        M04_GameManager.OnLevelUP += M04_GameManager_OnLevelUP;
        M04_GameManager.OnEndGame += M04_GameManager_OnEndGame;
    }

    private void M04_GameManager_OnNewGame()
    {
        EnableButton(true);
    }

    private void M04_GameManager_OnLevelUP()
    {
        // Buttons with Index 1 and 4 stay disabled for the whole of a Bonus level.
        if(Index == 1 || Index == 4)
        {
            EnableButton(M04_Levels.Current.Type != LevelType.Bonus);
        }

        StartCoroutine(WaitForEnable(1f));
    }

    private void M04_GameManager_OnEndGame()
    {
        EnableButton(false);
    }

    private void OnEnable()
    {
        EnableButton(true);
    }

    private System.Collections.IEnumerator WaitForEnable(float seconds)
    {
        EnableButton(false);
        yield return new WaitForSeconds(seconds);
        // Same Bonus rule as the level-up handler, applied once the 1 s lock ends.
        if(Index == 1 || Index == 4)
            EnableButton(M04_Levels.Current.Type != LevelType.Bonus);
        else
            EnableButton(true);
    }

    private void EnableButton(bool enable)
    {
        isEnabled = enable;
        GetComponent<Button>().enabled = isEnabled;
        var imageBackground = transform.GetChild(0).GetComponent<Image>();
        // Only alpha changes, so the tint set by CheckAppareance survives. Disabled buttons drop
        // to 0.02 alpha rather than being hidden.
        imageBackground.color = new Color(
            imageBackground.color.r, imageBackground.color.g, imageBackground.color.b,
            isEnabled ? 1f : 0.02f);
    }

    private void Update()
    {
        // Keys Z, X, C and V map to Index 1 to 4. They go through OnClick, so keyboard and UI
        // presses share the same enable check, sound and event.
        if(isEnabled)
        {
            if (Input.GetKeyDown(KeyCode.Z) && Index == 1)
            {
                OnClick();
            }

            if (Input.GetKeyDown(KeyCode.X) && Index == 2)
            {
                OnClick();
            }

            if (Input.GetKeyDown(KeyCode.C) && Index == 3)
            {
                OnClick();
            }

            if (Input.GetKeyDown(KeyCode.V) && Index == 4)
            {
                OnClick();
            }
        }
    }

    private void CheckAppareance()
    {
        Image imageBackground = transform.GetChild(0).GetComponent<Image>();

        switch (Type)
        {
            case M04_GameButtonType.Cross:
                imageBackground.sprite = Sprites[0];
                imageBackground.color = Color.white;
            break;
            case M04_GameButtonType.Circle:
                imageBackground.sprite = Sprites[1];
                imageBackground.color = Color.white;
            break;
            case M04_GameButtonType.Square:
                imageBackground.sprite = Sprites[2];
                imageBackground.color = Color.white;
            break;
            case M04_GameButtonType.Red:
                imageBackground.sprite = Sprites[3];
                imageBackground.color = Colors[0];
            break;
            case M04_GameButtonType.Blue:
                imageBackground.sprite = Sprites[3];
                imageBackground.color = Colors[1];
            break;
            case M04_GameButtonType.Yellow:
                imageBackground.sprite = Sprites[3];
                imageBackground.color = Colors[2];
            break;
        }
    }

    // Method to be called when the button is pressed
    public void OnClick()
    {
        // This check makes disabled buttons ignore both UI and keyboard presses.
        if(isEnabled)
        {
            Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);
            // Play particles
            GetComponentInChildren<ParticleSystem>().Play();

            if(OnButtonClick != null)
            {
                OnButtonClick(Type);
            }
        }
    }

    private void OnDestroy()
    {
        //Unscribing from static GameManager events
        M04_GameManager.OnNewGame -= M04_GameManager_OnNewGame;
        M04_GameManager.OnLevelUP -= M04_GameManager_OnLevelUP;
        M04_GameManager.OnEndGame -= M04_GameManager_OnEndGame;
    }
    #endregion
}
