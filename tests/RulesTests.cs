using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The rules the modes rest on, each group in one test.
public class RulesTests
{
    [Fact]
    public void EachGameManagerClearsTheRightCombinationAndNotOneWithAnExtraButton()
    {
        // Mode 0 is the tutorial: with no prefs, Play1 leads to it, as there is no Play0;
        // elsewhere a best of 1000 skips it.
        for (int mode = 0; mode <= 4; mode++)
        {
            using Game game = new Game(mode == 0 ? null : "M01_BestScore=1000\n");
            game.Do("click Play", "click Play" + Math.Max(mode, 1));
            game.Lowest();
            List<GameObject> lowest = LowestOfEachLane();

            // The misses raise the death line; with its trigger off no crossing ends the game meanwhile.
            Player.Shown<BoxCollider2D>().Single(box => box.isTrigger).enabled = false;

            foreach (GameObject hexagon in lowest)
            {
                MonoBehaviour script = hexagon.GetComponent<MonoBehaviour>();
                FieldInfo type = script.GetType().GetField("Type");
                // Each mode has its own type enum, so the value is parsed into the field's type;
                // Red_O needs x for Red and v for Circle.
                type.SetValue(script, Enum.Parse(type.FieldType, "Red_O"));
            }

            // Mode 2 holds a press a quarter second for each lane's two-part hexagon.
            Assert.Contains("sound FX_GAME_Error", game.Do("x v c", mode == 2 ? "wait 0.5" : "wait 0.3"));
            // An extra button (c, Blue) clears nothing: the same hexagons stay lowest.
            Assert.Equal(lowest, LowestOfEachLane());

            // Exactly Red and Circle clears the lowest of every lane.
            string cleared = game.Do("x v", "wait 0.3");
            Assert.Contains("sound FX_GAME_Crystal01", cleared);
            Assert.DoesNotContain("sound FX_GAME_Error", cleared);
            Assert.Empty(lowest.Intersect(LowestOfEachLane()));
        }
    }

    [Fact]
    public void BonusLevelsLoseNothingOnACrossingAndGiveABombOrPointsFor25Hits()
    {
        using Game game = new Game("M02_BestScore=1000\n");
        // A saved best of 1000 sends mode 1 straight to play.
        game.Do("click Play", "click Play1");

        for (int level = 1; level <= 2; level++)
        {
            // Setting the hits to the next goal forces a level-up; after two the level is a bonus
            // one.
            M01_GameManager.CurrentHits = M01_GameManager.NextHits;

            // The bonus counter stays hidden while the level changes.
            Assert.DoesNotContain("TextBonusHits", game.Do("wait 0.5"));
            game.Do("wait 1.5");
        }

        Assert.Equal(LevelType.Bonus, M01_Levels.Current.Type);
        Assert.DoesNotContain("[Cross]", game.Screen);
        int hits = M01_GameManager.CurrentHits;
        // Three seconds of crossings on a bonus level end nothing, and the hits still rise.
        string crossings = game.Do("wait 3");
        Assert.StartsWith("== Game (mode 1)", game.Screen);
        Assert.DoesNotContain("sound FX_GAME_Defeat", crossings);
        Assert.True(M01_GameManager.CurrentHits > hits);

        // At 24 the next hit is the 25th.
        M01_GameManager.BonusHits = 24;
        game.Hit();
        Assert.Equal(2, M01_GameManager.Bombs);
        Assert.Contains("TextBonusHits: !! NEW BOMB !!", game.Screen);

        // Reset so a second award can happen; with three bombs the 25th hit gives 30,000 points
        // and the count stays at three.
        M01_GameManager.IsBombAchieved = false;
        M01_GameManager.BonusHits = 24;
        M01_GameManager.Bombs = 3;
        int score = M01_GameManager.CurrentScore;
        game.Hit();
        Assert.Equal(3, M01_GameManager.Bombs);
        // At least, since the hit itself also scores.
        Assert.True(M01_GameManager.CurrentScore >= score + 30000);
        Assert.Contains("TextBonusHits: + 30,000 POINTS", game.Screen);

        // The background ends on the bonus colour, though the last level's fade had not ended when this one began.
        M02_Background background = Player.Shown<M02_Background>().Single();
        game.Do("wait 5");
        Assert.Equal(background.Colors[0], background.Background.color);
    }

    [Fact]
    public void ABombClearsWhatIsOnTheScreenThenPlayGoesOnAtTheSpeedOfTheLevelReached()
    {
        using Game game = new Game("M02_BestScore=1000\n");
        game.Do("click Play", "click Play1");

        // With the death line's trigger off no crossing ends the game meanwhile.
        Player.Shown<BoxCollider2D>().Single(box => box.isTrigger).enabled = false;

        // A level reached while the bomb clears sets the speed that play goes on at.
        M01_GameManager.CurrentLevel = 70;
        // The bomb is clicked once hexagons have come, and the level-up below falls while it
        // clears.
        game.Do("wait 2", "click Bomb", "wait 0.1");
        M01_GameManager.CurrentHits = M01_GameManager.NextHits;
        game.Do("wait 3");
        // The forced level-up takes level 70 to 71.
        Assert.Equal(71, M01_GameManager.CurrentLevel);
        Assert.Equal(M01_Levels.Current.Speed, M01_Generator.Speed);

        // At that speed the next bomb clears what is on the screen, and no hexagon comes while it clears.
        M01_GameManager.Bombs = 1;
        // Two seconds for hexagons to come at the new speed.
        game.Do("wait 2");
        int onScreen = M01_Generator.Hexagons.Count;
        string cleared = game.Do("click Bomb", "wait 3");
        // One crystal sound for each hexagon on screen, counted line by line.
        Assert.Equal(onScreen, cleared.Split('\n').Count(line => line.Trim() == "sound FX_GAME_Crystal01"));
    }

