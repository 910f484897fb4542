/*
 * One of mode 1's four input buttons, pressed by touch or with the keys Z, X, C and V, which
 * raises the static OnButtonClick event with its type. It follows M01_GameManager's events: it is
 * enabled on a new game and disabled when the game ends. On a level-up it is disabled for one
 * second. After that, buttons with Index 1 or 4 come back only on non-bonus levels, while the
 * others always return.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class M01_GameButton : MonoBehaviour
{
    public int Index;
    public GameButtonType Type;

    private bool isEnabled;

    public static event GameButtonPressedEventHandler OnButtonClick;

    void Awake()
    {
        M01_GameManager.OnNewGame += M01_GameManager_OnNewGame;
        M01_GameManager.OnLevelUP += M01_GameManager_OnLevelUP;
        M01_GameManager.OnEndGame += M01_GameManager_OnEndGame;
    }

    private void M01_GameManager_OnNewGame()
    {
        EnableButton(true);
    }

    private void M01_GameManager_OnLevelUP()
    {
        // This immediate enable is overridden at once, because WaitForEnable disables the button
        // before its first yield.
        if (Index == 1 || Index == 4)
        {
            EnableButton(M01_Levels.Current.Type == LevelType.Bonus ? false : true);
        }

        StartCoroutine(WaitForEnable(1f));
    }

    private void M01_GameManager_OnEndGame()
    {
        EnableButton(false);
    }

    void OnEnable()
    {
        EnableButton(true);
    }

    IEnumerator WaitForEnable(float seconds)
    {
        EnableButton(false);
        yield return new WaitForSeconds(seconds);

        if (Index == 1 || Index == 4)
        {
            EnableButton(M01_Levels.Current.Type == LevelType.Bonus ? false : true);
        }
        else
        {
            EnableButton(true);
        }
    }

    private void EnableButton(bool enable)
    {
        isEnabled = enable;
        GetComponent<Button>().enabled = isEnabled;

        var image = transform.GetChild(0).GetComponent<Image>();
        // Only the child icon's alpha changes, and 0.02 leaves it nearly invisible.
        image.color = new Color(image.color.r, image.color.g, image.color.b, isEnabled ? 1f : 0.02f);
    }

    void Update()
    {
        // Keys are read only while the button is enabled, and OnClick checks isEnabled again for
        // touch clicks.
        if (isEnabled)
        {
            if (Input.GetKeyDown(KeyCode.Z) && Type == GameButtonType.Cross) OnClick();
            if (Input.GetKeyDown(KeyCode.X) && Type == GameButtonType.Red) OnClick();
            if (Input.GetKeyDown(KeyCode.C) && Type == GameButtonType.Blue) OnClick();
            if (Input.GetKeyDown(KeyCode.V) && Type == GameButtonType.Circle) OnClick();
        }
    }

    public void OnClick()
    {
        if (isEnabled)
        {
            Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);

            GetComponentInChildren<ParticleSystem>().Play();
            
            if (OnButtonClick != null)
            {
                OnButtonClick(Type);
            }
        }
    }

    /// <summary>
    /// Removes all three handlers so the static events stop calling into a destroyed button.
    /// </summary>
    void OnDestroy()
    {
        M01_GameManager.OnNewGame -= M01_GameManager_OnNewGame;
        M01_GameManager.OnLevelUP -= M01_GameManager_OnLevelUP;
        M01_GameManager.OnEndGame -= M01_GameManager_OnEndGame;
    }
}
