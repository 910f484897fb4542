/*
 * Handles one of the tutorial's four input buttons, which can be pressed by touch or with the keys
 * Z, X, C and V. Every frame it reads the first hexagon in M00_Generator.Hexagons and pulses its
 * own particles when that hexagon's type name matches this button, hinting at the right press.
 * Outside tutorial steps 1 to 5 it disables itself. A click plays a sound and raises the static
 * OnButtonClick event with the button type, an event that all instances share.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class M00_GameButton : MonoBehaviour
{
    public GameButtonType Type;

    private bool isEnabled;
    private bool isShowingParticles;

    public static event GameButtonPressedEventHandler OnButtonClick;

    /// <summary>
    /// isShowingParticles is reset after the coroutines are stopped, so a pulse cut off during its
    /// wait does not block later pulses.
    /// </summary>
    void OnEnable()
    {
        StopAllCoroutines();
        isShowingParticles = false;
        EnableButton(true);
    }

    private void EnableButton(bool enable)
    {
        isEnabled = enable;
        GetComponent<Button>().enabled = isEnabled;

        var image = transform.GetChild(0).GetComponent<Image>();
        // Only the child icon's alpha changes, and 0.02 leaves a disabled icon nearly invisible.
        image.color = new Color(image.color.r, image.color.g, image.color.b, isEnabled ? 1f : 0.02f);
    }

    void Update()
    {
        CheckShowParticles();

        if (isEnabled)
        {
            // Each key triggers only the instance whose Type matches it, so one key press fires
            // one button.
            if (Input.GetKeyDown(KeyCode.Z) && Type == GameButtonType.Cross) OnClick();
            if (Input.GetKeyDown(KeyCode.X) && Type == GameButtonType.Red) OnClick();
            if (Input.GetKeyDown(KeyCode.C) && Type == GameButtonType.Blue) OnClick();
            if (Input.GetKeyDown(KeyCode.V) && Type == GameButtonType.Circle) OnClick();
        }
    }

    private void CheckShowParticles()
    {
        if (M00_GameManager.CurrentStep > 0 && M00_GameManager.CurrentStep < 6)
        {
            if (M00_Generator.Hexagons.Count > 0)
            {
                // Matching is done on substrings of the enum name, so a type containing Purple
                // lights both the Red and the Blue button.
                string hexagonType = M00_Generator.Hexagons[0].GetComponent<M00_Hexagon>().Type.ToString();

                if (!isShowingParticles)
                {
                    if(Type == GameButtonType.Cross && hexagonType.Contains("X"))
                    {
                        StartCoroutine(ShowParticles());
                    }

                    if(Type == GameButtonType.Red)
                    {
                        if (hexagonType.Contains("Red") || hexagonType.Contains("Purple"))
                        {
                            StartCoroutine(ShowParticles());
                        }
                    }

                    if(Type == GameButtonType.Blue)
                    {
                        if (hexagonType.Contains("Blue") || hexagonType.Contains("Purple"))
                        {
                            StartCoroutine(ShowParticles());
                        }
                    }

                    if(Type == GameButtonType.Circle && hexagonType.Contains("O"))
                    {
                        StartCoroutine(ShowParticles());
                    }
                }
            }
        }
        else
        {
            // Once disabled here, this button is re-enabled only by OnEnable.
            EnableButton(false);
        }
    }

    IEnumerator ShowParticles()
    {
        isShowingParticles = true;
        GetComponentInChildren<ParticleSystem>().Play();
        yield return new WaitForSeconds(0.25f);
        isShowingParticles = false;
    }

    public void OnClick()
    {
        if (isEnabled)
        {
            Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);

            GetComponentInChildren<ParticleSystem>().Play();
            
            // The null check skips raising the event when no listener has subscribed.
            if (OnButtonClick != null)
            {
                OnButtonClick(Type);
            }
        }
    }
}
