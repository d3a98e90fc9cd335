/*
 * Tracks one tiered achievement whose progress is saved under keys built from achievementID plus
 * "Level", "Completed" and "Claimed". The saved Level value counts claimed tiers, so the current
 * tier is that count plus one, and goals, rewardAmount and playServicesString are read at tier
 * minus one. Progress runs in order: CheckAchievementGoal tests a value against the current tier's
 * goal, CompleteAchievement records the tier and reports it to play services, and ClaimAchievement
 * pays gems and moves to the next tier.
 */
using UnityEngine;

public enum AchievementID { None, AchievementDistance, AchievementGold, AchievementEnemiesKilled, AchievementBossesKilled, AchievementBattles, AchievementCharacterLevels, AchievementGoodTotal, AchievementEvilTotal, AchievementResearch, AchievementSpell, AchievementLocation }

public enum AchievementType { AchievementDistance, AchievementGold, AchievementEnemiesKilled, AchievementBossesKilled, AchievementBattles, AchievementCharacterLevels, AchievementGoodTotal, AchievementEvilTotal, AchievementResearch, AchievementSpell, AchievementLocation }

public class Achievement : GameClass
{
	public AchievementID achievementID;
	public int[] rewardAmount;
	/// <summary>
	/// One threshold per tier; the current tier reads goals[tier - 1].
	/// </summary>
	public double[] goals;
	public AchievementType achievementType;
	public EntityID entityID;
	public ResearchID researchID;
	public LocationID locationID;
	/// <summary>
	/// Play services identifiers, one per tier, indexed the same way as goals.
	/// </summary>
	public string[] playServicesString;

	public string GetDesc ()
	{


		double value = 0;
		
		// Once every tier is claimed the last goal is shown, because tier minus one would index
		// past the end of goals.
		if (IsAchievementClaimed ()) {
			 value = goals [goals.Length - 1];

		} else {
			 value = goals [GetAchievementLevel () -1];
		}

		if (achievementType == AchievementType.AchievementBattles) {
			return "Fight " + this.ConvertNumberToNiceNumber (value) + " battles.";
		} else if (achievementType == AchievementType.AchievementEvilTotal) {
			return "Gain " + this.ConvertNumberToNiceNumber (value) + " levels across your evil army.";
		} else if (achievementType == AchievementType.AchievementGoodTotal) {
			return "Gain " + this.ConvertNumberToNiceNumber (value) + " levels across your good army.";
		} else if (achievementType == AchievementType.AchievementCharacterLevels) {
			return "Get " + this.GetEntityManager ().FindPlayerByEntity (entityID).entityName +" to lvl " + this.ConvertNumberToNiceNumber (value) + ".";
		} else if (achievementType == AchievementType.AchievementBossesKilled) {
			return "Kill " + this.ConvertNumberToNiceNumber (value) + " bosses.";
		} else if (achievementType == AchievementType.AchievementEnemiesKilled) {
			return "Kill " + this.ConvertNumberToNiceNumber (value) + " enemies.";
		} else if (achievementType == AchievementType.AchievementDistance) {
			return "Reach " + this.ConvertNumberToNiceNumber (value) + " steps.";
		} else if (achievementType == AchievementType.AchievementGold) {
			return "Earn " + this.ConvertNumberToNiceNumber (value) + " gold.";
		} else if (achievementType == AchievementType.AchievementResearch) {
			// Research and spell entries show a name and no number; the spell lookup uses
			// researchID as its key.
			return "Max out " + this.GetResearchManager ().FindResearchByID(researchID).researchName + ".";
		} else if (achievementType == AchievementType.AchievementSpell) {
			return "Max out " + this.GetSpellManager ().GetSpellByID(researchID).researchName + ".";
		}else if (achievementType == AchievementType.AchievementLocation) {
			return "Unlock " + this.GetLevelManager ().FindLocationById (locationID).locationName + ".";
		} 

		// Achievement types without a branch get an empty description.
		return string.Empty;
		
	}

	public int GetRewardAmount() {
		
		// Returning 0 once claimed also keeps the rewardAmount index in range after the tier has
		// passed its length.
		if (IsAchievementClaimed ()) {
			return 0;

		}

	

		return rewardAmount [GetAchievementLevel () - 1];

	}
	 
	public int GetAchievementLevel() {
		// The saved value counts claimed tiers, so a fresh save (0) gives tier 1, and three claims
		// give tier 4.
		return GetSaveManager ().GetSaveData (achievementID.ToString () + "Level") + 1;

	}

	public void SetAchievementLevel(int amount) {
		GetSaveManager ().SaveData (achievementID.ToString () + "Level", amount);
	}


	
	public bool CheckAchievementGoal(double amount) {

		// Past the last tier there is no goal to meet. Example: with goals {100, 1000} at tier 2,
		// any amount of 1000 or more returns true.
		if (GetAchievementLevel () > goals.Length) {
			return false;
		}
		
		if (amount >= goals [GetAchievementLevel () - 1]) {
			return true;
		}
		
		return false;
		
	}

	public bool IsAchievementCompleted() {


		// Completed holds the tier number saved by CompleteAchievement; once ClaimAchievement
		// advances the tier the two differ, so each new tier starts uncompleted.
		if (GetSaveManager ().GetSaveData (achievementID.ToString () + "Completed") == GetAchievementLevel ()) {
			return true;
		
		}

		
		return false;
	}

	public bool IsAchievementClaimed() {

		// A tier beyond rewardAmount.Length means every reward has been taken.
		if (GetAchievementLevel () > rewardAmount.Length) {
			return true;

		}

		if (GetSaveManager ().GetSaveData (achievementID.ToString () + "Claimed") == GetAchievementLevel ()) {
			return true;
			
		}
		
		
		return false;
	}

	public void CompleteAchievement() {
		
		// A repeat call for the same tier does nothing, so play services is told about it once
		// from here.
		if (!IsAchievementCompleted ()) {

			this.GetGameManager().playGameServices.CompleteAchievement(playServicesString[GetAchievementLevel () -1]);
			GetSaveManager ().SaveData (achievementID.ToString () + "Completed", GetAchievementLevel ());
			
			
		}
	}

	public void ClaimAchievement() {
		if (!IsAchievementClaimed ()) {
			// Gems are added before the Claimed key and tier are saved; GetRewardAmount must still
			// see the unclaimed tier, or it would return 0.
			GetGameManager ().AddGems (GetRewardAmount ());
			GetSaveManager ().SaveData (achievementID.ToString () + "Claimed", GetAchievementLevel ());

			// Saves the current tier as the claimed count, so GetAchievementLevel now returns one
			// more; tier 2 becomes tier 3.
			SetAchievementLevel (GetAchievementLevel ());

			
		}

	}

	public bool IsAchievementMaxed() {
		
		// Maxed once the tier has run past goals, for example tier 4 with three goals.
		if (GetAchievementLevel () > goals.Length) {
			return true;
			
		}
		
		return false;
	}


	
}
