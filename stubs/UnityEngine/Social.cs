// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms): Google Play sign-in can't be had here, so the player is never signed in.
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        private class LocalUser : ILocalUser
        {
            public bool authenticated => false;
        }

        public static ILocalUser localUser { get; } = new LocalUser();

        public static void ShowLeaderboardUI()
        {
            Engine.Output.WriteLine("Google Play leaderboards: not signed in");
        }

        public static void ShowAchievementsUI()
        {
            Engine.Output.WriteLine("Google Play achievements: not signed in");
        }
    }
}
