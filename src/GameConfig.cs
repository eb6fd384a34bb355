/*
 * Wraps Google Play Games sign-in, achievement and leaderboard reporting, and Unity Ads playback
 * behind one shared instance. Requests made before sign-in are recorded in static s_Wait flags.
 * The sign-in callback loads the player's saved best score and then replays each pending show or
 * post. Posting methods clear their pending flag only when the service reports success, so failed
 * work can be replayed on a later sign-in. Ad outcomes land in HandleShowResult, which publishes
 * them through static fields for other code to poll.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using UnityEngine.iOS;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class GameConfig : MonoBehaviour {

	private static GameConfig sInstance = new GameConfig ();

	public static string s_Print = "Start";
	public static ShowResult s_ShowAdResult;

	public static bool s_WaitShowAchievement = false;
	public static bool s_WaitShowLeaderBoard = false;

	public static bool s_WaitPostAchievement = false;
	public static bool s_WaitPostLeaderBoarding = false;

	public static string s_WaitPostAchievement_Id = string.Empty;
	public static int s_WaitLeaderBoard_Socre = 0;

	public static bool s_PostLeaderBoarding = false;
	public static string s_UserId = string.Empty;

	public static bool s_CheckSignin = false;

	/// <summary>
	/// True only between starting a sign-in and its callback, which keeps Authenticate from
	/// starting a second overlapping sign-in.
	/// </summary>
	private bool mAuthenticating = false;

	public static GameConfig Instance { get {return sInstance; } }

	public void Authenticate () {
		// Ignore attempts to sign in while one is in progress.
		if (Authenticated || mAuthenticating)  {
			Debug.LogWarning ("Ignoring repeated call to Authenticate().");
			return;
		}

		// Activate the Google Play Games platform
		PlayGamesPlatform.Activate ();
		mAuthenticating = true;
		// Authenticate and register a ProcessAuthentication callback
		// This call needs to be made before we can proceed to other calls in the Social API
		Social.localUser.Authenticate((bool success) => {
			mAuthenticating = false;
			s_CheckSignin = false;
			if(success){
				Debug.Log("Login successful!");
				s_UserId = Social.Active.localUser.id;
				// The best score is stored per account under the user id with "HighScore"
				// appended, so id "123" reads key "123HighScore". A missing key gives 0, which
				// skips the repost.
				StaticConstanc.s_HightScore = PlayerPrefs.GetInt (s_UserId + "HighScore", 0);
				// A saved best score is posted again on each sign-in.
				if (StaticConstanc.s_HightScore > 0) {
					s_WaitPostLeaderBoarding = true;
					s_WaitLeaderBoard_Socre = StaticConstanc.s_HightScore;
				}
				
				// These checks run after the score is loaded, so the just-loaded best score joins
				// the pending posts replayed below.
				if (s_WaitShowAchievement) {
					ShowAchievementsUI ();
				}
				if (s_WaitShowLeaderBoard) {
					ShowLeaderboardUI ();
				}
				if (s_WaitPostAchievement) {
					PostToAchievement (s_WaitPostAchievement_Id);
				}
				if (s_WaitPostLeaderBoarding) {
					PostToLeaderboard (s_WaitLeaderBoard_Socre);
				}
			} else {
				Debug.LogWarning ("Failed to sign in with Google Play Games.");
			}
		});
	}

	public void ShowLeaderboardUI()
	{
		// When the player is not signed in, the wait flag is left unchanged, so the sign-in
		// callback can still open the UI later.
		if(Authenticated) {
			s_WaitShowLeaderBoard = false;
			Social.ShowLeaderboardUI();
		}
	}

	public void ShowAchievementsUI()
	{
		if(Authenticated) {
			s_WaitShowAchievement = false;
			Social.ShowAchievementsUI();
		}
	}

	public void PostToAchievement(string achievementId) {
		if(Authenticated) {
			// Reporting 100 percent progress unlocks the achievement. The wait flag is cleared
			// only when the report succeeds.
			PlayGamesPlatform.Instance.ReportProgress( achievementId, 100.0f, (bool success) => {
				if(success) {
					s_WaitPostAchievement = false;
					Debug.Log("Achievement successful!");
				}else{
					Debug.LogWarning("Failed to Achievement.");
				}
			});
		} else {
			s_Print = "Not reporting achievement, auth = " + Authenticated;
			Debug.LogWarning("Not reporting achievement, auth = " + Authenticated);
		}
	}

	public void PostToLeaderboard(int score) {
		// The flag is set before the sign-in check and cleared either in the callback or in the
		// else branch, so it is true only while a report is in flight.
		s_PostLeaderBoarding = true;
		if(Authenticated) {
			Social.ReportScore( score, StaticConstanc.s_GameIdLeaderBoard, (bool success) => {
				s_PostLeaderBoarding = false;
				if(success) {
					// The saved best score is kept; a failed post stays waiting for the next sign-in.
					s_WaitPostLeaderBoarding = false;
					Debug.Log("Leaderboard successful!");
				}else{
					Debug.LogWarning("Failed to Leaderboard.");
				}
			});
		} else {
			Debug.LogWarning("Not reporting score, auth = " + Authenticated);
			s_PostLeaderBoarding = false;
		}
	}

	/// <summary>
	/// The cast expects Authenticate to have activated Play Games as Social.Active.
	/// </summary>
	public void SignOut() {
		((PlayGamesPlatform)Social.Active).SignOut();
	}

	public bool Authenticated { get { return Social.Active.localUser.authenticated; } }

	// ADS

	public bool vCheckInitAdvertisement(){
		return Advertisement.isInitialized;
	}

	public void vInitAdvertisement(){
		if (Advertisement.isSupported) {
			// Precaching is turned on before Initialize, and the second argument turns test mode
			// off.
			Advertisement.allowPrecache = true;
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
			s_Print = "Ad Initialize";
		} else {
			Debug.Log ("Platform not supported");
		}
	}

	public bool vIsReadyAdvertisment(){
		
		return  Advertisement.isReady ();
	}

	public void vShowAdvertisement(){
		s_Print = "Ad Start";
		ShowOptions options = new ShowOptions ();
		options.pause = true;
		options.resultCallback = HandleShowResult;

		// A null placement shows the default one, and pause stops the game while the ad plays. The
		// outcome arrives in HandleShowResult.
		Advertisement.Show (null, options);
	}

	public void HandleShowResult (ShowResult result) {
		s_ShowAdResult = result;
		// Finished, Skipped and Failed each set s_PlayAdFinish, so waiting code resumes whatever
		// the outcome, while s_ShowAdResult tells the three apart.
		switch (result) {
		case ShowResult.Finished:
			s_Print = "The ad was successfully shown.";
			StaticConstanc.s_PlayAdFinish = true;
			Debug.Log ("The ad was successfully shown.");
			break;
		case ShowResult.Skipped:
			StaticConstanc.s_PlayAdFinish = true;
			s_Print = "The ad was skipped before reaching the end.";
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			StaticConstanc.s_PlayAdFinish = true;
			s_Print = "The ad failed to be shown.";
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}
}
