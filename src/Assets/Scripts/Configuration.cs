/*
 * Holds best scores for modes 1 to 4 and the music and effects switches, reading each from
 * PlayerPrefs on construction with 0 and on as defaults; Save writes all six back and flushes
 * them.
 */
using UnityEngine;

public class Configuration
{
    public int M01_BestScore;
    public int M02_BestScore;
    public int M03_BestScore;
    public int M04_BestScore;

    public bool AllowMusic;
    public bool AllowSoundFX;

    public Configuration()
    {
        M01_BestScore = PlayerPrefs.GetInt("M01_BestScore", 0);
        M02_BestScore = PlayerPrefs.GetInt("M02_BestScore", 0);
        M03_BestScore = PlayerPrefs.GetInt("M03_BestScore", 0);
        M04_BestScore = PlayerPrefs.GetInt("M04_BestScore", 0);

        // Switches are stored as 1 or 0; any stored value but 1 reads as off.
        AllowMusic = PlayerPrefs.GetInt("AllowMusic", 1) == 1;
        AllowSoundFX = PlayerPrefs.GetInt("AllowSoundFX", 1) == 1;
    }

    public void Save()
    {
        PlayerPrefs.SetInt("M01_BestScore", M01_BestScore);
        PlayerPrefs.SetInt("M02_BestScore", M02_BestScore);
        PlayerPrefs.SetInt("M03_BestScore", M03_BestScore);
        PlayerPrefs.SetInt("M04_BestScore", M04_BestScore);

        PlayerPrefs.SetInt("AllowMusic", AllowMusic ? 1 : 0);
        PlayerPrefs.SetInt("AllowSoundFX", AllowSoundFX ? 1 : 0);

        PlayerPrefs.Save();
    }
}