    [Fact]
    public void Mode4OffersOnlyHexagonsItsButtonsClearAndChangesTheButtonsAtALevelUp()
    {
        using Game game = new Game("M01_BestScore=1000\n");
        game.Do("click Play", "click Play4");
        Assert.Contains("[Button1 Cross] [Button2 Red] [Button3 Blue] [Button4 Circle]", game.Screen);

        string[] before = null;

        for (int level = 0; level <= 2; level++)
        {
            if (level > 0)
            {
                // Forced level-up; two seconds let the buttons change.
                M04_GameManager.CurrentHits = M04_GameManager.NextHits;
                game.Do("wait 2");
            }

            string[] buttons = Player.Shown<M04_GameButton>().Select(b => b.Type.ToString()).ToArray();
            Assert.Equal(4, buttons.Distinct().Count());
            // Each level's first button differs from the last level's; at level 0 there is nothing
            // before to compare.
            Assert.NotEqual(before?[0], buttons[0]);
            before = buttons;

            for (int i = 0; i < 12; i++)
            {
                foreach (string type in Player.Hexagons().Select(h => h.Key))
                {
                    // Every hexagon needs only buttons that are shown.
                    Assert.Subset(new HashSet<string>(buttons), new HashSet<string>(Game.ButtonsFor(type)));
                }

                game.Hit();
            }
        }

        Assert.Equal(LevelType.Complex01, M04_Levels.Current.Type);

        // Two-colour hexagons come whenever both colours are on the buttons, whichever buttons hold them.
        M04_GameButton[] gameButtons = Player.Shown<M04_GameButton>().ToArray();
        M04_GameButtonType[] types = { M04_GameButtonType.Circle, M04_GameButtonType.Blue, M04_GameButtonType.Yellow, M04_GameButtonType.Red };

        for (int i = 0; i < 4; i++)
        {
            gameButtons[i].Type = types[i];
        }

        M04_Generator generator = Player.Shown<M04_Generator>().Single();
        // The private handler is called directly, so the generator takes the new buttons without a
        // level-up.
        typeof(M04_Generator).GetMethod("M04_GameButtons_OnChanged", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(generator, null);

        for (int i = 0; i < 300; i++)
        {
            generator.Generate();
        }

        string[] drawn = Player.Hexagons().Select(h => h.Key).ToArray();
        // All three two-colour types are among the 300 drawn.
        Assert.Subset(new HashSet<string>(drawn), new HashSet<string> { "Purple", "Green", "Orange" });

        // Orange has no circle, so a hexagon with one may follow it.
        Assert.Contains(drawn.Zip(drawn.Skip(1), (last, next) => last + " " + next), pair => pair.StartsWith("Orange ") && pair.EndsWith("O"));
    }

    [Fact]
    public void SimpleLevelsDrawAnyTypeButTheLastOne()
    {
        foreach (int mode in new[] { 1, 3 })
        {
            using Game game = new Game("M02_BestScore=1000\n");
            game.Do("click Play", "click Play" + mode);
            // Only hexagons drawn from here on are checked.
            int first = Player.Hexagons().Count();

            for (int i = 0; i < 30; i++)
            {
                if (mode == 1)
                {
                    Player.Shown<M01_Generator>().Single().Generate();
                }
                else
                {
                    Player.Shown<M03_Generator>().Single().Generate();
                }
            }

            string[] types = Player.Hexagons().Skip(first).Select(h => h.Key).ToArray();
            // No type twice in a row.
            Assert.All(types.Skip(1).Zip(types), pair => Assert.NotEqual(pair.First, pair.Second));
            // Some pair has no Red, so the draws do not just alternate with Red.
            Assert.Contains(types.Skip(1).Zip(types), pair => pair.First != "Red" && pair.Second != "Red");
        }
    }

    [Fact]
    public void TheDeathLineRisesOnAMissFallsOnAHitAndStaysWithinItsLimits()
    {
        using Game game = new Game("M02_BestScore=1000\n");
        game.Do("click Play", "click Play1");
        M01_DeathLine deathLine = Player.Shown<M01_DeathLine>().Single();
        // The line starts at -7.
        Assert.Equal(-7f, deathLine.transform.localPosition.y);

        // Without hexagons only the line's own rules act.
        Player.Shown<M01_Generator>().Single().gameObject.SetActive(false);
        // The list is static and keeps the hexagons already drawn after the generator stops.
        M01_Generator.Hexagons.Clear();

        deathLine.Right();
        game.Do("wait 0.5");
        Assert.Equal(-7f, deathLine.transform.localPosition.y);

        // A miss with no hexagons raises the line one unit, to about -6.
        Assert.Contains("sound FX_GAME_Error", game.Do("z", "wait 0.3"));
        Assert.InRange(deathLine.transform.localPosition.y, -6.1f, -5.9f);

        deathLine.Right();
        game.Do("wait 0.5");
        Assert.Equal(-7f, deathLine.transform.localPosition.y);

        // Ten misses would reach +3, but the line stops at 0.
        for (int i = 0; i < 10; i++)
        {
            game.Do("z", "wait 0.3");
            Assert.InRange(deathLine.transform.localPosition.y, -7f, 0f);
        }

        Assert.Equal(0f, deathLine.transform.localPosition.y);
    }

    private static List<GameObject> LowestOfEachLane()
    {
        if (ModeSelector.CurrentMode == 2)
        {
            // Take(1) gives nothing for a lane with no hexagon.
            return M02_Generator.Left.Hexagons.Take(1).Concat(M02_Generator.Right.Hexagons.Take(1)).ToList();
        }

        return new List<GameObject> { Game.LowestHexagon() };
    }
}
