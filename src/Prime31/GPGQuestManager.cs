/*
 * Quest states and quest milestone states, as two enums numbered from zero.
 */
using UnityEngine;


namespace Prime31
{
	public enum GPGQuestState
	{
		Upcoming,
		Open,
		Accepted,
		Completed,
		Expired,
		Failed
	}
	
	
	public enum GPGQuestMilestoneState
	{
		NotCompleted,
		CompletedNotClaimed,
		Claimed
	}
}
