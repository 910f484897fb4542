/*
 * Assigns the types of the four on-screen game buttons. The default layout is applied on enable,
 * on a new game and on bonus level-ups. Other level-ups get a random layout of four distinct
 * types, and only that shuffle raises OnChanged.
 */
using System;
using UnityEngine;

public class M04_GameButtons : MonoBehaviour
{
    public static event GameEventHandler OnChanged;

    public M04_GameButton Button01;
    public M04_GameButton Button02;
    public M04_GameButton Button03;
    public M04_GameButton Button04;

    // INITIALIZE
    private void Awake()
    {
        M04_GameManager.OnNewGame += M04_GameManager_OnNewGame;
        M04_GameManager.OnLevelUP += M04_GameManager_OnLevelUP;
    }

    private void OnEnable()
    { 
        SetDefaults();
    }

    private void M04_GameManager_OnNewGame()
    {
        SetDefaults();
    }

    private void M04_GameManager_OnLevelUP()
    {
        // A bonus level restores the default layout, and OnChanged is not raised for it.
        if (M04_Levels.Current.Type == LevelType.Bonus)
        {
            SetDefaults();
        }
        else
        {
            ChangeButtons();
        }
    }

    private void SetDefaults()
    {
        Button01.Type = M04_GameButtonType.Cross;
        Button02.Type = M04_GameButtonType.Red;
        Button03.Type = M04_GameButtonType.Blue;
        Button04.Type = M04_GameButtonType.Circle;
    }

    private void ChangeButtons()
    {
        M04_GameButtonType newType_01;
        M04_GameButtonType newType_02;
        M04_GameButtonType newType_03;
        M04_GameButtonType newType_04;

        do
        {
            // The integer Random.Range excludes its upper bound, so draws are 0 to 5. The first
            // button must change from its current type, and each later one must differ from those
            // already drawn.
            newType_01 = (M04_GameButtonType)UnityEngine.Random.Range(0, 6);
        } while (newType_01 == Button01.Type);

        do
        {
            newType_02 = (M04_GameButtonType)UnityEngine.Random.Range(0, 6);
        } while (newType_02 == newType_01);

        do
        {
            newType_03 = (M04_GameButtonType)UnityEngine.Random.Range(0, 6);
        } while (newType_03 == newType_01 || newType_03 == newType_02);

        do
        {
            // Three of the six values are already taken, so each draw here succeeds with
            // probability 1/2. Because three values stay free, the loop always ends.
            newType_04 = (M04_GameButtonType)UnityEngine.Random.Range(0, 6);
        } while (newType_04 == newType_01 || newType_04 == newType_02 || newType_04 == newType_03);

        Button01.Type = newType_01;
        Button02.Type = newType_02;
        Button03.Type = newType_03;
        Button04.Type = newType_04;

        if (OnChanged != null)
        {
            OnChanged();
        }
    }

    // DESTROYED
    private void OnDestroy()
    {
        // Removes both handlers so M04_GameManager's static events stop calling this destroyed
        // object.
        M04_GameManager.OnNewGame -= M04_GameManager_OnNewGame;
        M04_GameManager.OnLevelUP -= M04_GameManager_OnLevelUP;
    }
}
