using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// A freshly built scene, as the host builds it, with saved prefs in a file of the test's own; played with the console's commands.
public sealed class Game : IDisposable
{
    /// <summary>
    /// A new file per game, so saved prefs never carry from one test to another; the tests also
    /// share static state, hence no parallel runs.
    /// </summary>
    public readonly string Prefs = Path.Combine(Path.GetTempPath(), "hexagon-test-" + Guid.NewGuid().ToString("N") + ".txt");

    public Player Player;

    public Game(string savedPrefs = null)
    {
        // With null no file is written, and the game starts with no saved prefs.
        if (savedPrefs != null)
        {
            File.WriteAllText(Prefs, savedPrefs);
        }

        Restart();
    }

    public string Screen { get; private set; }

    public void Restart()
    {
        // A new player on the same prefs file, so whatever the last one saved is read back.
        Player = new Player(Prefs);
        Screen = Player.Screen();
    }

    // Runs each command; returns everything printed, the last screen last.
    public string Do(params string[] commands)
    {
        StringBuilder printed = new StringBuilder();

        foreach (string command in commands)
        {
            Screen = Player.Command(command);
            printed.Append(Screen);
        }

        return printed.ToString();
    }

    public string Lowest()
    {
        // Waits at most 50 steps of 0.1, five seconds, for a hexagon to come.
        for (int i = 0; i < 50 && !Player.Hexagons().Any(); i++)
        {
            Do("wait 0.1");
        }

        // The type of the hexagon with the smallest value, or an empty string if none came in
        // time.
        return Player.Hexagons().OrderBy(h => h.Value).Select(h => h.Key).FirstOrDefault() ?? string.Empty;
    }

    // The buttons a hexagon of this type needs: its colours and its symbols.
    public static IEnumerable<string> ButtonsFor(string type)
    {
        // The lane prefix before the space is dropped: "Purple_XO" gives Red, Blue, Cross, Circle;
        // "Bonus_Red" gives Red, with no symbols.
        string[] parts = type.Split(' ').Last().Split('_');
        bool bonus = parts[0] == "Bonus";
        string symbols = bonus || parts.Length == 1 ? string.Empty : parts[1];
        Dictionary<string, string[]> colours = new Dictionary<string, string[]>
        {
            { "Grey", new string[0] }, { "Red", new[] { "Red" } }, { "Blue", new[] { "Blue" } }, { "Yellow", new[] { "Yellow" } },
            { "Purple", new[] { "Red", "Blue" } }, { "Green", new[] { "Blue", "Yellow" } }, { "Orange", new[] { "Red", "Yellow" } }
        };

        return colours[bonus ? parts[1] : parts[0]]
            .Concat(symbols.Contains("X") ? new[] { "Cross" } : new string[0])
            .Concat(symbols.Contains("O") ? new[] { "Circle" } : new string[0])
            .Concat(symbols.Contains("SQ") ? new[] { "Square" } : new string[0]);
    }

    // The key of each button: Z X C V for Cross, Red, Blue, Circle, or in mode 4 for buttons 1 to 4.
    public static string KeyFor(string button)
    {
        if (ModeSelector.CurrentMode == 4)
        {
            M04_GameButton[] buttons = Player.Shown<M04_GameButton>().ToArray();
            return "zxcv"[Array.FindIndex(buttons, b => b.Type.ToString() == button)].ToString();
        }

        // "Red" is at index 1, so its key is "x".
        return "zxcv"["Cross Red Blue Circle".Split(' ').ToList().IndexOf(button)].ToString();
    }

    public string KeysFor(string type)
    {
        return string.Join(" ", ButtonsFor(type).Select(KeyFor));
    }

    // The lowest hexagon's object, to look at its script.
    public static GameObject LowestHexagon()
    {
        switch (ModeSelector.CurrentMode)
        {
            case 0: return M00_Generator.Hexagons.FirstOrDefault();
            case 1: return M01_Generator.Hexagons.FirstOrDefault();
            // Mode 2 has two lanes, so the lowest is taken by world height across both.
            case 2: return M02_Generator.Left.Hexagons.Concat(M02_Generator.Right.Hexagons).OrderBy(h => h.transform.position.y).FirstOrDefault();
            case 3: return M03_Generator.Hexagons.FirstOrDefault();
            default: return M04_Generator.Hexagons.FirstOrDefault();
        }
    }

    // A key that clears none of the lowest hexagons of each lane.
    public string Miss()
    {
        // Types are grouped by the lane prefix before a space; types with none form a single lane.
        IEnumerable<string> lowest = Player.Hexagons().OrderBy(h => h.Value).Select(h => h.Key).GroupBy(type => type.Contains(' ') ? type.Split(' ')[0] : string.Empty).Select(lane => lane.First());
        string needed = string.Concat(lowest.Select(KeysFor));
        return Do("zxcv".First(key => !needed.Contains(key)).ToString(), "wait 0.1");
    }

    // Clears the lowest hexagon with its keys, and lets the buttons come back up, as some modes hold them a quarter second.
    public string Hit()
    {
        return Do(KeysFor(Lowest()), "wait 0.1");
    }

    // The popup text of the current mode's game screen, shown or not.
    public static TextMeshProUGUI PopUp()
    {
        MonoBehaviour screen = Player.Shown<MonoBehaviour>().First(part => part.GetType().Name == "M0" + ModeSelector.CurrentMode + "_GameScreen");
        // Each mode has its own screen class, so the field is read by name.
        return ((GameObject)screen.GetType().GetField("PopUpText").GetValue(screen)).GetComponent<TextMeshProUGUI>();
    }

    public void Dispose()
    {
        // Lets pending button presses end first: the game managers keep them in static flags.
        Engine.Run(1f);
        Engine.Reset();
        File.Delete(Prefs);
    }
}
