// Stand-in for the Google Play Games plugin: no service is reached. Signing in takes the account
// named by PLAY_GAMES_ACCOUNT, and scores and achievements are kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Values = System.Collections.Generic.Dictionary<(string Account, string Id), double>;

namespace GooglePlayGames {

	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {

		private static PlayGamesPlatform sInstance = new PlayGamesPlatform ();

		// Best score by account and leaderboard, and progress by account and achievement.
		private Values mScores = new Values ();
		private Values mProgress = new Values ();
		private string mUserId = string.Empty;

		public static PlayGamesPlatform Instance => sInstance;
		public ILocalUser localUser => this;
		public bool authenticated => mUserId.Length > 0;
		public string id => mUserId;

		public static void Activate () => Social.Active = sInstance;

		public void Authenticate (Action<bool> callback) {
			mUserId = Environment.GetEnvironmentVariable ("PLAY_GAMES_ACCOUNT") ?? string.Empty;
			callback (authenticated);
		}

		public void SignOut () => mUserId = string.Empty;

		public void ReportScore (long score, string board, Action<bool> callback) => callback (Keep (mScores, board, score));
		public void ReportProgress (string achievementId, double progress, Action<bool> callback) => callback (Keep (mProgress, achievementId, progress));

		public void ShowLeaderboardUI () => Print (mScores, "Leaderboard {0}, best score: {1}");
		public void ShowAchievementsUI () => Print (mProgress, "Achievement {0}, progress: {1}%");

		// Keeps the higher of the old and new value for the signed-in account; false when nobody is.
		private bool Keep (Values values, string key, double value) {
			if (authenticated) {
				values[(mUserId, key)] = Math.Max (value, values.GetValueOrDefault ((mUserId, key)));
			}
			return authenticated;
		}

		private void Print (Values values, string format) {
			foreach (var entry in values) {
				if (entry.Key.Account == mUserId) {
					Console.WriteLine (format, entry.Key.Id, entry.Value);
				}
			}
		}
	}
}
