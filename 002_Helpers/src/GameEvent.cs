using UnityEngine;

/// <summary>
/// Event that reuses the enemy entity behaviour with nothing added.
/// </summary>
public class GameEvent : EnemyEntity
{
	public GameEvent()
	{
	}
}
