/*
 * Shows the sorted achievement list three at a time on three buttons and sorts the list again on
 * each refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementsUI : UITab {
	public AchievementButton achievementButton1;
	public AchievementButton achievementButton2;
	public AchievementButton achievementButton3;

	public override int GetMaxPageNumber() {
		
		// Last zero-based page index; 7 achievements give (7 - 1) / 3 = 2, so pages 0 to 2.
		return (this.GetAchievementManager ().sortedAchievements.Count -1 )/ 3;

	}

	public override void SetButtons ()
	{
		this.GetAchievementManager ().SortList ();

		// Page 1 shows positions 3, 4 and 5.
		achievementButton1.Initialize (pageNumber * 3);

		achievementButton2.Initialize (pageNumber * 3 + 1);

		achievementButton3.Initialize (pageNumber * 3 + 2);

	}
	public override void UpdatePanel ()
	{
		this.achievementButton1.UpdatePanel ();
		
		this.achievementButton2.UpdatePanel ();
		
		this.achievementButton3.UpdatePanel ();

		SetButtons();
	}

}
