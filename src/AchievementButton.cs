/*
 * Shows one achievement in the list and lets the player claim its gem reward. Initialize fetches
 * the achievement for a list position, and UpdatePanel then sets the look: hidden when there is no
 * achievement, a disabled tick when claimed, and otherwise the gem reward, which can be pressed
 * only after the current tier is completed.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementButton : GameClass {

	public Achievement activeAchievement;

	
	public Text achievementDesc;
	
	public Text achievementRewardAmount;
	
	public Transform gemIcon;
	
	
	
	
	public Button upgradeButton;

	public void PressButton() {


		
		if (!activeAchievement.IsAchievementClaimed ()) {
			
			activeAchievement.ClaimAchievement ();
			
		} 

		// After a claim, achievements are checked again and recounted, so the new tier and the
		// counts are current before the core UI redraws.
		this.GetAchievementManager ().CheckAchievements ();
		
		this.GetUIManager().coreUI.UpdatePanel();


	}

	public void UpdatePanel()
	{

		if (activeAchievement != null) {

			achievementRewardAmount.text = "+" + this.ConvertNumberToNiceNumber (activeAchievement.GetRewardAmount ());


			this.gameObject.SetActive (true);

			this.achievementDesc.text = activeAchievement.GetDesc ();
			
			if (activeAchievement.IsAchievementClaimed()) {

				this.upgradeButton.image.sprite = this.GetUIManager().tickSprite;

				this.upgradeButton.interactable = false;

				this.gemIcon.gameObject.SetActive (false);



			} else {

				this.upgradeButton.image.sprite = this.GetUIManager().blankSprite;

				this.gemIcon.gameObject.SetActive (true);

				if (this.activeAchievement.IsAchievementCompleted()) {
				
					this.upgradeButton.interactable = true;
				
				}else {
				
					this.upgradeButton.interactable = false;
				
				}


				
			}
			
			
			
		} else {
			// Positions past the end of the sorted list come back null, and the slot is hidden.
			this.gameObject.SetActive (false);
			
			
		}


	}

	public void Initialize(int number) {

	
		activeAchievement = this.GetAchievementManager ().GetAchievementByOrder (number);

		UpdatePanel ();
		

	}

}
