/*
 * Plays music and one-shot effects through two AudioSources, loading each clip from Resources at
 * Sounds/ plus the enum name, and in Start mutes each from Global.Configuration, which
 * Global.Awake must have created.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public enum Sounds
    {
        MUSIC_Main,
        FX_GUI_Button,
        FX_GUI_Option,
        FX_GAME_Crystal01,
        FX_GAME_Error,
        FX_GAME_Defeat,
        FX_GAME_LevelUP,
        FX_GAME_Combo,
        FX_GAME_Applause,
        FX_GAME_Aww,
        FX_GAME_Bomb
    }

    public AudioSource Music;
    public AudioSource Effects;

    private void Start()
    {
        MuteMusic(!Global.Configuration.AllowMusic);
        MuteFX(!Global.Configuration.AllowSoundFX);
    }

    public void PlayMusic(Sounds sound)
    {
        Music.clip = Load(sound);
        Music.Play();
    }

    public void PlayOneShot(Sounds sound)
    {
        Effects.PlayOneShot(Load(sound));
    }

    public void MuteMusic(bool mute)
    {
        Music.mute = mute;
    }

    public void MuteFX(bool mute)
    {
        Effects.mute = mute;
    }

    private AudioClip Load(Sounds sound)
    {
        // The as cast gives null when nothing is registered at that path or the asset is not a
        // clip.
        return Resources.Load("Sounds/" + sound) as AudioClip;
    }
}
