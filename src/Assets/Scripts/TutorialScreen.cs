/*
 * Shows paged tutorials. Each child of this object is one mode's tutorial, picked by
 * ModeSelector.CurrentMode, and each of its children is one page. Clicks advance the page and
 * update the "n / total" label, after the last page the screen fades to Modes, and disabling it
 * hides every tutorial and page.
 */
using UnityEngine;
using TMPro;

public class TutorialScreen : MonoBehaviour
{
    public TextMeshProUGUI TextCurrentStep;

    Transform activeTutorial;
    int currentStep;

    void OnEnable()
    {
        currentStep = 0;
        ShowTutorial();
    }

    void ShowTutorial()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // Only the child whose index equals CurrentMode is activated; the others keep the
            // hidden state OnDisable left them in.
            if (i == ModeSelector.CurrentMode)
            {
                activeTutorial = transform.GetChild(i);
                activeTutorial.gameObject.SetActive(true);
                CheckCurrentStep();
            }
        }
    }

    public void OnClickScreen()
    {
        Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);
        ShowNextStep();
    }

    void ShowNextStep()
    {
        // For example, with 4 pages, clicks move through pages 0 to 3, and the click on page 3
        // resets to 0 and leaves.
        if (currentStep < activeTutorial.childCount - 1)
        {
            currentStep++;
            CheckCurrentStep();
        }
        else
        {
            currentStep = 0;
            Fader.Out(GUIScreenType.Modes);
        }
    }

    void CheckCurrentStep()
    {
        TextCurrentStep.gameObject.SetActive(true);

        // The loop stops at the current page, so later pages are never touched. They stay hidden
        // because paging moves forward from 0 and OnDisable hides them all.
        for (int i = 0; i < activeTutorial.childCount; i++)
        {
            if (i == currentStep)
            {
                activeTutorial.GetChild(i).gameObject.SetActive(true);
                TextCurrentStep.text = (i + 1) + " / " + activeTutorial.transform.childCount;
                break;
            }
            else
            {
                activeTutorial.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    // FAIL SAVE
    void OnDisable()
    {
        // Pages are hidden first and tutorials second, so the next OnEnable starts with everything
        // switched off.
        for (int i = 0; i < transform.childCount; i++)
        {
            for (int k = 0; k < transform.GetChild(i).childCount; k++)
            {
                transform.GetChild(i).GetChild(k).gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
