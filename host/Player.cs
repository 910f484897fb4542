/*
 * Lets a text console play the game. The constructor resets the engine, routes its output, builds
 * the scene and runs one step; each Command then applies a click, key presses or a wait, runs
 * frames and returns Screen. Screen lists the GUI screen, shown non-empty texts, usable buttons
 * and, in a game, hexagon heights, then appends and clears what the shared output collected. Shown
 * and Walk search the scene tree depth-first from each root.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// Does the Unity player's part: builds the scene, runs frames, takes keys and clicks, and prints what the screen shows.
public class Player
{
    /// <summary>
    /// Seconds run after every command but wait; at the engine's 0.02 s frames that is 10 frames.
    /// </summary>
    public const float STEP = 0.2f;

    /// <summary>
    /// Only these words count as keys; a line with any other word falls through to the help text.
    /// </summary>
    private static readonly Dictionary<string, KeyCode> Keys = new Dictionary<string, KeyCode>
    {
        { "z", KeyCode.Z }, { "x", KeyCode.X }, { "c", KeyCode.C }, { "v", KeyCode.V }, { "esc", KeyCode.Escape }
    };

    /// <summary>
    /// Receives whatever goes to Engine.Output, such as Debug.Log lines and this class's messages,
    /// until Screen prints and clears it.
    /// </summary>
    private readonly StringWriter output = new StringWriter();

    public Player(string prefsFile = null)
    {
        // Invariant culture keeps number parsing and the "0.0" heights on a decimal point whatever
        // the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Reset comes first: it destroys any earlier scene and clears assets, input, coroutines
        // and the frame count, so each Player starts from frame zero.
        Engine.Reset();
        Engine.PrefsFile = prefsFile ?? Engine.PrefsFile;
        Engine.Output = output;
        Scene.Build();
        // One step before any command, so the first Start and Update calls have run when Screen is
        // first asked for.
        Engine.Run(STEP);
    }

    public string Command(string line)
    {
        // Lower-cased and split on runs of spaces, so "  Z  X " gives z and x. An empty line gives
        // no words; All is true for zero words, so it presses nothing and just runs a step.
        string[] words = line.Trim().ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float seconds = STEP;

        if (words.Length == 2 && words[0] == "click")
        {
            // Names match case-insensitively among shown, enabled, interactable buttons only; the
            // first in walk order wins.
            Button button = Buttons().FirstOrDefault(b => b.name.ToLowerInvariant() == words[1]);

            if (button != null)
            {
                button.onClick.Invoke();
            }
            else
            {
                output.WriteLine("no button " + words[1] + " here");
            }
        }
        else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float wait))
        {
            // Any parsed number is taken, but Run still runs at least one frame, so wait 0 or a
            // negative wait acts as one 0.02 s frame; wait 0.5 runs 25.
            seconds = wait;
        }
        else if (words.All(Keys.ContainsKey))
        {
            foreach (string word in words)
            {
                // All keys are queued before any frame runs, so they read as down in the same
                // frame.
                Engine.PressKey(Keys[word]);
            }
        }
        else
        {
            output.WriteLine("commands: z x c v esc (keys, several at once) | click NAME | wait SECONDS | quit");
        }

        Engine.Run(seconds);
        return Screen();
    }

    public string Screen()
    {
        StringBuilder screen = new StringBuilder("== " + GUIManager.CurrentScreen);

        if (GUIManager.CurrentScreen == GUIScreenType.Game)
        {
            screen.Append(" (mode " + ModeSelector.CurrentMode + ")");
        }

        screen.AppendLine();

        foreach (TextMeshProUGUI text in Shown<TextMeshProUGUI>().Where(t => t.text != string.Empty))
        {
            screen.AppendLine(text.name + ": " + text.text);
        }

        // One bracket per usable button; a button carrying M04_GameButton also shows that script's
        // Type after its name.
        screen.AppendLine(string.Join(" ", Buttons().Select(b => "[" + b.name + (b.GetComponent<M04_GameButton>() is M04_GameButton curse ? " " + curse.Type : "") + "]")));

        if (GUIManager.CurrentScreen == GUIScreenType.Game)
        {
            // Lowest first, so the hexagon nearest the bottom leads; heights print with one
            // decimal.
            screen.AppendLine("Hexagons: " + string.Join(", ", Hexagons().OrderBy(h => h.Value).Select(h => h.Key + " " + h.Value.ToString("0.0"))));
        }

        // Messages go last, then the writer is emptied so each prints once.
        screen.Append(output);
        output.GetStringBuilder().Clear();
        return screen.ToString();
    }

    public static IEnumerable<Button> Buttons()
    {
        return Shown<Button>().Where(b => b.enabled && b.interactable);
    }

    public static IEnumerable<T> Shown<T>() where T : Component
    {
        // Each active object gives at most one T, the one GetComponent returns; objects under an
        // inactive parent are skipped, as their activeInHierarchy is false.
        return Engine.Roots.SelectMany(Walk).Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null);
    }

    private static IEnumerable<GameObject> Walk(GameObject gameObject)
    {
        yield return gameObject;

        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            foreach (GameObject child in Walk(gameObject.transform.GetChild(i).gameObject))
            {
                yield return child;
            }
        }
    }

    // The hexagons still in play in the current mode, with their type and height.
    public static IEnumerable<KeyValuePair<string, float>> Hexagons()
    {
        // 0 to 3 read their own generator; any other mode number reads mode 4's.
        switch (ModeSelector.CurrentMode)
        {
            case 0: return M00_Generator.Hexagons.Select(h => Hexagon(h.GetComponent<M00_Hexagon>().Type, h));
            case 1: return M01_Generator.Hexagons.Select(h => Hexagon(h.GetComponent<M01_Hexagon>().Type, h));
            // Mode 2 lists the left generator's hexagons, then the right's, each labelled with its
            // side.
            case 2: return M02_Generator.Left.Hexagons.Concat(M02_Generator.Right.Hexagons).Select(h => Hexagon((h.GetComponent<M02_Hexagon>().IsLeft ? "Left " : "Right ") + h.GetComponent<M02_Hexagon>().Type, h));
            case 3: return M03_Generator.Hexagons.Select(h => Hexagon(h.GetComponent<M03_Hexagon>().Type, h));
            default: return M04_Generator.Hexagons.Select(h => Hexagon(h.GetComponent<M04_Hexagon>().Type, h));
        }
    }

    private static KeyValuePair<string, float> Hexagon(object type, GameObject hexagon)
    {
        return new KeyValuePair<string, float>(type.ToString(), hexagon.transform.position.y);
    }
}
