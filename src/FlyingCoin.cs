/*
 * Moves a tappable coin leftward with the scrolling level. When the first touch hits its collider,
 * it plays a particle effect, has the level manager spawn a coin worth the base gold per enemy at
 * its position, and destroys itself. Leaving the x range from -25 to 15, or a refreshGame event
 * from the game manager, also destroys it.
 */
using UnityEngine;

public class FlyingCoin : GameClass 
{
	public Collider2D colliderToCheck;
	float speed = 1.00f;
	public ParticleSystem particleSystem;
	
	public void Explode()
	{
		Instantiate(particleSystem.transform, transform.position, Quaternion.identity).GetComponent<ParticleSystem>().Play();
		// The spawn point keeps x and y and forces z to 0.
		GetLevelManager().InstantiateCoin(new Vector3(transform.position.x, transform.position.y, 0.00f), GetGameManager().CalculateBaseGoldPerEnemy());
		Destroy(gameObject);
	}
	
	void Start()
	{
		GameManager.gameManager.refreshGame += DestroyCoin;
	}
	
	void DestroyCoin()
	{
		Destroy (gameObject);
	}
	
	void OnDestroy()
	{
		GameManager.gameManager.refreshGame -= DestroyCoin;
	}
	
	void OnEnable()
	{
		GameManager.gameManager.refreshGame += DestroyCoin;
	}
	
	void OnDisable()
	{
		GameManager.gameManager.refreshGame -= DestroyCoin;
	}
	
	void LateUpdate()
	{
		float moveAddition = 0.00f;
		if (GetLevelManager().IsMoving()) 
		{
			moveAddition = GetLevelManager().GetMoveSpeed();
		}
		// The right-edge check runs before the move and the left-edge check runs after it, so a
		// coin placed beyond 15 or drifting past -25 is destroyed that frame.
		if (this.transform.position.x > 15.00f) 
		{
			Destroy(this.gameObject);
		}
		
		transform.Translate (Vector3.left * Time.deltaTime * (speed + moveAddition));
		
		if (this.transform.position.x < -25.00f) 
		{
			Destroy(this.gameObject);
		}
		
		if (Input.touchCount > 0) // if there is any touch
		{
			// Only the first touch is tested. Its screen position becomes a world point, and z is
			// dropped for the 2D overlap test.
			Vector3 touchPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
			Vector2 touchPos2D = new Vector2(touchPos.x, touchPos.y);
			if(colliderToCheck == Physics2D.OverlapPoint(touchPos2D))
			{
				Explode();
			}
		}
	}
}
