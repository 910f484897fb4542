/*
 * Answers the quit prompt. No reactivates the start screen, records it as GUIManager.CurrentScreen
 * and hides this prompt. Yes plays a click and calls Application.Quit.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitScreen : MonoBehaviour
{
    public GameObject StartScreen;

    public void OnButtonNo()
    {
        Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);

        StartScreen.SetActive(true);
        GUIManager.CurrentScreen = GUIScreenType.Start;
        gameObject.SetActive(false);
    }

    public void OnButtonYes()
    {
        Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);

        Debug.Log("Quit Game!");
        Application.Quit();
    }
}
