// Stand-in for Google Play Games' platform: sign-in can't be had here, so signing out leaves the player as they were, not signed in.
namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public void SignOut()
        {
        }
    }
}
