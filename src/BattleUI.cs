/*
 * Fills the end-of-battle panel. The winning side gets Victory and its win bonus, and the losing
 * side gets Defeat and an empty bonus; both sides show their first player's icon and their
 * unearned boss points.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleUI : UITab {

	public Text evilOutcomeText;
	public Text goodOutcomeText;
	public Text evilReward;
	public Text goodReward;
	public Text evilBonus;
	public Text goodBonus;
	public UICharacterIcon evilIcon;
	public UICharacterIcon goodIcon;

	public override void UpdatePanel(){
		if (GetLevelManager().EvilVictory()) {
			// A bonus of 20 from GetVictoryBonus reads "+20% win bonus".
			evilBonus.text = "+"+GetGameManager().GetVictoryBonus(true)+"% win bonus";
			goodBonus.text = string.Empty;

			evilOutcomeText.text = "Victory";
			goodOutcomeText.text = "Defeat";
		} else {
			goodBonus.text = "+"+GetGameManager().GetVictoryBonus(false)+"% win bonus";
			evilBonus.text = string.Empty;

			evilOutcomeText.text = "Defeat";
			goodOutcomeText.text = "Victory";
		}

		evilIcon.SetImage (GetEntityManager ().GetFirstPlayerSkeleton (true));
		goodIcon.SetImage (GetEntityManager ().GetFirstPlayerSkeleton (false));

		evilReward.text =  "+"+ConvertNumberToNiceNumber(GetGameManager().GetUnearnedEvilBossPoints());
		goodReward.text =   "+"+ConvertNumberToNiceNumber(GetGameManager().GetUnearnedGoodBossPoints());
	}
}
