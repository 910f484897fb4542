using System.IO;
using UnityEngine;
using Xunit;

// One short test a job of the screens around the game.
public class ScreensTests
{
    [Fact]
    public void StartShowsTheBestRecordAndOpensModesAndOptions()
    {
        using Game game = new Game("M02_BestScore=2500\nM04_BestScore=300\n");

        Assert.StartsWith("== Start", game.Screen);
        // The highest saved best is shown: 2,500 over 300.
        Assert.Contains("TextRecord: 2,500", game.Screen);
        Assert.StartsWith("== Modes", game.Do("click Play"));
        Assert.StartsWith("== Start", game.Do("esc"));
        Assert.StartsWith("== Options", game.Do("click Options"));
    }

    [Fact]
    public void EscapeOnStartOpensExitWhereNoReturnsAndYesQuits()
    {
        using Game game = new Game();

        Assert.StartsWith("== Exit", game.Do("esc"));
        Assert.StartsWith("== Start", game.Do("click No"));
        Assert.StartsWith("== Exit", game.Do("esc"));
        Assert.False(Engine.QuitRequested);
        Assert.Contains("Quit Game!", game.Do("click Yes"));
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void ModesShowTheBestScoresAndPlayGoesThroughTheTutorialUntilABestScoreReaches1000()
    {
        // A best of 999 is below 1000, so Play3 goes to the tutorial and keeps mode 3 for after.
        using (Game beginner = new Game("M03_BestScore=999\n"))
        {
            beginner.Do("click Play", "click Play3");
            Assert.StartsWith("== Game (mode 0)", beginner.Screen);
            Assert.Equal(3, ModeSelector.LastMode);
        }

        using Game game = new Game("M01_BestScore=1200\nM02_BestScore=300\nM04_BestScore=50\n");
        string modes = game.Do("click Play");

        Assert.Contains("TextBestScore_Mode01: 1,200", modes);
        Assert.Contains("TextBestScore_Mode02: 300", modes);
        // A mode with no saved best shows 0.
        Assert.Contains("TextBestScore_Mode03: 0", modes);
        Assert.Contains("TextBestScore_Mode04: 50", modes);
        Assert.StartsWith("== Game (mode 2)", game.Do("click Play2"));
    }

    [Fact]
    public void TutorialSlidesStepThroughAndReturnToModes()
    {
        using Game game = new Game();
        game.Do("click Play");

        Assert.Contains("TextCurrentStep: 1 / 3", game.Do("click Tutorial2"));
        Assert.Contains("TextCurrentStep: 2 / 3", game.Do("click Next"));
        Assert.Contains("TextCurrentStep: 3 / 3", game.Do("click Next"));
        // Next on the last of the three slides returns to Modes.
        Assert.StartsWith("== Modes", game.Do("click Next"));
        Assert.Contains("TextCurrentStep: 1 / 3", game.Do("click Tutorial4"));
        Assert.Contains("[Next]", game.Screen);
    }

    [Fact]
    public void OptionsSwitchAndSaveMusicAndFxAndLogOut()
    {
        using Game game = new Game();
        game.Do("click Options");
        Assert.Contains("TextMusic: ON", game.Screen);

        Assert.Contains("TextMusic: OFF", game.Do("click Music"));
        Assert.True(Global.Audio.Music.mute);
        // The switch is saved at once, not on leaving.
        Assert.Contains("AllowMusic=0", File.ReadAllText(game.Prefs));
        Assert.Contains("TextMusic: ON", game.Do("click Music"));
        Assert.False(Global.Audio.Music.mute);

        Assert.Contains("TextFX: OFF", game.Do("click FX"));
        Assert.True(Global.Audio.Effects.mute);
        Assert.Contains("AllowSoundFX=0", File.ReadAllText(game.Prefs));
        // With effects off the Logout click plays no sound.
        Assert.DoesNotContain("sound", game.Do("click Logout"));
        Assert.Contains("TextLogout: DISCONNECTED", game.Screen);
        Assert.Contains("TextFX: ON", game.Do("click FX"));
        Assert.False(Global.Audio.Effects.mute);
        Assert.Contains("sound FX_GUI_Button", game.Do("click Logout"));

        Assert.StartsWith("== Start", game.Do("click Back"));
    }

    [Fact]
    public void LeaderboardsAndAchievementsNeedGooglePlayAndLikeAndRateOpenTheirPages()
    {
        using Game game = new Game();

        Assert.Contains("Google Play leaderboards: not signed in", game.Do("click Leaderboard"));
        Assert.Contains("Google Play achievements: not signed in", game.Do("click Achievements"));
        Assert.Contains("open https://www.facebook.com/RalrelioStudios", game.Do("click Like"));
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.upwarestudios.ixsafen006", game.Do("click Rate"));
        Assert.StartsWith("== Start", game.Screen);
    }

    [Fact]
    public void EndRetriesTheSameModeOrGoesBackToModes()
    {
        using Game game = new Game("M01_BestScore=1000\n");
        // A saved best of 1000 skips the tutorial.
        game.Do("click Play", "click Play3");

        // A popup still running as the game ends leaves the pause off.
        game.Lowest();

        // Waits 0.02 s at a time, two seconds at most, until the lowest hexagon is at world height
        // -4 or below.
        for (int i = 0; i < 100 && Game.LowestHexagon().transform.position.y > -4f; i++)
        {
            game.Do("wait 0.02");
        }

        M03_GameManager.ComboMultiplier = 9;
        game.Hit();
        game.Miss();
        game.Miss();
        Assert.DoesNotContain("[Pause]", game.Do("wait 1.5"));

        // Six seconds for the game to end.
        game.Do("wait 6");
        Assert.StartsWith("== End", game.Screen);

        Assert.StartsWith("== Game (mode 3)", game.Do("click Retry"));
        Assert.True(M03_GameManager.IsPlaying);
        // Retry starts the same mode again from a score of zero.
        Assert.Equal(0, M03_GameManager.CurrentScore);

        game.Do("wait 6");
        Assert.StartsWith("== End", game.Screen);
        Assert.StartsWith("== Modes", game.Do("click Back"));
    }

    [Fact]
    public void PauseStopsTheGameAndRetriesOrGoesHome()
    {
        using Game game = new Game("M01_BestScore=1000\n");
        game.Do("click Play", "click Play1");
        game.Hit();
        Assert.True(M01_GameManager.CurrentScore > 0);

        Assert.StartsWith("== Pause", game.Do("click Pause"));
        Assert.False(M01_GameManager.IsPlaying);
        // While paused, time passing ends nothing.
        Assert.StartsWith("== Pause", game.Do("wait 5"));

        Assert.StartsWith("== Game (mode 1)", game.Do("click Retry"));
        Assert.True(M01_GameManager.IsPlaying);
        Assert.Equal(0, M01_GameManager.CurrentScore);

        game.Do("click Pause");
        Assert.StartsWith("== Modes", game.Do("click Home"));
    }

    [Fact]
    public void BestScoresAndOptionsSurviveARestart()
    {
        using Game game = new Game("M01_BestScore=1000\n");
        game.Do("click Play", "click Play2");

        for (int i = 0; i < 3; i++)
        {
            game.Hit();
        }

        int score = M02_GameManager.CurrentScore;
        // Ten idle seconds end the game and save its best; music is then switched off.
        game.Do("wait 10", "click Options", "click Music");
        Assert.True(score > 0);

        // A new player reads back the same prefs file.
        game.Restart();

        // The saved best is read from the file by a fresh configuration.
        Assert.Equal(score, new Configuration().M02_BestScore);
        Assert.True(Global.Audio.Music.mute);
        Assert.Contains("TextBestScore_Mode02: " + score.ToString("#,##0"), game.Do("click Play"));
        Assert.Contains("TextMusic: OFF", game.Do("esc", "click Options"));
    }
}
