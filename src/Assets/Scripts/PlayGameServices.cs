/*
 * A lazily created singleton that signs into Google Play Games through Unity's Social API and
 * posts stars, scores, endless-mode time and level to leaderboards. Authenticate activates the
 * Play Games platform, marks a sign-in as in progress and, on success, posts the saved values from
 * DataCtrl. The UI methods show leaderboards or achievements when signed in, or start sign-in
 * otherwise. Score and time posts remember the highest value sent this session and skip anything
 * not above it; star and level posts are sent on every call while signed in.
 */
using UnityEngine;
using GooglePlayGames.BasicApi;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class ELVOFENGameManager
{
	/// <summary>
	/// Created by Instance on first access; the private constructor leaves that getter as the only
	/// way to make one.
	/// </summary>
	private static ELVOFENGameManager sInstance = null;  // Singleton instance
	private bool mAuthenticating = false;
	/// <summary>
	/// This cache lasts only for the session and starts at 0, so a score of 0 or less is never
	/// posted.
	/// </summary>
	private int mHighestPostedScore;
	private int mHighestPostedEndlessScore;
	private float mHighestPostedEndlessTime;
	private string userInfo;

	// user-facing progress message
	private string mAuthProgressMessage = "Signing in and loading your progress...";

	private ELVOFENGameManager()
	{
		mHighestPostedScore = 0;
		mHighestPostedEndlessScore = 0;
		mHighestPostedEndlessTime = 0;
	}

	public static ELVOFENGameManager Instance
	{
		get {
			if (sInstance == null) {
				sInstance = new ELVOFENGameManager();
			}
			return sInstance;
		}
	}
		
	// !!plugin
	public void Authenticate() {
		// Both checks are needed: Authenticated covers a finished sign-in, and mAuthenticating
		// covers one still waiting on its callback.
		if (Authenticated || mAuthenticating) {
			Debug.LogWarning ("Ignoring repeated call to Authenticate().");
			return;
		}
			// enable debug logs (note: we do this because this is a version with debug
			// symbols and debug logs. You will want to change this in a release version
			// if you wish to avoid seeing the logs in production)
			GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
			
			// Activate the Google Play Games platform
			PlayGamesClientConfiguration cfg = new PlayGamesClientConfiguration.Builder().Build();
			GooglePlayGames.PlayGamesPlatform.InitializeInstance(cfg);
			GooglePlayGames.PlayGamesPlatform.Activate();

		// Set before the request so that calls arriving while it is pending are ignored.
		mAuthenticating = true;

		Social.localUser.Authenticate((bool success) => {
			// Cleared on both outcomes, so a failed sign-in can be retried.
			mAuthenticating = false;
			if (success) {
				Debug.Log("Login successful!");
				PostStarToLeaderboard(DataCtrl.Instance.starsAmount);
				PostEndlessToLeaderboard(DataCtrl.Instance.bestScoreEndless);
				// Posts currentStage plus one; for example, stage index 4 reports level 5.
				PostLevelToLeaderboard(DataCtrl.Instance.currentStage + 1);
			} else {
				Debug.LogWarning ("Failed to sign in with Google Play Games.");
			}
		});
	}

	// !!plugin
	private void AccessGameCenterCallback(bool success) {
		// Does the same post-sign-in reporting as Authenticate, but also posts the best score and
		// the endless time, and stores the user's name, id and underage flag in userInfo.
		mAuthenticating = false;
		Debug.Log("*** AccessGameCenterCallback: success = " + success);
		if (success) {
			userInfo = ("Username: " +
				Social.localUser.userName +
				"\nUser ID: " + Social.localUser.id +
				"\nIsUnderage: " + Social.localUser.underage);
			Debug.Log(userInfo);
			PostScoreToLeaderboard(DataCtrl.Instance.bestScore);
			PostEndlessToLeaderboard(DataCtrl.Instance.bestScoreEndless);
			PostEndlessTimeToLeaderboard(DataCtrl.Instance.bestEndlessTime);
			PostLevelToLeaderboard(DataCtrl.Instance.currentStage + 1);
		} else {
			Debug.LogWarning ("Failed to sign in with Game Center.");
		}
	}

	public bool Authenticating {
		get {
			return mAuthenticating;
		}
	}

	public bool Authenticated {
		// RETURNS: True if we are authenticated with the Play Games service.
		get { return Social.Active.localUser.authenticated; }
	}

	public void SignOut() {
		((PlayGamesPlatform) Social.Active).SignOut();
	}

	public string AuthProgressMessage {
		// RETURNS: The user-facing progress message for the authentication workflow.
		get { return mAuthProgressMessage; }
	}

	/// <summary>
	/// When neither signed in nor signing in, this starts sign-in instead, and the UI is not shown
	/// afterwards by this method.
	/// </summary>
	public void ShowLeaderboardUI() {
		if (Authenticated) {
			Social.ShowLeaderboardUI();
		} else if (!Authenticating) {
			Authenticate();
		}
	}

	public void ShowAchievementsUI() {
		if (Authenticated) {
			Social.ShowAchievementsUI();
		} else if (!Authenticating) {
			Authenticate();
		}
	}

	public void PostStarToLeaderboard(int poststars) {
		if (Authenticated) {
			Social.ReportScore(poststars, "YOUR_STAR_LEADERBOARD_ID", (bool success) => {
				Debug.Log("*** HandleStarReported: success = " + success);
			});
		}
	}

	public void PostScoreToLeaderboard(int postscore) {
		int score = postscore;
		// The cache is updated as soon as the request is sent, before the callback reports
		// success, so a failed report still blocks equal or lower scores later in the session.
		if (Authenticated && score > mHighestPostedScore) {
			string leaderboardId = "YOUR_LEVEL_MODE_LEADERBOARD_ID";
			
			Social.ReportScore(score, leaderboardId, (bool success) => {
				Debug.Log("*** HandleScoreReported: success = " + success);
			});
			mHighestPostedScore = score;
		} else {
			Debug.LogWarning("Not reporting score, auth = " + Authenticated + " " + score + " <= " + mHighestPostedScore);
		}
	}

	public void PostEndlessToLeaderboard(int postscore) {
		int score = postscore;
		if (Authenticated && score > mHighestPostedEndlessScore) {
			string leaderboardId = "YOUR_ENDLESS_MODE_LEADERBOARD_ID";

			Social.ReportScore(score, leaderboardId, (bool success) => {
				Debug.Log("*** HandleEndlessScoreReported: success = " + success);
			});
			mHighestPostedEndlessScore = score;
		} else {
			Debug.LogWarning("Not reporting score, auth = " + Authenticated + " " + score + " <= " + mHighestPostedEndlessScore);
		}
	}

	public void PostEndlessTimeToLeaderboard(float postTime) {
		float time = postTime;
		if (Authenticated && time > mHighestPostedEndlessTime) {
			string leaderboardId = "YOUR_ENDLESS_TIME_LEADERBOARD_ID";

			// Scales seconds to hundredths and floors them to get the integer score; for example,
			// 12.345 seconds posts 1234.
			Social.ReportScore(Mathf.FloorToInt(time * 100f), leaderboardId, (bool success) => {
				Debug.Log("*** HandleEndlessTimeReported: success = " + success);
			});
			mHighestPostedEndlessTime = time;
		} else {
			Debug.LogWarning("Not reporting score, auth = " + Authenticated + " " + time + " <= " + mHighestPostedEndlessTime);
		}
	}

	public void PostLevelToLeaderboard(int postlevel) {
		int level = postlevel;
		// Has no highest-value check, so the same level is sent again on every call.
		if (Authenticated) {
			string leaderboardId = "YOUR_MAX_LEVEL_LEADERBOARD_ID";

			Social.ReportScore(level, leaderboardId, (bool success) => {
				Debug.Log("*** HandleLevelReported: success = " + success);
			});
		}
	}
}
