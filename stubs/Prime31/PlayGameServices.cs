// Stand-in for the Prime31 Play Game Services plug-in: keeps submitted scores in memory, logs unlocked
// achievements and prints a leaderboard to standard output when it is shown. No sign-in.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class PlayGameServices
	{
		static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		public static void submitScore(string leaderboardId, long score)
		{
			long best;
			if (!scores.TryGetValue(leaderboardId, out best) || score > best)
			{
				scores[leaderboardId] = score;
			}
			Console.Error.WriteLine("PlayGameServices: score " + score + " submitted to " + leaderboardId);
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification = true)
		{
			Console.Error.WriteLine("PlayGameServices: achievement unlocked " + achievementId);
		}

		public static void showLeaderboard(string leaderboardId)
		{
			Console.WriteLine(LeaderboardLine(leaderboardId));
		}

		/// <summary>Host/test-facing: the highest score submitted to the leaderboard, 0 when none.</summary>
		public static long GetScore(string leaderboardId)
		{
			long best;
			return scores.TryGetValue(leaderboardId, out best) ? best : 0;
		}

		static string LeaderboardLine(string leaderboardId)
		{
			long best;
			return "Leaderboard " + leaderboardId + ": " + (scores.TryGetValue(leaderboardId, out best) ? best.ToString() : "no score");
		}
	}
}
