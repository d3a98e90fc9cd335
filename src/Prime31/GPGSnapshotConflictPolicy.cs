/*
 * Snapshot conflict policies valued 2 and 3, so the default 0 names no member.
 */
using UnityEngine;
using P31RestKit;


namespace Prime31
{
	public enum GPGSnapshotConflictPolicy
	{
		LastKnownGood = 2,
		MostRecentlyModified = 3
	}
}
