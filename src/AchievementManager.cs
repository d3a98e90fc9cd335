/*
 * Holds the good, evil and shared achievement sets and keeps counts of completed and unclaimed
 * ones for each mode. SortList builds the display list from the shared set followed by the evil or
 * good set, depending on villain mode. It then runs CheckAchievements, which asks the entity,
 * level, game and spell managers to check their progress and then recounts. Progress reports
 * arrive through CompleteAchievement, which looks the achievement up by ID and recounts only when
 * a tier is newly completed.
 */
using UnityEngine;

	
	

using System.Collections.Generic;

public class AchievementManager : GameClass {



	/// <summary>
	/// Display order read by GetAchievementByOrder; SortList rebuilds it from scratch.
	/// </summary>
	public List<Achievement> sortedAchievements = new List<Achievement>();


	public  Achievement[] goodAchievements;
	public  Achievement[] evilAchievements;
	public Achievement[] allAchievements;

	public int numberOfCompletedGoodAchievements;
	public int numberOfCompletedEvilAchievements;

	public int numberOfUnclaimedGoodAchievements;
	public int numberOfUnclaimedEvilAchievements;

	public void Initialize() {

	}



	/// <summary>
	/// Both modes are counted each time, so the getters can switch with villain mode without a
	/// recount.
	/// </summary>
	public void CalculateNumberOfAchievements() {

		numberOfCompletedEvilAchievements = NumberOfCompletedAchievements (true);
		numberOfCompletedGoodAchievements = NumberOfCompletedAchievements (false);

		numberOfUnclaimedEvilAchievements = NumberOfUnclaimedAchievements (true);
		numberOfUnclaimedGoodAchievements = NumberOfUnclaimedAchievements (false);
	}

	public int GetNumberOfCompletedAchievements() {

		if (InVillainMode ()) {
			return numberOfCompletedEvilAchievements;
		} else {
			return numberOfCompletedGoodAchievements;
		}


	}

	public int GetNumberOfUnclaimedAchievements() {
		
		if (InVillainMode ()) {
			return numberOfUnclaimedEvilAchievements;
		} else {
			return numberOfUnclaimedGoodAchievements;
		}
		
		
	}

	public void SortList () {
		// Cleared first, so repeated calls don't stack duplicate entries.
		sortedAchievements.Clear ();


		for (int i = 0; i < allAchievements.Length; i++) {

			sortedAchievements.Add(allAchievements[i]);

		}

		// Only the current mode's set follows the shared one, so the list length depends on
		// villain mode.
		if (InVillainMode ()) {
		
			for (int i = 0; i < evilAchievements.Length; i++) {
				
				sortedAchievements.Add(evilAchievements[i]);
				
			}
				
		
		} else {

			for (int i = 0; i < goodAchievements.Length; i++) {
				
				sortedAchievements.Add(goodAchievements[i]);
				
			}
		}

		this.CheckAchievements ();




	}


	public void CheckAchievements()
	{
		
		this.GetEntityManager ().CheckAllPlayersForAchievements ();

		this.GetLevelManager ().CheckAllAchievements ();

		this.GetGameManager ().CheckAllAchievements ();

		this.GetSpellManager().CheckAchievementSpells();



		CalculateNumberOfAchievements ();
		
		
		
	}

	public void CompleteAchievement(AchievementID achievementID, double amount) {
		
		Achievement activeAchievement = FindAchievementByID (achievementID);
		
		if (activeAchievement != null) {

			// Nothing happens below the current tier's goal or when that tier is already
			// completed, so a report repeated for the same tier changes nothing.
			if (activeAchievement.CheckAchievementGoal (amount)) {
				if (!activeAchievement.IsAchievementCompleted ()) {
					activeAchievement.CompleteAchievement ();
					CalculateNumberOfAchievements ();
				}
				
				
			}
		}
	}

	/// <summary>
	/// Searches good, then evil, then shared achievements and returns the first ID match, or null
	/// when there is none.
	/// </summary>
	public  Achievement FindAchievementByID(AchievementID achievementID) {
		
		for (int i = 0; i < goodAchievements.Length; i++) {
			
			if (goodAchievements[i].achievementID == achievementID) {
				return goodAchievements[i];
			}
			
			
		}

		for (int i = 0; i < evilAchievements.Length; i++) {
			
			if (evilAchievements[i].achievementID == achievementID) {
				return evilAchievements[i];
			}
			
			
		}

		for (int i = 0; i < allAchievements.Length; i++) {
			
			if (allAchievements[i].achievementID == achievementID) {
				return allAchievements[i];
			}
			
			
		}

		
		return null;
	}



	/// <summary>
	/// An achievement counts when its current tier is completed but not claimed. Shared
	/// achievements are added whichever mode is counted, so they appear in both the good and evil
	/// totals.
	/// </summary>
	public  int NumberOfUnclaimedAchievements(bool evil) {
		
		
		int amount = 0;

		if (!evil) {
			
			for (int i = 0; i < goodAchievements.Length; i++) {
				
				if (goodAchievements[i].IsAchievementCompleted ()) {
					
					if (!goodAchievements[i].IsAchievementClaimed ()) {
						amount++;
					}
					
					
				}	
			}
		} else {

			for (int i = 0; i < evilAchievements.Length; i++) {
				
				if (evilAchievements[i].IsAchievementCompleted ()) {
					
					if (!evilAchievements[i].IsAchievementClaimed ()) {
						amount++;
					}
					
					
				}	
			}
		}

		for (int i = 0; i < allAchievements.Length; i++) {
			
			if (allAchievements[i].IsAchievementCompleted ()) {
				
				if (!allAchievements[i].IsAchievementClaimed ()) {
					amount++;
				}
				
				
			}	
		}
		
		
		return amount;
	}



	/// <summary>
	/// Counts completed current tiers in the chosen mode's set plus the shared set; one completed
	/// good and one completed shared achievement give 2 for good.
	/// </summary>
	public  int NumberOfCompletedAchievements(bool evil) {
		
		
		int amount = 0;
		if (!evil) {
			
			for (int i = 0; i < goodAchievements.Length; i++) {
				
				if (goodAchievements[i].IsAchievementCompleted ()) {
					amount++;
					
					
				
				}	
			}
		} else {

			for (int i = 0; i < evilAchievements.Length; i++) {
				
				if (evilAchievements[i].IsAchievementCompleted ()) {
					amount++;
					
					
					
				}	
			}
		}

		for (int i = 0; i < allAchievements.Length; i++) {
			
			if (allAchievements[i].IsAchievementCompleted ()) {
				amount++;
				
				
				
			}	
		}

		
		return amount;
	}

	public Achievement GetAchievementByOrder(int number) {

		// Positions at or past the list's count return null, which AchievementButton treats as an
		// empty slot.
		if (number < sortedAchievements.Count && sortedAchievements[number] != null) {

			return sortedAchievements[number];
		}
		
		return null;
	}
	
}
