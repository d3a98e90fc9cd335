/*
 * Checks the perk tower at 50 steps: with perks left it offers two perk cards and hides the
 * distance, and with only one good perk left no tower shows. Both tests start from Play.Near at 48
 * steps.
 */
using System;
using Prime31;
using Xunit;

public class TowerTests
{
	[Fact]
	public void WithPerksToOfferATowerAppearsAtFiftyStepsAndOffersThem()
	{
		GameHost host = Play.Near(48, "GoodLastTower");
		Play.TapUntil(host, () => Play.Text(host, "Perk1/perkName") != null);
		Assert.NotNull(Play.Text(host, "Perk2/perkName"));
		Assert.Null(Play.Text(host, "Distance"));
		Assert.Equal(50, P31Prefs.getInt("GoodLastTower"));
	}

	[Fact]
	public void WithOnlyOnePerkLeftNoTowerAppears()
	{
		GameHost host = Play.Near(48, "GoodLastTower");
		foreach (Perk perk in MainScene.perkManager.allPerks)
		{
			// Unlocks every perk that is neither BonusGold nor in the evil list, leaving BonusGold
			// as the only good perk to offer.
			if (perk.perkID != PerkID.BonusGold && Array.IndexOf(MainScene.perkManager.perksEvil, perk) < 0)
			{
				P31Prefs.setInt(perk.perkID + "UnlockedGood", 1);
			}
		}
		// GoodLastTower reaching 50 shows the tower point was passed. Three more seconds give any
		// perk cards time to appear.
		Play.TapUntil(host, () => P31Prefs.getInt("GoodLastTower") == 50);
		host.Wait(3);
		Assert.Null(Play.Text(host, "Perk1/perkName"));
		Assert.NotNull(Play.Text(host, "Distance"));
	}
}
