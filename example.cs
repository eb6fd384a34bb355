/*
 * Runs the GameConfig calls named on the command line one after another and prints the sign-in
 * state and s_Print after each. The first unknown name stops the run with exit code 1.
 */
#:project src/Game.csproj
// Plays the game's part: each argument is one call on GameConfig.Instance, in order.
using System;

GameConfig config = GameConfig.Instance;
for (int i = 0; i < args.Length; i++) {
	string call = args[i];
	switch (call) {
	case "signin": config.Authenticate (); break;
	case "leaderboard": config.ShowLeaderboardUI (); break;
	case "achievements": config.ShowAchievementsUI (); break;
	// "unlock" and "score" also use up the next argument as their value, so "score 120" is a
	// single call. If no argument is left, indexing past args throws, and "score" also throws when
	// int.Parse cannot read its value.
	case "unlock": config.PostToAchievement (args[++i]); break;
	case "score": config.PostToLeaderboard (int.Parse (args[++i])); break;
	case "signout": config.SignOut (); break;
	case "ads": config.vInitAdvertisement (); break;
	// When the ad is not ready, nothing is shown, but the status line below is still printed.
	case "ad": if (config.vIsReadyAdvertisment ()) { config.vShowAdvertisement (); } break;
	default: Console.WriteLine ("Unknown call: " + call); return 1;
	}
	Console.WriteLine (call + ": signed in " + config.Authenticated + ", " + GameConfig.s_Print);
	if (call == "ad") { Console.WriteLine ("Ad finished: " + StaticConstanc.s_PlayAdFinish); }
}
return 0;
