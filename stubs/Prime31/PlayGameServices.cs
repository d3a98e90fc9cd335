// Stand-in for the Prime31 Play Game Services plug-in: keeps submitted scores and unlocked achievements in
// memory and prints the leaderboards to standard output when they are shown. No sign-in.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prime31
{
	public static class PlayGameServices
	{
		static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		static readonly List<string> achievements = new List<string>();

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
			if (!achievements.Contains(achievementId))
			{
				achievements.Add(achievementId);
			}
			Console.Error.WriteLine("PlayGameServices: achievement unlocked " + achievementId);
		}

		public static void showLeaderboard(string leaderboardId)
		{
			Console.WriteLine(LeaderboardLine(leaderboardId));
		}

		public static void showLeaderboards()
		{
			foreach (var id in scores.Keys.OrderBy(k => k, StringComparer.Ordinal))
			{
				Console.WriteLine(LeaderboardLine(id));
			}
			Console.WriteLine("Achievements: " + (achievements.Count == 0 ? "none" : string.Join(", ", achievements)));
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
