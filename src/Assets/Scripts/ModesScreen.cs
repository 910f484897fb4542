/*
 * Modes screen: shows the best score of each of four modes, returns to Start on Escape, and starts
 * a game or its tutorial by setting ModeSelector's statics and then fading.
 */
using UnityEngine;
using TMPro;

public class ModesScreen : MonoBehaviour
{
    public TextMeshProUGUI TextBestScore_Mode01;
    public TextMeshProUGUI TextBestScore_Mode02;
    public TextMeshProUGUI TextBestScore_Mode03;
    public TextMeshProUGUI TextBestScore_Mode04;

    private void OnEnable()
    {
        TextBestScore_Mode01.text = Global.Configuration.M01_BestScore.ToString("#,##0");
        TextBestScore_Mode02.text = Global.Configuration.M02_BestScore.ToString("#,##0");
        TextBestScore_Mode03.text = Global.Configuration.M03_BestScore.ToString("#,##0");
        TextBestScore_Mode04.text = Global.Configuration.M04_BestScore.ToString("#,##0");
        // Reset to 1 each time the screen opens; OnButtonPlay overwrites it with the chosen mode.
        ModeSelector.LastMode = 1;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Fader.Out(GUIScreenType.Start);
        }
    }

    public void OnButtonPlay(int gameMode)
    {
        Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);

        ModeSelector.LastMode = gameMode;
        // Until some mode has a best score of 1000 or more, every play runs mode 0, while the
        // chosen mode waits in LastMode. M00_GameManager.EndTutorial later copies it back into
        // CurrentMode; for example, with bests of 900/0/0/0, pressing mode 2 runs mode 0 first.
        if (Global.Configuration.M01_BestScore < 1000 && Global.Configuration.M02_BestScore < 1000 &&
            Global.Configuration.M03_BestScore < 1000 && Global.Configuration.M04_BestScore < 1000)
        {
            gameMode = 0;
        }

        ModeSelector.CurrentMode = gameMode;
        Fader.Out(GUIScreenType.Game);
    }

    public void OnButtonTutorial(int gameMode)
    {
        Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);

        ModeSelector.CurrentMode = gameMode;
        Fader.Out(GUIScreenType.Tutorial);
    }
}
