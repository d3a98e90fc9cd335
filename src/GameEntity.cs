/*
 * Declares the enums that describe a creature, and the base entity component that caches its
 * Skeleton and Animator. The component keeps its virtual Moving hook subscribed to the level
 * manager's moving event while enabled. Subclasses override OnAwake for setup at the end of Awake,
 * and Moving to react when that event fires.
 */
using UnityEngine;

public enum CreatureRole { Soldier, Farmer }

public enum CreatureRace { Human, Goblin, Orc, Undead }

public enum CreatureGender { Male, Female }

public enum CreatureClass { Melee, Ranged, Magic }

public enum WeaponType { Sword, Bow, Staff }

public class GameEntity : GameClass 
{
	public string entityName;
	public CreatureGender gender;
	public CreatureRace race;
	public CreatureRole role;
	public CreatureClass creatureClass;
	public Skeleton skeleton;
	public Animator animator;
	public bool evil;
	public WeaponType weaponType;

	void Awake()
	{
		skeleton = this.gameObject.GetComponent<Skeleton>();
		// An Animator assigned in the inspector is kept, and only a missing one is looked up on
		// this object.
		if (animator == null) 
		{
			animator = GetComponent<Animator>();
		}

		// Unity calls OnEnable after Awake on an active object; each OnEnable removes Moving before
		// adding it, so it is listed once.
		GameManager.gameManager.levelManager.moving += Moving;


		// OnAwake runs last, after the skeleton, the animator and the subscription are in place.
		OnAwake();
	}

	void OnEnable()
	{
		GameManager.gameManager.levelManager.moving -= Moving;
		GameManager.gameManager.levelManager.moving += Moving;
	}

	void OnDisable()
	{
		// OnDisable and OnDestroy both unsubscribe, so the event does not reach a disabled or
		// destroyed entity, and removing a handler that is not listed has no effect.
		GameManager.gameManager.levelManager.moving -= Moving;
	}

	void OnDestroy()
	{
		GameManager.gameManager.levelManager.moving -= Moving;
	}

	public bool IsEvil()
	{
		return evil;
	}
	
	public virtual void OnAwake()
	{
	}

	public virtual void Moving()
	{
	}

	public Skeleton GetSkeleton()
	{
		return skeleton;
	}
}
