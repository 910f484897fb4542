using UnityEngine;

public enum GUIScreenType { Start, Modes, Options, Tutorial, Game, Pause, End, Exit }

public class GUIManager : MonoBehaviour
{
    public static GUIScreenType CurrentScreen;

    public GameObject[] Screens;

    private static GUIManager instance;

    private void Awake()
    {
        instance = this;
        Show(GUIScreenType.Start);
    }

    private void Update()
    {
        if (CurrentScreen == GUIScreenType.Start && Input.GetKeyDown(KeyCode.Escape))
        {
            Show(GUIScreenType.Exit);
        }
    }

    /// <summary>
    /// Screens must follow GUIScreenType order, since the enum value is the array index.
    /// </summary>
    public static void Show(GUIScreenType screen)
    {
        CurrentScreen = screen;

        for (int i = 0; i < instance.Screens.Length; i++)
        {
            // The target screen is skipped here and activated after the loop, so it is never
            // switched off on the way.
            if (i != (int)screen)
            {
                instance.Screens[i].SetActive(false);
            }
        }

        instance.Screens[(int)screen].SetActive(true);
    }
}
