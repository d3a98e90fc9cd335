/*
 * Drives the good side to the first tower, where a panel offers two perks. Picking a perk stores
 * its unlock and changes hero DPS, and refreshing the offer costs 15 gems or opens the gem-store
 * prompt. AtTower either starts a saved game at distance 46 or continues a given host, tapping and
 * waiting until the panel's perk name shows.
 */
using Prime31;
using Xunit;

/// <summary>The tower's perk panel offers perks; picking gives the bonus; refreshing costs gems.</summary>
public class PerkTests
{
	/// <summary>A saved game 4 steps before the first tower (50), marched until the perk panel opens.</summary>
	static GameHost AtTower(GameHost host = null)
	{
		if (host == null)
		{
			host = Play.SavedGame(("GoodDistance", "46"));
		}
		// At most 60 rounds of a tap and half a second each, 30 s of game time in all; the assert
		// below fails if the panel never opens.
		for (int i = 0; i < 60 && Play.Text(host, "perkName") == null; i++)
		{
			host.Click("TapButton");
			host.Wait(0.5f);
		}
		Assert.NotNull(Play.Text(host, "perkName"));
		return host;
	}

	[Fact]
	public void PickingAnOfferedPerkGivesItsBonus()
	{
		// A saved offer: Fury (+25% DPS) and Greed.
		GameHost host = Play.SavedGame(("GoodDistance", "46"), ("GoodProposedPerk1", (int)PerkID.BonusHalf), ("GoodProposedPerk2", (int)PerkID.BonusGold));
		host.Wait(0.5f);
		Assert.Equal("<size=25>DPS </size>10", Play.Text(host, "Hero2/entityDPS"));

		AtTower(host);
		Assert.Equal("Fury", Play.Text(host, "Perk1/perkName"));
		Assert.Equal("+25% DPS.", Play.Text(host, "Perk1/perkDesc"));
		Assert.True(host.Click("Perk1"));

		Assert.Equal(1, P31Prefs.getInt("BonusHalfUnlockedGood"));
		Assert.Null(Play.Text(host, "perkName"));
		host.Click("HeroTab");
		// 10 DPS plus 25% is 12.5, shown as 12.
		Assert.Equal("<size=25>DPS </size>12", Play.Text(host, "Hero2/entityDPS"));
	}

	[Fact]
	public void RefreshingTheOfferCostsFifteenGems()
	{
		GameHost host = AtTower();
		Assert.True(host.Click("RefreshPerks"));
		Assert.Equal("Refresh your perks.", Play.Text(host, "currencyPanelText"));
		Assert.Equal("-15", Play.Text(host, "currencyPanelCost"));
		Assert.True(host.Click("NotificationYes"));

		// 100 starting gems minus the 15-gem refresh leaves 85.
		Assert.Equal(85, P31Prefs.getInt("Gems"));
		Assert.NotNull(Play.Text(host, "Perk1/perkName"));
		Assert.NotEqual(0, P31Prefs.getInt("GoodProposedPerk1"));
	}

	[Fact]
	public void RefreshWithoutGemsOffersTheGemStoreAndKeepsTheOffer()
	{
		GameHost host = AtTower();
		P31Prefs.setInt("Gems", 10);
		int offered = P31Prefs.getInt("GoodProposedPerk1");
		host.Click("RefreshPerks");
		host.Click("NotificationYes");

		Assert.Equal("You don't have enough gems, wanna get some more?", Play.Text(host, "generalText"));
		Assert.Equal(10, P31Prefs.getInt("Gems"));
		// The refused refresh leaves both the gems and the stored first offer unchanged.
		Assert.Equal(offered, P31Prefs.getInt("GoodProposedPerk1"));
	}
}
