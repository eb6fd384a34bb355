// Stand-in for the Unity engine, not the engine itself: only the members that GameConfig calls.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {

	public class MonoBehaviour {
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
		public static void LogWarning (object message) => Console.WriteLine ("Warning: " + message);
		public static void LogError (object message) => Console.WriteLine ("Error: " + message);
	}

	// Kept in memory while the program runs.
	public static class PlayerPrefs {
		private static Dictionary<string, int> sInts = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue) => sInts.GetValueOrDefault (key, defaultValue);
		public static void SetInt (string key, int value) => sInts[key] = value;
	}

	// Each call is passed on to the active platform.
	public static class Social {
		public static ISocialPlatform Active { get; set; } = new NoPlatform ();
		public static ILocalUser localUser => Active.localUser;

		public static void ShowLeaderboardUI () => Active.ShowLeaderboardUI ();
		public static void ShowAchievementsUI () => Active.ShowAchievementsUI ();
		public static void ReportScore (long score, string board, Action<bool> callback) => Active.ReportScore (score, board, callback);

		// Active until Play Games is: nobody is or can be signed in.
		private class NoPlatform : ISocialPlatform, ILocalUser {
			public ILocalUser localUser => this;
			public bool authenticated => false;
			public string id => string.Empty;
			public void Authenticate (Action<bool> callback) => callback (false);
			public void ShowLeaderboardUI () { }
			public void ShowAchievementsUI () { }
			public void ReportScore (long score, string board, Action<bool> callback) => callback (false);
		}
	}
}

namespace UnityEngine.SocialPlatforms {

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ShowLeaderboardUI ();
		void ShowAchievementsUI ();
		void ReportScore (long score, string board, Action<bool> callback);
	}

	public interface ILocalUser {
		bool authenticated { get; }
		string id { get; }
		void Authenticate (Action<bool> callback);
	}
}

namespace UnityEngine.iOS {
}

namespace UnityEngine.UI {
}
