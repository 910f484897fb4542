/*
 * Drives one M03 game button. New-game and end-of-game events from M03_GameManager switch it on
 * and off, and EnableButton sets the Button component and the alpha of the Image on its first
 * child. While the button is enabled, a click or its mapped key (Z for Cross, X for Red, C for
 * Blue, V for Circle) calls OnClick. OnClick plays the button sound and particles and raises the
 * static OnButtonClick with the button's Type.
 */
using UnityEngine;
using UnityEngine.UI;

public class M03_GameButton : MonoBehaviour
{
    #region public fields

    public static event GameButtonPressedEventHandler OnButtonClick;

    public int Index;
    public GameButtonType Type;

    #endregion

    #region private fields

    private bool isEnabled;

    #endregion

    #region Own Methods

    private void Awake()
    {
        M03_GameManager.OnNewGame += M03_GameManager_OnNewGame;
        M03_GameManager.OnEndGame += M03_GameManager_OnEndGame;
    }

    private void M03_GameManager_OnNewGame()
    {
        EnableButton(true);
    }

    private void M03_GameManager_OnEndGame()
    {
        EnableButton(false);
    }

    private void OnEnable()
    {
        EnableButton(true);
    }

    /// <summary>
    /// Turns the button off for the given seconds, then back on. Buttons at Index 1 and 4 stay off
    /// if M03_Levels.Current is a bonus level.
    /// </summary>
    private System.Collections.IEnumerator WaitForEnable(float seconds)
    {
        EnableButton(false);
        yield return new WaitForSeconds(seconds);
        if(Index == 1 || Index == 4)
            EnableButton(M03_Levels.Current.Type != LevelType.Bonus);
        else
            EnableButton(true);
    }

    private void EnableButton(bool enable)
    {
        isEnabled = enable;
        GetComponent<Button>().enabled = isEnabled;
        var imageBackground = transform.GetChild(0).GetComponent<Image>();
        // Keeps the colour and sets alpha to 1 when enabled or 0.02 when disabled.
        imageBackground.color = new Color(
            imageBackground.color.r, imageBackground.color.g, imageBackground.color.b,
            isEnabled ? 1f : 0.02f);
    }

    private void Update()
    {
        // Keys are ignored while disabled. Keys map by Type, so several enabled buttons with the
        // same Type all fire on one key press.
        if(isEnabled)
        {
            if (Input.GetKeyDown(KeyCode.Z) && Type == GameButtonType.Cross)
            {
                OnClick();
            }

            if (Input.GetKeyDown(KeyCode.X) && Type == GameButtonType.Red)
            {
                OnClick();
            }

            if (Input.GetKeyDown(KeyCode.C) && Type == GameButtonType.Blue)
            {
                OnClick();
            }

            if (Input.GetKeyDown(KeyCode.V) && Type == GameButtonType.Circle)
            {
                OnClick();
            }
        }
    }

    // Method to be called when the button is pressed
    public void OnClick()
    {
        if(isEnabled)
        {
            Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);
            // Play particles
            GetComponentInChildren<ParticleSystem>().Play();

            // Raising a static event with no subscribers would dereference null, hence the check.
            if(OnButtonClick != null)
            {
                OnButtonClick(Type);
            }
        }
    }

    private void OnDestroy()
    {
        //Unscribing from static GameManager events
        M03_GameManager.OnNewGame -= M03_GameManager_OnNewGame;
        M03_GameManager.OnEndGame -= M03_GameManager_OnEndGame;
    }
    #endregion
}
