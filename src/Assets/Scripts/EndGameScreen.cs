/*
 * Fills the end-of-game panel with the last score and the stored best score of whichever mode is
 * active, then sends the player on to another screen. OnEnable reads the static score of the
 * matching mode manager each time the panel is shown. The three buttons and the Escape key each
 * hand a target screen to Fader.Out, and the buttons play a click sound first.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EndGameScreen : MonoBehaviour
{
    public TextMeshProUGUI CurrentScore;
    public TextMeshProUGUI TextBestScore;

    void OnEnable()
    {
        // Only modes 1 to 4 are handled, and any other value leaves both labels with their
        // previous text. The "#,##0" format groups thousands, so 1234567 shows as 1,234,567 and 0
        // shows as 0.
        switch (ModeSelector.CurrentMode)
        {
            case 1:
                CurrentScore.text = M01_GameManager.CurrentScore.ToString("#,##0");
                TextBestScore.text = Global.Configuration.M01_BestScore.ToString("#,##0");
                break;
            case 2:
                CurrentScore.text = M02_GameManager.CurrentScore.ToString("#,##0");
                TextBestScore.text = Global.Configuration.M02_BestScore.ToString("#,##0");
                break;
            case 3:
                CurrentScore.text = M03_GameManager.CurrentScore.ToString("#,##0");
                TextBestScore.text = Global.Configuration.M03_BestScore.ToString("#,##0");
                break;
            case 4:
                CurrentScore.text = M04_GameManager.CurrentScore.ToString("#,##0");
                TextBestScore.text = Global.Configuration.M04_BestScore.ToString("#,##0");
                break;
        }
    }

    void Update()
    {
        // Escape goes to the same screen as the Back button but plays no click sound.
        if (Input.GetKeyDown(KeyCode.Escape)) { Fader.Out(GUIScreenType.Modes); }
    }

    public void OnButtonRetry()
    {
        Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);
        Fader.Out(GUIScreenType.Game);
    }

    public void OnButtonBack()
    {
        Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);
        Fader.Out(GUIScreenType.Modes);
    }

    public void OnButtonOptions()
    {
        Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);
        Fader.Out(GUIScreenType.Options);
    }

}
