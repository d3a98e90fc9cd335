/*
 * Leaderboard time scopes where no member has the value 0, since Today starts at 1.
 */
using UnityEngine;


namespace Prime31
{
	public enum GPGLeaderboardTimeScope
	{
		Unknown = -1,
		Today = 1,
		ThisWeek,
		AllTime
	}
}
