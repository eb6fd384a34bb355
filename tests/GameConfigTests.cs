/*
 * Drives GameConfig against the in-memory Play Games platform, ads and PlayerPrefs. Sign-in goes
 * through the PLAY_GAMES_ACCOUNT variable. Whatever the boards and achievements show is read back
 * from console output captured by Printed.
 */
using System;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static GameConfig;
using static StaticConstanc;

// GameConfig keeps its state in statics: the tests share one class, and each sets what it relies on.
public class GameConfigTests {

	private GameConfig mConfig = GameConfig.Instance;

	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts with nobody signed in and
	/// with the four wait flags cleared.
	/// </summary>
	public GameConfigTests () {
		PlayGamesPlatform.Instance.SignOut ();
		s_WaitShowAchievement = s_WaitShowLeaderBoard = s_WaitPostAchievement = s_WaitPostLeaderBoarding = false;
	}

	private void SignIn (string account) {
		// Setting "" removes the variable, and the platform reads a missing variable as an empty
		// account, so that sign-in fails.
		Environment.SetEnvironmentVariable ("PLAY_GAMES_ACCOUNT", account);
		mConfig.Authenticate ();
	}

	// The console stays captured from here on.
	private static string Printed (Action show) {
		// Each call gets a fresh writer, so the text returned holds only what show printed.
		StringWriter printed = new StringWriter ();
		Console.SetOut (printed);
		show ();
		return printed.ToString ();
	}

	[Fact]
	public void SignInLoadsTheSavedScoreAndReplaysWaitingRequests () {
		// The saved score is stored under the account name followed by "HighScore". Sign-in is
		// expected to load it and to replay the waiting achievement, which then reads back at full
		// progress.
		PlayerPrefs.SetInt ("danaHighScore", 70);
		s_WaitShowAchievement = s_WaitShowLeaderBoard = s_WaitPostAchievement = true;
		s_WaitPostAchievement_Id = "replayed";
		SignIn ("dana");
		Assert.Equal (70, s_HightScore);
		Assert.Equal (70, PlayerPrefs.GetInt ("danaHighScore", -1));
		Assert.False (s_WaitShowAchievement || s_WaitShowLeaderBoard || s_WaitPostAchievement || s_WaitPostLeaderBoarding);
		Assert.Contains ("replayed, progress: 100%", Printed (mConfig.ShowAchievementsUI));
	}

	[Fact]
	public void FailedSignInCanBeRetriedAndASecondSignInIsIgnored () {
		SignIn ("");
		Assert.False (mConfig.Authenticated);
		SignIn ("erin");
		Assert.True (mConfig.Authenticated);
		// A second sign-in while one is active is expected to leave the first account in place.
		SignIn ("frank");
		Assert.Equal ("erin", s_UserId);
	}

	[Fact]
	public void PostedScoreAndUnlockedAchievementAreShown () {
		SignIn ("alice");
		PlayerPrefs.SetInt ("aliceHighScore", 120);
		mConfig.PostToLeaderboard (120);
		mConfig.PostToAchievement ("first_win");
		Assert.False (s_PostLeaderBoarding);
		Assert.Equal (120, PlayerPrefs.GetInt ("aliceHighScore", -1));
		s_WaitShowAchievement = s_WaitShowLeaderBoard = true;
		string shown = Printed (() => { mConfig.ShowLeaderboardUI (); mConfig.ShowAchievementsUI (); });
		Assert.Contains ("YOUR_LEADERBOARD_ID, best score: 120", shown);
		Assert.Contains ("first_win, progress: 100%", shown);
		Assert.False (s_WaitShowAchievement || s_WaitShowLeaderBoard);
	}

	[Fact]
	public void AfterSignOutTheScoreAndWaitFlagsAreKeptForTheNextSignIn () {
		SignIn ("carol");
		mConfig.SignOut ();
		Assert.False (mConfig.Authenticated);
		PlayerPrefs.SetInt ("carolHighScore", 50);
		// While signed out, posting is expected to leave the saved score unchanged and no post
		// pending.
		mConfig.PostToLeaderboard (50);
		Assert.False (s_PostLeaderBoarding);
		Assert.Equal (50, PlayerPrefs.GetInt ("carolHighScore", 0));
		mConfig.PostToAchievement ("lost");
		Assert.StartsWith ("Not reporting achievement", s_Print);
		// While signed out, the wait flags are expected to stay set, so the next sign-in can
		// replay them.
		s_WaitShowAchievement = s_WaitShowLeaderBoard = true;
		mConfig.ShowAchievementsUI ();
		mConfig.ShowLeaderboardUI ();
		Assert.True (s_WaitShowAchievement && s_WaitShowLeaderBoard);
	}

	[Fact]
	public void AdShownAfterSetUpFinishes () {
		s_PlayAdFinish = false;
		mConfig.vInitAdvertisement ();
		Assert.True (mConfig.vCheckInitAdvertisement () && mConfig.vIsReadyAdvertisment ());
		mConfig.vShowAdvertisement ();
		Assert.Equal (ShowResult.Finished, s_ShowAdResult);
		Assert.True (s_PlayAdFinish);
	}

	[Theory]
	[InlineData (ShowResult.Skipped, "skipped")]
	[InlineData (ShowResult.Failed, "failed")]
	public void SkippedOrFailedAdLetsTheGameResume (ShowResult result, string print) {
		s_PlayAdFinish = false;
		// Show on the in-memory ads only ever reports Finished or Failed, so Skipped is fed to the
		// handler directly.
		mConfig.HandleShowResult (result);
		Assert.Equal (result, s_ShowAdResult);
		Assert.Contains (print, s_Print);
		Assert.True (s_PlayAdFinish);
	}
}
