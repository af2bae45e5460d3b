// Stand-in for the game-services plugin that receives the leaderboard messages the scripts send
// with SendMessage (LeaderboardUtilsReportScore, LeaderboardUtilsReportProgress). It only prints
// what it received; no sign-in or leaderboard service is rebuilt.
using UnityEngine;

public class LeaderboardUtils : MonoBehaviour
{
	public void LeaderboardUtilsReportScore(int points) { Debug.Log("Leaderboard: score " + points); }
	public void LeaderboardUtilsReportProgress(string achievementId) { Debug.Log("Leaderboard: achievement " + achievementId); }
}
