/*
 * Builds the game's scene tree in code under one root kept inactive until the end, so the engine
 * wakes scripts only once every field is set and every button wired. Placeholder hexagon prefabs
 * and sound clips are registered first; then come the global audio object, the fader, and one
 * Canvas child per GUI screen, stored at its GUIScreenType index in the array GUIManager receives.
 * Mode0 to Mode4 build the game modes under the Game screen from shared helpers. Fields scripts
 * read are set by reflection, one by one with Set or in bulk by Fill.
 */
using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Builds in code the objects the game's Unity scene would hold, sets the fields its scripts read and wires its buttons.
public static class Scene
{
    /// <summary>
    /// Each name becomes a prefab registered at Prefabs/HEX/HEX_ plus the name, e.g. Blue at
    /// Prefabs/HEX/HEX_Blue.
    /// </summary>
    private static readonly string[] HexagonPrefabs =
    {
        "Blue", "Red", "Yellow", "Grey_O", "Grey_X", "Grey_SQ", "Grey_XO", "Grey_XSQ", "Grey_OSQ",
        "Blue_O", "Blue_X", "Blue_SQ", "Red_O", "Red_X", "Red_SQ", "Yellow_O", "Yellow_X", "Yellow_SQ",
        "Purple", "Green", "Orange", "Blue_Bonus", "Red_Bonus"
    };

    /// <summary>
    /// Parallel to ButtonTypes: entry i gives a game button's name and type, and i + 1 its Index.
    /// The order is not the enum's, so Circle gets Index 4 though its enum value is 1.
    /// </summary>
    private static readonly string[] ButtonNames = { "Cross", "Red", "Blue", "Circle" };
    private static readonly GameButtonType[] ButtonTypes = { GameButtonType.Cross, GameButtonType.Red, GameButtonType.Blue, GameButtonType.Circle };

