/*
 * A buyable cheat whose unlocked and on states are save values keyed by the cheat ID's name plus
 * "Unlocked" or "Active", where 1 means set.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public enum CheatID { CheatBigHead, CheatTiny, CheatUpsideDown, CheatCrown, CheatFurries, CheatStarwars, CheatCheekyMode }

public class Cheat : GameClass {

	public CheatID cheatID;
	public string itemName;
	public Skeleton skeleton;
	public int itemCost;
	public string desc;
	public double[] effectValue;

	public string GetDesc(){
		return desc;
	}

	public string GetName(){
		return itemName;
	}

	public int GetCost(){
		return itemCost;
	}

	public Skeleton GetSkeleton(){
		return skeleton;
	}

	public bool IsUnlocked(){
		if (GetSaveManager ().GetSaveData (cheatID + "Unlocked") == 1) {
			return true;
		}
		return false;
	}

	public void Unlock(){
		// Without enough gems nothing is saved, so IsUnlocked stays false for callers.
		if (GetGameManager ().GetGems () >= itemCost) {
			GetGameManager ().AddGems (itemCost * -1);
			GetFlurryManager ().LogGem ("Cheat" + cheatID);
			GetSaveManager ().SaveData (cheatID + "Unlocked", 1);
		} else {
			GetUIManager ().ShowNotification (NotificationUI.notEnoughGems, 0, false);
		}
	}

	public bool IsCheatActive(){
		if (GetSaveManager ().GetSaveData (cheatID + "Active") == 1) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Flips the saved flag, then reapplies camera and entity settings so the change shows at once.
	/// </summary>
	public void Toggle(){
		if (IsCheatActive ()) {
			GetSaveManager ().SaveData (cheatID + "Active", 0);
		} else {
			GetSaveManager ().SaveData (cheatID + "Active", 1);
		}
		GetCameraManager ().UpdateCamera ();
		GetEntityManager ().ApplyCheats ();
	}
}
