// The game's constants that GameConfig reads and writes.
public class StaticConstanc {

	public static int s_HightScore = 0;
	public static string s_GameIdLeaderBoard = "YOUR_LEADERBOARD_ID";
	public static bool s_PlayAdFinish = false;
}
