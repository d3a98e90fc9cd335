using UnityEngine;

/// <summary>
/// Event that reuses the enemy entity behaviour; the quest giver is one, and its arrival offers a
/// new quest.
/// </summary>
public class GameEvent : EnemyEntity
{
	public GameEvent()
	{
	}

	override public void InRange()
	{
		// Only on the moving frame it arrives, and never over a quest already running.
		if (GetLevelManager().IsMoving() && !GetQuestManager().IsQuestActive())
		{
			GetQuestManager().StartNewQuest();
		}

		Stopped();
	}
}
