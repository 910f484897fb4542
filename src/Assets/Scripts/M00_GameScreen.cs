/*
 * Shows the tutorial's prompt text, recomputed every frame from M00_GameManager.CurrentStep. Steps
 * 1 to 6 each map to a fixed instruction. From step 7 on, a one-shot countdown coroutine takes
 * over, and isFinishing keeps Update from restarting it every frame.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class M00_GameScreen : MonoBehaviour
{
    public TextMeshProUGUI TextTutorial;
    public TextMeshProUGUI TextNotification;

    private bool isFinishing;

    public static event GameEventHandler OnPopUpAnimationEnd;

    void OnEnable()
    {
        isFinishing = false;
        TextNotification.text = string.Empty;
        SetData();
    }

    void Update()
    {
        SetData();
    }

    private void SetData()
    {
        int currentStep = M00_GameManager.CurrentStep;

        // At step 0 the heading is set but the notification keeps its text, which OnEnable leaves
        // empty.
        if (currentStep < 7)
        {
            TextTutorial.text = "TUTORIAL";

            if(currentStep > 0 && currentStep < 5)
            {
                TextNotification.text = "PRESS 1 BUTTON";
            }
            else if (currentStep == 5)
            {
                TextNotification.text = "PRESS 2 BUTTONS";
            }
            else if (currentStep == 6)
            {
                TextNotification.text = "USE THE BOMB";
            }
        }
        else if(!isFinishing)
        {
            isFinishing = true;
            StartCoroutine(ShowStartMessage());
        }
    }

    /// <summary>
    /// Shows READY for one second, then counts 4 down to 1 at one-second steps, about five seconds
    /// in all, and finally clears the notification.
    /// </summary>
    IEnumerator ShowStartMessage()
    {
        TextTutorial.text = "READY";
        yield return new WaitForSeconds(1f);
        TextNotification.text = "4";
        yield return new WaitForSeconds(1f);
        TextNotification.text = "3";
        yield return new WaitForSeconds(1f);
        TextNotification.text = "2";
        yield return new WaitForSeconds(1f);
        TextNotification.text = "1";
        yield return new WaitForSeconds(1f);
        TextNotification.text = string.Empty;
    }
}
