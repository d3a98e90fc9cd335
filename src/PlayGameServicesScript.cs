using UnityEngine;
using Prime31;

/// <summary>
/// Hands scores and achievements on to Play Games Services. The leaderboard ids are set in the
/// scene; achievement ids come from each Achievement's playServicesString.
/// </summary>
public class PlayGameServicesScript : GameClass
{
	public string distanceLeaderboardID;
	public string evilWinsLeaderboardID;
	public string goodWinsLeaderboardID;

	#region CLIENT

	public void ReportDistanceScore(long score)
	{
		PlayGameServices.submitScore(distanceLeaderboardID, score);
	}

	public void ReportEvilWinsScore(int score)
	{
		PlayGameServices.submitScore(evilWinsLeaderboardID, score);
	}

	public void ReportGoodWinsScore(int score)
	{
		PlayGameServices.submitScore(goodWinsLeaderboardID, score);
	}

	public void CompleteAchievement(string achievementId)
	{
		PlayGameServices.unlockAchievement(achievementId);
	}

	/// <summary>
	/// Shows the distance leaderboard, the one the options tab links to.
	/// </summary>
	public void ShowLeaderboard()
	{
		PlayGameServices.showLeaderboard(distanceLeaderboardID);
	}

	#endregion
}
