// Stand-in for Google Play Games (GooglePlayGames), written from the game's callers: activates the local Social platform.
namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
		}
	}
}

namespace GooglePlayGames
{
	using GooglePlayGames.BasicApi;
	using UnityEngine;
	using UnityEngine.SocialPlatforms;

	public class PlayGamesPlatform : Local
	{
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();

		public static void InitializeInstance(PlayGamesClientConfiguration cfg) { }

		public static PlayGamesPlatform Activate() => (PlayGamesPlatform)(Social.Active = Instance);

		public void SignOut() => localUser.authenticated = false;
	}
}