    public static void Build()
    {
        RegisterAssets();

        GameObject scene = new GameObject("Scene");
        scene.SetActive(false);

        GameObject global = Child(scene, "Global");
        global.AddComponent<Global>();
        // Global and AudioManager share an object because Global.Awake finds the manager with
        // GetComponent; with the root inactive, both are in place before it wakes.
        AudioManager audio = global.AddComponent<AudioManager>();
        audio.Music = Part<AudioSource>(global, "Music");
        audio.Effects = Part<AudioSource>(global, "Effects");
        global.AddComponent<SocialShareManager>();

        Fader fader = Part<Fader>(scene, "Fader");
        fader.Curtain = Part<Image>(fader.gameObject, "Curtain", false);
        // Fully transparent black, so the curtain starts invisible.
        fader.Curtain.color = new Color(0f, 0f, 0f, 0f);

        GameObject canvas = Child(scene, "Canvas");
        // One slot per GUIScreenType value, filled below at the value's int index.
        GameObject[] screens = new GameObject[Enum.GetValues(typeof(GUIScreenType)).Length];

        StartScreen start = Part<StartScreen>(canvas, "Start", false);
        screens[(int)GUIScreenType.Start] = start.gameObject;
        Fill(start);
        Click(start, "Play", start.OnButtonPlay);
        Click(start, "Options", start.OnButtonOptions);
        Click(start, "Leaderboard", start.OnButtonLeaderboard);
        Click(start, "Achievements", start.OnButtonAchievements);
        Click(start, "Like", start.OnButtonLike);
        Click(start, "Rate", start.OnButtonRate);

        ModesScreen modes = Part<ModesScreen>(canvas, "Modes", false);
        screens[(int)GUIScreenType.Modes] = modes.gameObject;
        Fill(modes);

        for (int i = 1; i <= 4; i++)
        {
            // Copied per pass: the lambdas would otherwise all share i, which ends at 5, so every
            // Play and Tutorial button would pass 5.
            int mode = i;
            Click(modes, "Play" + mode, () => modes.OnButtonPlay(mode));
            Click(modes, "Tutorial" + mode, () => modes.OnButtonTutorial(mode));
        }

        OptionsScreen options = Part<OptionsScreen>(canvas, "Options", false);
        screens[(int)GUIScreenType.Options] = options.gameObject;
        Fill(options);
        options.TextLogout.text = "LOGOUT";
        Click(options, "Music", options.OnButtonMusic);
        Click(options, "FX", options.OnButtonFX);
        Click(options, "Logout", options.OnButtonLogout_GooglePlay);
        Click(options, "Back", options.OnButtonBack);

        // The tutorial screen is a bare object; its TutorialScreen script sits on the Slides
        // child, while Next is a button on the screen itself calling the slides' OnClickScreen.
        GameObject tutorial = Child(canvas, "Tutorial", false);
        screens[(int)GUIScreenType.Tutorial] = tutorial;
        TutorialScreen slides = Part<TutorialScreen>(tutorial, "Slides");

        for (int mode = 0; mode < 5; mode++)
        {
            // Five groups, Mode0 to Mode4, each with three slides, all created inactive.
            GameObject group = Child(slides.gameObject, "Mode" + mode, false);

            for (int slide = 1; slide <= 3; slide++)
            {
                Child(group, "Slide" + slide, false);
            }
        }

        Fill(slides);
        Click(tutorial, "Next", slides.OnClickScreen);

        ModeSelector selector = Part<ModeSelector>(canvas, "Game", false);
        screens[(int)GUIScreenType.Game] = selector.gameObject;
        // Array index equals mode number, Mode0 at 0 to Mode4 at 4.
        selector.Modes = new[] { Mode0(selector), Mode1(selector), Mode2(selector), Mode3(selector), Mode4(selector) };

        PauseScreen pause = Part<PauseScreen>(canvas, "Pause", false);
        screens[(int)GUIScreenType.Pause] = pause.gameObject;
        Click(pause, "Retry", pause.OnButtonRetry);
        Click(pause, "Home", pause.OnButtonHome);

        EndGameScreen end = Part<EndGameScreen>(canvas, "End", false);
        screens[(int)GUIScreenType.End] = end.gameObject;
        Fill(end);
        Click(end, "Retry", end.OnButtonRetry);
        Click(end, "Back", end.OnButtonBack);
        Click(end, "Options", end.OnButtonOptions);

        ExitScreen exit = Part<ExitScreen>(canvas, "Exit", false);
        screens[(int)GUIScreenType.Exit] = exit.gameObject;
        exit.StartScreen = start.gameObject;
        Click(exit, "No", exit.OnButtonNo);
        Click(exit, "Yes", exit.OnButtonYes);

        // Added once every screen slot is filled.
        canvas.AddComponent<GUIManager>().Screens = screens;

        // Activating the root is what lets the engine wake the scripts of every active object, all
        // in one pass.
        scene.SetActive(true);
    }

    private static void RegisterAssets()
    {
        foreach (string name in HexagonPrefabs)
        {
            GameObject prefab = new GameObject("HEX_" + name);
            prefab.tag = "Hexagon";
            // A thin box: a hexagon crosses when it reaches the death line; no frame's step can jump over it.
            prefab.AddComponent<BoxCollider2D>().size = new Vector2(1.4f, 0.2f);
            Part<SpriteRenderer>(prefab, "Content");
            Part<ParticleSystem>(prefab, "Particles");
            // RegisterAsset takes the prefab and its children out of the engine's object list, so
            // the prefab itself gets no Update or trigger calls and is not walked with the scene.
            Engine.RegisterAsset("Prefabs/HEX/" + prefab.name, prefab);
        }

        foreach (AudioManager.Sounds sound in Enum.GetValues(typeof(AudioManager.Sounds)))
        {
            // One empty clip per Sounds value at the path AudioManager.Load builds, e.g.
            // FX_GAME_Bomb at Sounds/FX_GAME_Bomb.
            Engine.RegisterAsset("Sounds/" + sound, new AudioClip { name = sound.ToString() });
        }
    }

    private static GameObject Mode0(ModeSelector selector)
    {
        // Every mode starts inactive under the Game screen.
        GameObject mode = Child(selector.gameObject, "Mode0", false);

        GameObject generator = Part<M00_Generator>(mode, "Generator").gameObject;
        // Three lanes 1.6 apart: x at -1.6, 0 and 1.6.
        Rows(generator, 3, 1.6f);
        M00_NextHexagon next = Part<M00_NextHexagon>(generator, "NextHexagon");
        // Anchors for the next hexagon, as children of the generator.
        next.LTransform = Child(generator, "NextLeft").transform;
        next.RTransform = Child(generator, "NextRight").transform;

        M00_DeathLine deathLine = DeathLine<M00_DeathLine>(mode);
        GameButtons<M00_GameButton>(mode);
        Bomb<M00_ButtonBomb>(mode);
        Fill(Part<M00_GameScreen>(mode, "Screen"));

        M00_GameManager manager = Part<M00_GameManager>(mode, "GameManager");
        manager.DeathLine = deathLine;
        Fill(manager);

        return mode;
    }

