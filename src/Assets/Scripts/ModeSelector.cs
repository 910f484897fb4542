/*
 * Switches the active game mode object. When Fader reports black, it deactivates every entry in
 * Modes and, if GUIManager's current screen is Game, activates Modes[CurrentMode]. LastMode is
 * written by other screens.
 */
using UnityEngine;
using TMPro;

public class ModeSelector : MonoBehaviour
{
    public static int CurrentMode;
    public static int LastMode;

    public GameObject[] Modes;

    // INITIALIZE
    void Awake()
    {
        Fader.OnBlack += Fader_OnBlack;
    }

    void Fader_OnBlack()
    {
        foreach (GameObject mode in Modes)
        {
            mode.SetActive(false);
        }

        if (GUIManager.CurrentScreen == GUIScreenType.Game)
        {
            Modes[CurrentMode].SetActive(true);
        }
    }

    void OnEnable()
    {
        // Hides every child on enable, so no mode shows before the first fade.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    // DESTROYED
    void OnDestroy()
    {
        Fader.OnBlack -= Fader_OnBlack;
    }
}
