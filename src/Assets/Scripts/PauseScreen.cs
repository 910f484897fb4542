/*
 * Pause menu buttons: each plays a click sound, then Retry fades into the Game screen again and
 * Home fades to the Modes screen.
 */
using UnityEngine;

public class PauseScreen : MonoBehaviour
{
    public void OnButtonRetry()
    {
        Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);
        Fader.Out(GUIScreenType.Game);
    }

    public void OnButtonHome()
    {
        Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);
        Fader.Out(GUIScreenType.Modes);
    }
}
