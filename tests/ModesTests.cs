using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

// One short test a job of the game modes.
public class ModesTests
{
    [Fact]
    public void TutorialModeGoesThroughItsStepsTheBombAndTheCountdownThenPlaysTheChosenMode()
    {
        using Game game = new Game();
        // With no saved best score, Play4 leads to the tutorial, mode 0, first.
        game.Do("click Play", "click Play4");
        StringBuilder seen = new StringBuilder();

        // At most 30 turns, so a step that never ends fails the assertion instead of hanging.
        for (int i = 0; i < 30 && M00_GameManager.CurrentStep < 6; i++)
        {
            string lowest = game.Lowest();
            seen.Append(M00_GameManager.CurrentStep + ":" + lowest + " ");

            // A key pressed as the first step ends is not held down into the next.
            game.Do(game.KeysFor(lowest), i == 0 ? "c" : "wait 0", "wait 0.3");
        }

        // Step 5 goes on through several types before the bomb.
        Assert.StartsWith("1:Grey_X 2:Red 3:Blue 4:Grey_O 5:Red_O 5:Blue_X 5:Grey_XO 5:Purple", seen.ToString());
        Assert.Contains("TextNotification: USE THE BOMB", game.Screen);
        Assert.DoesNotContain("[Cross]", game.Screen);

        for (int i = 0; i < 10 && M00_GameManager.CurrentStep < 7; i++)
        {
            // Up to ten rounds, until the bomb has moved the tutorial to step 7.
            game.Do("wait 1.5", "click Bomb", "wait 1");
        }

        Assert.Contains("TextTutorial: READY", game.Screen);
        // Do returns every screen, so the countdown's order shows in the joined text.
        string countdown = game.Do("wait 1", "wait 1", "wait 1", "wait 1");
        Assert.True(countdown.IndexOf("TextNotification: 3") < countdown.IndexOf("TextNotification: 2"));
        Assert.Contains("TextNotification: 1", countdown);
        Assert.StartsWith("== Game (mode 0)", game.Screen);
        Assert.StartsWith("== Game (mode 4)", game.Do("wait 2"));
        Assert.True(M04_GameManager.IsPlaying);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void ModeScoresMissesLevelsUpAndEndsWithTheSavedBest(int mode)
    {
        using Game game = new Game("M0" + (mode % 4 + 1) + "_BestScore=1000\n");
        game.Do("click Play", "click Play" + mode);
        Assert.StartsWith("== Game (mode " + mode + ")", game.Screen);

        Assert.Contains("sound FX_GAME_Crystal01", game.Hit());
        Assert.Contains("TextCurrentHits: 1", game.Screen);
        Assert.Contains("TextCombo: X1", game.Screen);

        // A miss a unit below the end of the fast fall: the risen line stays below the hexagon.
        game.Lowest();

        // Steps 0.02 s, two seconds at most, until the hexagon is at local height -6.2 or below.
        for (int i = 0; i < 100 && Game.LowestHexagon().transform.localPosition.y > -6.2f; i++)
        {
            game.Do("wait 0.02");
        }

        string missed = game.Miss() + game.Do("wait 0.5");
        Assert.Contains("sound FX_GAME_Error", missed);
        Assert.DoesNotContain("sound FX_GAME_Defeat", missed);
        Assert.Contains("TextCurrentHits: 0", game.Screen);
        Assert.Contains("TextCombo: X0", game.Screen);

        StringBuilder played = new StringBuilder();

        // At most 60 hits while waiting for the level-up sound.
        for (int i = 0; i < 60 && !played.ToString().Contains("sound FX_GAME_LevelUP"); i++)
        {
            played.Append(game.Hit());
        }

        // The level popup; a combo popup that ends meanwhile hides it, as in the game, but its text stays.
        Assert.Equal("LEVEL 2", Game.PopUp().text);

        // The combo grows and shrinks in its own plane only.
        Assert.Equal(1f, Player.Shown<MonoBehaviour>().Single(part => part.GetType().Name == "M0" + mode + "_ComboAnimation").transform.localScale.z);

        // The background fades from its own colour to the level's, not from a clear black.
        foreach (SpriteRenderer background in Player.Shown<M02_Background>().Select(b => b.Background).Concat(Player.Shown<M03_Background>().Select(b => b.Background)))
        {
            Assert.True(background.color.a > 0.9f);
        }

        // Twenty idle seconds let the hexagons cross and end the game.
        game.Do("wait 20");
        int score = Score(mode);
        Assert.StartsWith("== End", game.Screen);
        // "#,##0" writes the score as the screens do, 2500 as "2,500".
        Assert.Contains("CurrentScore: " + score.ToString("#,##0"), game.Screen);
        Assert.Contains("TextBestScore: " + score.ToString("#,##0"), game.Screen);
        Assert.Contains("M0" + mode + "_BestScore=" + score, File.ReadAllText(game.Prefs));
    }

    private static int Score(int mode)
    {
        switch (mode)
        {
            case 1: return M01_GameManager.CurrentScore;
            case 2: return M02_GameManager.CurrentScore;
            case 3: return M03_GameManager.CurrentScore;
            default: return M04_GameManager.CurrentScore;
        }
    }
}