    private static GameObject Mode1(ModeSelector selector)
    {
        GameObject mode = Child(selector.gameObject, "Mode1", false);

        Background(Part<M02_Background>(mode, "Background"));
        // Seven lanes 1.6 apart, from -4.8 to 4.8.
        Rows(Part<M01_Generator>(mode, "Generator").gameObject, 7, 1.6f);
        Fill(Part<M01_NextHexagon>(mode, "NextHexagon"));
        GameButtons<M01_GameButton>(mode);
        Scored<M01_DeathLine, M01_Bonus, M01_GameScreen, M01_ComboAnimation, M01_GameManager, M01_ButtonBomb>(mode);

        return mode;
    }

    private static GameObject Mode2(ModeSelector selector)
    {
        GameObject mode = Child(selector.gameObject, "Mode2", false);

        foreach (bool isLeft in new[] { true, false })
        {
            M02_Generator generator = Part<M02_Generator>(mode, isLeft ? "LeftGenerator" : "RightGenerator");
            generator.IsLeftGenerator = isLeft;
            // Set before Rows: Rows keeps this x and moves y to 5, while setting it afterwards
            // would put y back to 0. Lanes end at -3.6, -2.4, -1.2 on the left and 1.2, 2.4, 3.6
            // on the right.
            generator.transform.localPosition = new Vector3(isLeft ? -2.4f : 2.4f, 0f);
            Rows(generator.gameObject, 3, 1.2f);

            // Next-hexagon parts hang from the mode, not from their generator.
            M02_NextHexagon next = Part<M02_NextHexagon>(mode, isLeft ? "LeftNextHexagon" : "RightNextHexagon");
            next.IsLeft = isLeft;
            Fill(next);
        }

        GameButtons<M02_GameButton>(mode);
        Scored<M02_DeathLine, M02_Bonus, M02_GameScreen, M02_ComboAnimation, M02_GameManager, M02_ButtonBomb>(mode);

        return mode;
    }

    private static GameObject Mode3(ModeSelector selector)
    {
        GameObject mode = Child(selector.gameObject, "Mode3", false);

        Background(Part<M03_Background>(mode, "Background"));
        // Four lanes 1.6 apart: -2.4, -0.8, 0.8 and 2.4.
        Rows(Part<M03_Generator>(mode, "Generator").gameObject, 4, 1.6f);
        Fill(Part<M03_NextHexagon>(mode, "NextHexagon"));
        GameButtons<M03_GameButton>(mode);
        Scored<M03_DeathLine, M03_Bonus, M03_GameScreen, M03_ComboAnimation, M03_GameManager, M03_ButtonBomb>(mode);

        return mode;
    }

    private static GameObject Mode4(ModeSelector selector)
    {
        GameObject mode = Child(selector.gameObject, "Mode4", false);

        M04_GameButtons buttons = Part<M04_GameButtons>(mode, "Buttons");
        M04_GameButton[] each = new M04_GameButton[4];

        // Mode 4 makes its four buttons under one Buttons holder instead of through GameButtons,
        // so they get an Index but no Type here.
        for (int i = 0; i < 4; i++)
        {
            each[i] = GameButton<M04_GameButton>(buttons.gameObject, "Button" + (i + 1));
            each[i].Index = i + 1;
            // Each button gets four named sprites and three colours.
            each[i].Sprites = new[] { new Sprite { name = "Cross" }, new Sprite { name = "Circle" }, new Sprite { name = "Square" }, new Sprite { name = "Colour" } };
            each[i].Colors = new[] { new Color(1f, 0f, 0f), new Color(0f, 0.4f, 1f), new Color(1f, 0.9f, 0f) };
        }

        buttons.Button01 = each[0];
        buttons.Button02 = each[1];
        buttons.Button03 = each[2];
        buttons.Button04 = each[3];

        M04_Generator generator = Part<M04_Generator>(mode, "Generator");
        // The generator is handed the button holder before the scene wakes.
        generator.Buttons = buttons;
        Rows(generator.gameObject, 7, 1.6f);
        Fill(Part<M04_NextHexagon>(mode, "NextHexagon"));
        Scored<M04_DeathLine, M04_Bonus, M04_GameScreen, M04_ComboAnimation, M04_GameManager, M04_ButtonBomb>(mode);

        return mode;
    }

