/// <summary>
/// Enums for turn-based match status, participant result, participant status and the user's own
/// view of a match.
/// </summary>
public enum GPGTurnBasedMatchStatus
{
	AutoMatching,
	Active,
	Complete,
	Canceled,
	Expired,
	Deleted
}


public enum GPGTurnBasedParticipantResultStatus
{
	Win,
	Loss,
	Tie,
	None,
	Disconnect,
	Disagreed
}


public enum GPGTurnBasedParticipantStatus
{
	/// <summary>
	/// Unknown is -1, so NotInvited takes 0 and each later member counts up from there.
	/// </summary>
	Unknown = -1,
	NotInvited,
	Invited,
	Joined,
	Declined,
	Left,
	Finished,
	Unresponsive
}


public enum GPGTurnBasedUserMatchStatus
{
	Invited,
	AwaitingTurn,
	YourTurn,
	MatchCompleted
}
