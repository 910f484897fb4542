/*
 * Start screen: shows the highest best score across the four modes and handles the main menu
 * buttons. Each button plays a click sound first, then fades to Modes or Options, opens
 * leaderboards or achievements through SocialShareManager, or opens an external page.
 */
using TMPro;
using UnityEngine;

public class StartScreen : MonoBehaviour
{
    public TextMeshProUGUI TextRecord;

    private void OnEnable()
    {
        // For example, bests of 1200, 0, 3400 and 50 display as 3,400.
        int bestScore = Mathf.Max(Global.Configuration.M01_BestScore,
                                  Global.Configuration.M02_BestScore,
                                  Global.Configuration.M03_BestScore,
                                  Global.Configuration.M04_BestScore);

        TextRecord.text = bestScore.ToString("#,##0");
    }

    public void OnButtonPlay()
    {
        Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);
        Fader.Out(GUIScreenType.Modes);
    }

    public void OnButtonOptions()
    {
        Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);
        Fader.Out(GUIScreenType.Options);
    }

    public void OnButtonLeaderboard()
    {
        Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);
        SocialShareManager.Instance.ShowLeaderboards();
    }

    public void OnButtonAchievements()
    {
        Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);
        SocialShareManager.Instance.ShowAchievements();
    }

    public void OnButtonLike()
    {
        Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);
        // Hands the page to the system through Application.OpenURL; the app keeps running behind
        // it.
        Application.OpenURL("https://www.facebook.com/RalrelioStudios");
    }

    public void OnButtonRate()
    {
        Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.upwarestudios.ixsafen006");
    }
}