    // What each scored mode holds besides its lanes and buttons: the death line, bonus particles, the screen with its
    // pause button and popup, the combo animation, the game manager (after the parts that listen to it) and the bomb.
    private static void Scored<TDeathLine, TBonus, TScreen, TCombo, TManager, TBomb>(GameObject mode)
        where TDeathLine : MonoBehaviour, new()
        where TBonus : MonoBehaviour, new()
        where TScreen : MonoBehaviour, new()
        where TCombo : MonoBehaviour, new()
        where TManager : MonoBehaviour, new()
        where TBomb : MonoBehaviour, new()
    {
        // Death line first so the manager can be handed it below.
        TDeathLine deathLine = DeathLine<TDeathLine>(mode);
        Fill(Part<TBonus>(mode, "Bonus"));

        TScreen screen = Part<TScreen>(mode, "Screen");
        Button pause = Part<Button>(screen.gameObject, "Pause");
        // Wired as a lambda rather than by name with Listen; it fades out to the Pause screen.
        pause.onClick.AddListener(() => Fader.Out(GUIScreenType.Pause));
        Set(screen, "ButtonPause", pause);
        // The popup starts inactive and fully transparent; the screen's field takes its GameObject
        // rather than the text.
        TextMeshProUGUI popUp = Part<TextMeshProUGUI>(screen.gameObject, "PopUpText", false);
        popUp.color = new Color(1f, 1f, 1f, 0f);
        Set(screen, "PopUpText", popUp.gameObject);
        // Fill after the Set calls: it skips fields already set, so ButtonPause and PopUpText keep
        // the objects made here.
        Fill(screen);

        // The combo animation gets no fields set here.
        Part<TCombo>(mode, "Combo");

        TManager manager = Part<TManager>(mode, "GameManager");
        Set(manager, "DeathLine", deathLine);
        Fill(manager);

        // After the game manager, as the bomb button shows the new game's bombs when it is enabled.
        Bomb<TBomb>(mode);
    }

    private static GameObject Child(GameObject parent, string name, bool active = true)
    {
        GameObject child = new GameObject(name);
        // Set before attaching: the parent setter wakes a child whose activeInHierarchy turns
        // true, so an inactive child is not woken by the move.
        child.SetActive(active);
        child.transform.parent = parent.transform;
        return child;
    }

    private static T Part<T>(GameObject parent, string name, bool active = true) where T : Component, new()
    {
        // A new child named name holding one component T.
        return Child(parent, name, active).AddComponent<T>();
    }

    private static void Click(Component screen, string name, UnityAction onClick)
    {
        Click(screen.gameObject, name, onClick);
    }

    private static void Click(GameObject screen, string name, UnityAction onClick)
    {
        // Each call makes a new Button child of the screen; calling twice with one name gives two
        // buttons.
        Part<Button>(screen, name).onClick.AddListener(onClick);
    }

