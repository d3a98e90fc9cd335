/*
 * On death the boss unlocks up to two linked locations, and on damage it updates the boss health
 * bar. On reaching range it may play a conversation before the boss fight starts. Its health grows
 * with the next boss distance.
 */
using UnityEngine;
using System.Collections;

public class BossEntity : EnemyEntity {
	
	public PlayerEntity linkedPlayer;
	public Location linkedLocation;
	public Location linkedLocation2;

	public override void OnDead(){
		GetUIManager ().bossKillUI.SetLocationText ();
		if (linkedLocation != null) {
			// The travel button flashes only for a location that was still locked.
			if (!linkedLocation.IsLocationUnlocked ()) {
				linkedLocation.UnlockLocation ();
				GetUIManager ().coreUI.SetTravelButtonToFlash ();
			}
		}

		if (linkedLocation2 != null) {
			if (!linkedLocation2.IsLocationUnlocked ()) {
				linkedLocation2.UnlockLocation ();
				GetUIManager ().coreUI.SetTravelButtonToFlash ();
			}
		}

		PlayerEntity[] bossList = GetEntityManager ().goodBosses;
		if (InVillainMode ()) {
			bossList = GetEntityManager ().evilBosses;
		}

		// Example: a next boss distance of 301 with four bosses gives 300 / 100 = 3, which is
		// below 4, so the conversation is closed.
		if ((GetEntityManager ().GetNextBossDistance () - 1) / 100 < bossList.Length) {
			GetConversationManager ().FinishConversation ();
		}

		GetUIManager ().coreUI.UpdatePanel ();
	}

	public override void OnDamage(){
		GetUIManager().coreUI.UpdateBossHealthBar(GetTempHealth(), GetMaxHealth());
	}

	public override void InRange(){
		GetConversationManager ().FinishConversation ();
		Stopped ();
		if (bossConversation != null) {
			GetConversationManager ().StartBossConversation (bossConversation);
			GetUIManager().coreUI.UpdateModeText();
			// The fight starts eight seconds later, leaving time for the conversation; BossStart
			// is where indestructable is cleared.
			StartCoroutine (BossStartIEnumerator ());
		} else {
			BossStart ();
		}
	}

	IEnumerator BossStartIEnumerator(){
		yield return new WaitForSeconds (8);
		BossStart ();
	}

	public void BossStart(){
		indestructable = false;
		GetGameManager ().SetBossFightMode ();
		GetUIManager ().coreUI.UpdatePanel ();
		GetUIManager ().coreUI.ShowBossPanel ();
	}

	public override void SetMaxHealth(){
		base.SetMaxHealth ();
		double scalingFactor = 1;
		if(GetEntityManager().GetNextBossDistance() >= 1000){
			scalingFactor = 2.5;
		}else if(GetEntityManager().GetNextBossDistance() >= 500){
			scalingFactor = 1.5;
		}

		// Example: base health 10 at distance 600 uses factor 1.5, giving (5 + 600 / 100 * 10) *
		// 1.5 = 97.5. From 1000 on the factor is 2.5.
		maxHealth = (5 + (GetEntityManager ().GetNextBossDistance () / 100 * maxHealth)) * scalingFactor;
	}
}
