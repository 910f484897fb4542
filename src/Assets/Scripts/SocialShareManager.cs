using UnityEngine;

public class SocialShareManager : MonoBehaviour
{
    public static SocialShareManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void ShowLeaderboards()
    {
        Social.ShowLeaderboardUI();
    }

    public void ShowAchievements()
    {
        Social.ShowAchievementsUI();
    }
}