    // Gives each public field a part reads and the scene has not set yet a child named after the field.
    private static void Fill(Component part)
    {
        foreach (FieldInfo field in part.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.GetValue(part) != null)
            {
                continue;
            }

            // Only these five field types are filled; a field of any other type, such as a Button
            // or a number, is left for Set or the scripts.
            if (field.FieldType == typeof(TextMeshProUGUI))
            {
                field.SetValue(part, Part<TextMeshProUGUI>(part.gameObject, field.Name));
            }
            else if (field.FieldType == typeof(Image))
            {
                field.SetValue(part, Part<Image>(part.gameObject, field.Name));
            }
            else if (field.FieldType == typeof(ParticleSystem))
            {
                field.SetValue(part, Part<ParticleSystem>(part.gameObject, field.Name));
            }
            else if (field.FieldType == typeof(GameObject))
            {
                // A GameObject field gets a child that holds a ParticleSystem.
                field.SetValue(part, Part<ParticleSystem>(part.gameObject, field.Name).gameObject);
            }
            else if (field.FieldType == typeof(Transform))
            {
                // A Transform field gets a bare child at the part's origin.
                field.SetValue(part, Child(part.gameObject, field.Name).transform);
            }
        }
    }

    // Each generator stands 5 above its mode's origin, the death line's top limit: a hexagon's fast fall to its lane's -5 ends there.
    private static void Rows(GameObject generator, int count, float spacing)
    {
        // Keeps x, so Mode 2's ±2.4 offset survives, and sets y to 5.
        generator.transform.localPosition = new Vector3(generator.transform.localPosition.x, 5f);

        for (int i = 0; i < count; i++)
        {
            // Lanes centre on the generator: with 7 and 1.6, i = 0 gives (0 - 3) × 1.6 = -4.8 and
            // i = 6 gives 4.8.
            Child(generator, "Row" + (i + 1)).transform.localPosition = new Vector3((i - (count - 1) / 2f) * spacing, 0f);
        }
    }

    private static T DeathLine<T>(GameObject mode) where T : MonoBehaviour, new()
    {
        GameObject line = Child(mode, "DeathLine");
        BoxCollider2D box = line.AddComponent<BoxCollider2D>();
        // 20 wide, spanning every lane (at most 4.8 from a generator, 3.6 in mode 2), and 0.2
        // tall; a trigger, as the engine reports an overlap only where one collider is a trigger.
        box.size = new Vector2(20f, 0.2f);
        box.isTrigger = true;
        return line.AddComponent<T>();
    }

    // Wires a button to a method by name, as a scene's saved click listener does.
    private static void Listen(Button button, Component target, string method)
    {
        // CreateDelegate binds the named instance method on target and throws ArgumentException
        // when it cannot, e.g. if the script has no parameterless void method of that name.
        button.onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, method));
    }

    private static void Set(Component part, string field, object value)
    {
        // Public instance fields only: GetField gives null for any other name, and calling
        // SetValue on that throws a NullReferenceException.
        part.GetType().GetField(field).SetValue(part, value);
    }

    private static T GameButton<T>(GameObject parent, string name) where T : MonoBehaviour, new()
    {
        GameObject button = Child(parent, name);
        Button click = button.AddComponent<Button>();
        // Image and Particles children sit beside the script on the button's object.
        Part<Image>(button, "Image");
        Part<ParticleSystem>(button, "Particles");
        T script = button.AddComponent<T>();
        // Clicks call the script's OnClick.
        Listen(click, script, "OnClick");
        return script;
    }

    // Cross, Red, Blue and Circle, with their index 1 to 4 where the button has one.
    private static void GameButtons<T>(GameObject mode) where T : MonoBehaviour, new()
    {
        for (int i = 0; i < 4; i++)
        {
            T button = GameButton<T>(mode, ButtonNames[i]);
            // Every game button script needs a public Type field; Index is set only where the type
            // declares one, since Set would throw otherwise.
            Set(button, "Type", ButtonTypes[i]);

            if (typeof(T).GetField("Index") != null)
            {
                Set(button, "Index", i + 1);
            }
        }
    }

    private static void Bomb<T>(GameObject mode) where T : MonoBehaviour, new()
    {
        GameObject bomb = Child(mode, "Bomb");
        // Button and script share the bomb object; presses call the script's OnButtonPressed.
        Button button = bomb.AddComponent<Button>();
        T script = bomb.AddComponent<T>();
        Set(script, "ButtonBomb", button);
        Listen(button, script, "OnButtonPressed");
        Fill(script);
    }

    private static void Background(MonoBehaviour background)
    {
        SpriteRenderer sprite = background.gameObject.AddComponent<SpriteRenderer>();
        // The renderer goes on the background's own object with a dark blue start colour; Colors
        // holds four more.
        sprite.color = new Color(0.1f, 0.1f, 0.2f);
        Set(background, "Background", sprite);
        Set(background, "Colors", new[] { new Color(1f, 0.8f, 0.2f), new Color(0.2f, 0.1f, 0.3f), new Color(0.1f, 0.3f, 0.2f), new Color(0.3f, 0.1f, 0.1f) });
    }
}
