using UnityEngine;

/// <summary>
/// A missile (arrow, fire arrow, rock, potion, cannonball, fireball) that flies to a point and,
/// on arrival, hits whichever enemy is then at the front.
/// </summary>
public class Projectile : GameClass
{
	public float speed = 8f;

	private Vector3 target;
	private double damage;

	public void Initialize(Vector3 newTarget, double newDamage)
	{
		target = newTarget;
		damage = newDamage;
	}

	/// <summary>
	/// Moves speed units a second; the last step lands exactly on the target, and the damage goes
	/// to the front enemy of that moment, if any, before the projectile removes itself.
	/// </summary>
	void Update()
	{
		float step = speed * Time.deltaTime;
		if (Vector3.Distance(transform.position, target) <= step)
		{
			transform.position = target;
			Hit();
		}
		else
		{
			transform.position = Vector3.MoveTowards(transform.position, target, step);
		}
	}

	void Hit()
	{
		EnemyEntity enemy = GetEntityManager().GetFirstActiveEnemy();
		if (enemy != null)
		{
			enemy.DamageEntity(damage, false);
		}
		Destroy(gameObject);
	}
}
