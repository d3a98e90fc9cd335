/*
 * Hero tab showing three upgrade buttons per page, renamed for the villain side. It refreshes
 * button text whenever the game manager's currency event fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroUI : UITab {

	public UpgradeButton upgradeButton1;
	public UpgradeButton upgradeButton2;
	public UpgradeButton upgradeButton3;

	public override string GetTabName () {
		if (InVillainMode()) {
			return "Villains";
		}
		return tabName;
	}

	/// <summary>
	/// Example: 7 heroes give 2; 12 give 3 instead of 4, keeping pages 0–3 for indices 0–11.
	/// </summary>
	public override int GetMaxPageNumber () {
		if (GetEntityManager().GetActiveHeroNumber() == 12) {
			return 3;
		}
		return GetEntityManager().GetActiveHeroNumber() / 3;
	}

	public override void SetButtons () {
		upgradeButton1.Initialize(pageNumber * 3);
		upgradeButton2.Initialize((pageNumber * 3) + 1);
		upgradeButton3.Initialize((pageNumber * 3) + 2);
	}

	public override void UpdatePanel () {
		upgradeButton1.UpdateButton();
		upgradeButton2.UpdateButton();
		upgradeButton3.UpdateButton();
	}

	void Start () {
		// Unsubscribed in OnDestroy so a destroyed tab is not called.
		GetGameManager().updateCurrency += UpdateHeroText;
	}

	void OnDestroy () {
		GetGameManager().updateCurrency -= UpdateHeroText;
	}

	public void UpdateHeroText () {
		upgradeButton1.UpdateText();
		upgradeButton2.UpdateText();
		upgradeButton3.UpdateText();
	}

}
