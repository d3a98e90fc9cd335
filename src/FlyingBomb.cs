/*
 * Drifts a tappable bomb leftward with the scrolling level. When the first touch lands on its
 * collider, it spawns an explosion effect, damages the first active enemy and destroys itself. It
 * also destroys itself when it leaves the x range from -25 to 15, or when the game manager raises
 * refreshGame while the bomb is subscribed.
 */
using UnityEngine;

public class FlyingBomb : GameClass 
{
	public Collider2D colliderToCheck;
	float speed = 1.00f;
	public ParticleSystem particleSystem;

	public void Explode()
	{
		Instantiate(particleSystem.transform, transform.position, Quaternion.identity).GetComponent<ParticleSystem>().Play();
		ExplodeBomb ();
		Destroy(gameObject);
	}

	public void ExplodeBomb()
	{
		if (GetEntityManager().GetFirstActiveEnemy () != null) 
		{
			// Damage is ten times the total DPS for the current villain-mode flag, so a total DPS
			// of 200 deals 2000.
			GetEntityManager().GetFirstActiveEnemy().DamageEntity(GetEntityManager().GetTotalDPS(InVillainMode()) * 10.00d, false);
		}
	}

	void Start()
	{
		GameManager.gameManager.refreshGame += DestroyBomb;
	}
	
	void DestroyBomb()
	{
		Destroy (gameObject);
	}
	
	void OnDestroy()
	{
		// Unsubscribing here and in OnDisable stops refreshGame from calling into a bomb that is
		// gone or inactive.
		GameManager.gameManager.refreshGame -= DestroyBomb;
	}
	
	void OnEnable()
	{
		GameManager.gameManager.refreshGame += DestroyBomb;
	}
	
	void OnDisable()
	{
		GameManager.gameManager.refreshGame -= DestroyBomb;
	}

	void LateUpdate()
	{
		float moveAddition = 0.00f;
		if (GetLevelManager().IsMoving()) 
		{
			moveAddition = GetLevelManager().GetMoveSpeed();
		}
		if (this.transform.position.x > 15.00f) 
		{
			Destroy(this.gameObject);
		}
		
		// While the level moves, its move speed is added to the base speed of 1, so a move speed
		// of 4 carries the bomb 5 units left per second.
		transform.Translate (Vector3.left * Time.deltaTime * (speed + moveAddition));
		
		if (this.transform.position.x < -25.00f) 
		{
			Destroy(this.gameObject);
		}

		if (Input.touchCount > 0) // if there is any touch
		{
			Vector3 touchPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
			Vector2 touchPos2D = new Vector2(touchPos.x, touchPos.y);
			// OverlapPoint returns a single collider at the touched world point, and the bomb
			// explodes only when that collider is this one.
			if(colliderToCheck == Physics2D.OverlapPoint(touchPos2D))
			{
				Explode();
			}
		}
	}



}
