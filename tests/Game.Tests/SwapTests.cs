/*
 * Checks swapping between the good and evil armies: free once the kill target is reached, 50 gems
 * before it, and refused without enough gems or during a boss. WithEvilArmyAway gives the evil
 * army a saved distance, gold and an offline time ten minutes back, so the swap pays offline gold.
 * Saved reads a prefs value stored as a string and parses it as a double.
 */
using System;
using Prime31;
using Xunit;

public class SwapTests
{
	/// <summary>A saved game whose evil army stands at 40 steps with 500 gold and left ten minutes ago.</summary>
	static GameHost WithEvilArmyAway()
	{
		// The offline time is stored as DateTime.ToBinary text, so the ten minutes are measured
		// against the clock when the test runs.
		return Play.SavedGame(("EvilDistance", "40"), ("EvilGold", "500"), ("EvilOfflineTime", DateTime.Now.AddMinutes(-10).ToBinary().ToString()));
	}

	static double Saved(string key)
	{
		return double.Parse(P31Prefs.getString(key));
	}

	[Fact]
	public void ReachingTheKillTargetOffersAFreeSwapToTheOtherArmy()
	{
		GameHost host = WithEvilArmyAway();
		// Fifty kills meet the good army's target, which a new game shows as 0/50.
		GameManager.gameManager.SetKillCount(50);
		Assert.Equal("Swap armies!", Play.Text(host, "SwapReady/Text"));
		Assert.True(host.Click("SwapArmies"));
		Assert.Equal("+20% <size=25>dps</size> both armies", Play.Text(host, "swapArmiesBonus"));
		Assert.Equal("Swap armies?", Play.Text(host, "NotificationYes/Text"));
		Assert.True(host.Click("NotificationYes"));
		host.Wait(1.5f);

		Assert.Equal(1, P31Prefs.getInt("VillainMode"));
		Assert.Equal(1, P31Prefs.getInt("KillCountTarget"));
		Assert.Equal("While with your other army you earned...", Play.Text(host, "offlineGold"));
		// Offline earnings are the rise in saved evil gold above the 500 set up. The panel shows
		// them formatted with N0 group separators under the current culture.
		double earned = Saved("EvilGold") - 500;
		Assert.True(earned > 0);
		Assert.Equal(earned.ToString("N0"), Play.Text(host, "offlineGoldAmountText"));
		Assert.True(host.Click("NotificationYes"));

		Assert.Equal("Villains", Play.Text(host, "TabTitle"));
		Assert.Equal("100", Play.Text(host, "Gems"));
		// The evil army's kill counter reads 0/100 after the swap, and gems stay at 100, so the
		// free swap cost nothing.
		Assert.Equal("0/100", Play.Text(host, "Kills"));
		Assert.StartsWith("40 ", Play.Text(host, "Distance"));
		Assert.Equal(Saved("EvilGold").ToString("N0"), Play.Text(host, "Gold"));
		Assert.Equal("Warlock", Play.Text(host, "Hero1/entityName"));
	}

	[Fact]
	public void FiftyGemsSwapAtOnceBeforeTheKillTarget()
	{
		GameHost host = Play.NewGame();
		P31Prefs.setInt("NewPlayerButton", 1);
		Assert.True(host.Click("SwapArmies"));
		Assert.Equal("Kill 50 enemies first", Play.Text(host, "swapArmiesBonus"));
		// Before the kill target, the Yes button does not accept. The cheat button swaps for 50
		// gems (100 to 50).
		Assert.False(host.Click("NotificationYes"));
		Assert.True(host.Click("NotificationCheat"));
		host.Wait(1.5f);
		Assert.Equal(1, P31Prefs.getInt("VillainMode"));
		Assert.Equal("50", Play.Text(host, "Gems"));
		Assert.Equal("0/100", Play.Text(host, "Kills"));
	}

	[Fact]
	public void WithoutFiftyGemsOrDuringABossTheArmiesStay()
	{
		GameHost host = Play.NewGame();
		P31Prefs.setInt("NewPlayerButton", 1);
		// Forty-nine gems, one short of the cost, bring up the buy-more prompt.
		GameManager.gameManager.SetGems(49);
		Assert.True(host.Click("SwapArmies"));
		Assert.True(host.Click("NotificationCheat"));
		Assert.Equal("You don't have enough gems, wanna get some more?", Play.Text(host, "generalText"));
		host.Click("NotificationNo");

		GameManager.gameManager.SetGems(100);
		GameManager.gameManager.SetBossMode();
		Assert.True(host.Click("SwapArmies"));
		Assert.True(host.Click("NotificationCheat"));
		host.Wait(1.5f);
		// During boss mode the click is accepted, but after 1.5 s VillainMode stays 0 and gems
		// stay at 100.
		Assert.Equal(0, P31Prefs.getInt("VillainMode"));
		Assert.Equal("100", Play.Text(host, "Gems"));
	}

	[Fact]
	public void CoinsStillFallingWhenTheArmiesSwapPayTheArmyThatDroppedThem()
	{
		// Starts near 98 steps and taps through the boss until BossMode is 0, then swaps at once
		// while coins may still be falling.
		GameHost host = Play.Near(98);
		P31Prefs.setString("EvilGold", "1000000");
		P31Prefs.setInt("TempGoodBossPoints", 3);
		P31Prefs.setInt("TempEvilBossPoints", 7);
		P31Prefs.setInt("NewPlayerButton", 1);
		Play.TapUntil(host, () => Play.Text(host, "BossTime") != null);
		Play.TapUntil(host, () => P31Prefs.getInt("BossMode") == 0);
		double gold = Saved("GoodGold");
		Assert.True(host.Click("SwapArmies"));
		Assert.True(host.Click("NotificationCheat"));
		host.Wait(1.5f);

		Assert.Equal(1, P31Prefs.getInt("VillainMode"));
		Assert.Equal(4, P31Prefs.getInt("TempGoodBossPoints"));
		Assert.Equal(7, P31Prefs.getInt("TempEvilBossPoints"));
		// Coins that land after the swap go to GoodGold, which rises by at least 1, while EvilGold
		// stays at the million set up. Good boss points rise from 3 to 4 and evil boss points stay
		// at 7.
		Assert.InRange(Saved("GoodGold"), gold + 1, 100000);
		Assert.Equal(1000000, Saved("EvilGold"));
	}
}
