// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms), written from the game's callers: signs in a local player, keeps the best score per leaderboard, prints them.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		public static Local Active { get; set; } = new Local();

		public static LocalUser localUser => Active.localUser;

		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);

		public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();

		public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
	}
}

namespace UnityEngine.SocialPlatforms
{
	public class LocalUser
	{
		public bool authenticated { get; internal set; }
		public string userName => "Player";
		public string id => "local-player";
		public bool underage => false;

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			callback?.Invoke(true);
		}
	}

	public class Local
	{
		static readonly LocalUser user = new LocalUser();
		static readonly SortedDictionary<string, long> best = new SortedDictionary<string, long>();

		static Local() { Host.ResetHooks += () => { best.Clear(); user.authenticated = false; }; }

		public LocalUser localUser => user;

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!best.TryGetValue(board, out var b) || score > b) best[board] = score;
			callback?.Invoke(user.authenticated);
		}

		public void ShowLeaderboardUI()
		{
			Console.WriteLine("Leaderboards:");
			foreach (var e in best) Console.WriteLine("  " + e.Key + ": " + user.userName + " " + e.Value);
		}

		/// <summary>
		/// This stub prints the leaderboards instead, while Unity's ShowAchievementsUI opens the
		/// achievements view.
		/// </summary>
		public void ShowAchievementsUI() => ShowLeaderboardUI();
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	internal static class Placeholder { }
}
