/*
 * Options screen: toggles music and sound effects, signs out of Google Play Games, shows the app
 * version, and returns to Start on Escape or Back. Each toggle flips its flag in
 * Global.Configuration, updates its ON/OFF label, applies the mute through Global.Audio and saves
 * the configuration immediately.
 */
using GooglePlayGames;
using TMPro;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class OptionsScreen : MonoBehaviour
{
    public TextMeshProUGUI TextMusic;
    public TextMeshProUGUI TextFX;
    public TextMeshProUGUI TextLogout;
    public TextMeshProUGUI TextVersion;

    private void OnEnable()
    {
        TextMusic.text = Global.Configuration.AllowMusic ? "ON" : "OFF";
        TextFX.text = Global.Configuration.AllowSoundFX ? "ON" : "OFF";
        TextVersion.text = "v" + Application.version;

        // The label only changes while signed in; otherwise it keeps its previous text.
        if (Social.localUser.authenticated)
        {
            TextLogout.text = "GOOGLE PLAY";
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Fader.Out(GUIScreenType.Start);
        }
    }

    public void OnButtonMusic()
    {
        Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Option);

        Global.Configuration.AllowMusic = !Global.Configuration.AllowMusic;
        TextMusic.text = Global.Configuration.AllowMusic ? "ON" : "OFF";

        if (Global.Audio != null)
        {
            // The mute is the inverse of the flag, so AllowMusic true unmutes the music.
            Global.Audio.MuteMusic(!Global.Configuration.AllowMusic);
        }

        Global.Configuration.Save();
    }

    public void OnButtonFX()
    {
        Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Option);

        Global.Configuration.AllowSoundFX = !Global.Configuration.AllowSoundFX;
        TextFX.text = Global.Configuration.AllowSoundFX ? "ON" : "OFF";

        if (Global.Audio != null)
        {
            Global.Audio.MuteFX(!Global.Configuration.AllowSoundFX);
        }

        Global.Configuration.Save();
    }

    public void OnButtonLogout_GooglePlay()
    {
        Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);

        // The label is set to DISCONNECTED right after the sign-out call, without checking its
        // result.
        PlayGamesPlatform.Instance.SignOut();
        TextLogout.text = "DISCONNECTED";
    }

    public void OnButtonBack()
    {
        Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);

        Fader.Out(GUIScreenType.Start);
    }
}
