/*
 * Plays each assigned particle system as soon as the object wakes, and destroys the object
 * destroyTime seconds later.
 */
using UnityEngine;
using System.Collections;

public class FingerTouchAnim : GameClass 
{
	public float destroyTime = 0.00f;
	public ParticleSystem[] particleSystems;

	void Awake()
	{
		StartCoroutine(DestroyIEnumerator());
		for(int b = 0; b < particleSystems.Length; b++)
		{
			particleSystems[b].Play();
		}
	}

	IEnumerator DestroyIEnumerator()
	{
		yield return new WaitForSeconds(destroyTime);
		Destroy(gameObject);
	}
}
