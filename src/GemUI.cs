/*
 * Gem shop tab: disables each power button while its mode is running, and labels the buttons with
 * the current gold-rain amount and durations.
 */
using UnityEngine;
using UnityEngine.UI;

public class GemUI : UITab {

	public Button goldRainButton;
	public Button doomButton;
	public Button dashButton;

	public Text goldText;
	public Text doomText;
	public Text dashText;

	public override void UpdatePanel () {

		if (GetLevelManager().GoldRainMode()) {
			goldRainButton.interactable = false;
		}
		else {
			goldRainButton.interactable = true;
		}

		if (GetLevelManager().DashMode()) {
			dashButton.interactable = false;
		}
		else {
			dashButton.interactable = true;
		}

		if (GetLevelManager().DoomMode()) {
			doomButton.interactable = false;
		}
		else {
			doomButton.interactable = true;
		}

		goldText.text = "Rain " + ConvertNumberToNiceNumber(GetGameManager().GetGoldForGoldRain()) + " gold from the sky.";
		// Durations are 15 seconds plus the level bonus.
		doomText.text = "Rain fire, gain x25 damage for " + (15 + GetLevelManager().GetBonus(BonusID.BonusDoomLength)) + " secs.";
		dashText.text = "Move at x3 speed for " + (15 + GetLevelManager().GetBonus(BonusID.BonusDashLength)) + " secs.";
	}
}
