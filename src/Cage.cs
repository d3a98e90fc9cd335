/*
 * Shows a caged prisoner for a character the player can still gain: a purchasable cage follows the
 * purchasable character, and other cages follow the next character to unlock. A coroutine rechecks
 * at the end of every frame. Once the character is bought or unlocked the prisoner hides, except
 * that an unlock cage moves on to the next character while one remains.
 */
using UnityEngine;
using System.Collections;

public class Cage : GameClass {

	public Skeleton prisoner;
	public bool purchasableCage;
	private bool purchased = false;
	public PlayerEntity currentPlayerEntity;

	/// <summary>
	/// Always false when no character is assigned.
	/// </summary>
	bool IsCageUnlocked(){
		if (purchasableCage) {
			if (currentPlayerEntity != null) {
				return currentPlayerEntity.IsPlayerPurchased ();
			}
		} else if (currentPlayerEntity != null) {
			return currentPlayerEntity.IsUnlocked ();
		}
		return false;
	}

	void CheckForUnlock(){
		if (IsCageUnlocked () && !purchased) {
			if (purchasableCage) {
				purchased = true;
				prisoner.gameObject.SetActive (false);
			} else if (GetEntityManager ().GetNextPlayerCharacter () == null) {
				purchased = true;
				prisoner.gameObject.SetActive (false);
			} else {
				currentPlayerEntity = GetEntityManager ().GetNextPlayerCharacter ();
				if (currentPlayerEntity != null) {
					prisoner.SwapSkeleton (currentPlayerEntity.GetSkeleton ());
				}
			}
		}
	}

	void Start(){
		if (purchasableCage) {
			currentPlayerEntity = GetEntityManager ().GetPurchasableCharacter ();
			if (currentPlayerEntity != null) {
				prisoner.SwapSkeleton (currentPlayerEntity.GetSkeleton ());
			}
		} else {
			currentPlayerEntity = GetEntityManager ().GetNextPlayerCharacter ();
			if (currentPlayerEntity != null) {
				prisoner.SwapSkeleton (currentPlayerEntity.GetSkeleton ());
			}
		}

		// With no character to show, the cage starts empty and is marked done, so the polling
		// never swaps it.
		if (IsCageUnlocked () || currentPlayerEntity == null) {
			prisoner.gameObject.SetActive (false);
			purchased = true;
		}
		StartCoroutine (CheckCageIEnumerator ());
	}

	IEnumerator CheckCageIEnumerator(){
		yield return new WaitForEndOfFrame ();
		CheckForUnlock ();
		StartCoroutine (CheckCageIEnumerator ());
	}
}
