/*
 * Checks heroes through a running game. On the hero tab gold buys levels and unlocks at a cost
 * that rises each level, and heroes page across the tab. The hero panel ranks a hero up once it
 * has both the level and the gold, and gems or a store purchase free the heroes of the prison and
 * the new player deal. Each shortfall ends in a notice and leaves prefs and gold as they were.
 * AtThePrison sets the prefs that open the prison and the main location, then travels there from a
 * new game.
 */
using Prime31;
using Xunit;

/// <summary>The hero tab, the hero panel with its ranks, and the heroes paid with gems or in the store.</summary>
public class HeroTests
{
	[Fact]
	public void HeroesUnlockAndUpgradeWithGoldAtAGrowingCost()
	{
		GameHost host = Play.NewGame();
		GameManager.gameManager.AddGold(35);
		Assert.True(host.Click("HeroTab"));
		Assert.Equal("-5", Play.Text(host, "Hero1/entityCost"));
		// 35 − 5 leaves 30. The level pref counts upgrades, so pref 1 shows lvl 2, and the next
		// cost is 6.
		host.Click("UpgradeHero1");
		Assert.Equal("30", Play.Text(host, "Gold"));
		Assert.Equal("<size=25>lvl </size>2", Play.Text(host, "Hero1/entityLevel"));
		Assert.Equal("-6", Play.Text(host, "Hero1/entityCost"));
		Assert.Equal(1, P31Prefs.getInt("HumanFighterLevel"));

		// A locked hero asks first, then costs its unlock price.
		Assert.Null(Play.Text(host, "Hero3/entityName"));
		// An unlock click first opens a confirm notice with the name and price; nothing is spent
		// until Yes.
		host.Click("UpgradeHero2");
		Assert.Equal("Cleric", Play.Text(host, "unlockHeroName"));
		Assert.Equal("-25", Play.Text(host, "unlockHeroCost"));
		Assert.Equal("Unlock?", Play.Text(host, "NotificationYes/Text"));
		host.Click("NotificationYes");
		// 30 − 25 = 5. The Cleric's next cost, 12, is more than the 5 gold left, so it is wrapped
		// in a red color tag.
		Assert.Equal("5", Play.Text(host, "Gold"));
		Assert.Equal(1, P31Prefs.getInt("HumanClericUnlocked"));
		Assert.Equal("Archer", Play.Text(host, "Hero3/entityName"));
		Assert.Equal("<color=#FF3D3DFF>-12</color>", Play.Text(host, "Hero2/entityCost"));
	}

	[Fact]
	public void TooLittleGoldShowsTheNotEnoughGoldNotification()
	{
		GameHost host = Play.NewGame();
		GameManager.gameManager.AddGold(20);
		host.Click("HeroTab");
		// 20 gold is less than the Cleric's 25, so no unlock happens.
		host.Click("UpgradeHero2");
		Assert.Equal("You don't have enough gold.", Play.Text(host, "generalText"));
		Assert.Equal("Continue", Play.Text(host, "NotificationYes/Text"));
		host.Click("NotificationYes");
		Assert.Equal(0, P31Prefs.getInt("HumanClericUnlocked"));
		Assert.Equal("20", Play.Text(host, "Gold"));

		// Gold equal to the cost is enough, and the cost shows as affordable.
		GameManager.gameManager.AddGold(-15);
		Assert.Equal("-5", Play.Text(host, "Hero1/entityCost"));
		// 5 gold pays the cost of 5 exactly, leaving 0.
		host.Click("UpgradeHero1");
		Assert.Equal("0", Play.Text(host, "Gold"));
		Assert.Equal(1, P31Prefs.getInt("HumanFighterLevel"));
	}

	[Fact]
	public void HeroPagesTurnThroughTheSidesHeroes()
	{
		GameHost host = Play.SavedGame(("HumanClericUnlocked", 1), ("HumanArcherUnlocked", 1));
		host.Click("HeroTab");
		// Rows hold up to three heroes: Fighter, Cleric and Archer on page 1, Adventurer alone on
		// page 2.
		Assert.Equal("1/2", Play.Text(host, "Page"));
		Assert.Equal("Archer", Play.Text(host, "Hero3/entityName"));
		host.Click("PageRight");
		Assert.Equal("2/2", Play.Text(host, "Page"));
		Assert.Equal("Adventurer", Play.Text(host, "Hero1/entityName"));
		Assert.Null(Play.Text(host, "Hero2/entityName"));
		// Paging right from the last page stays at 2/2.
		host.Click("PageRight");
		Assert.Equal("2/2", Play.Text(host, "Page"));
		host.Click("PageLeft");
		Assert.Equal("1/2", Play.Text(host, "Page"));
		Assert.Equal("Fighter", Play.Text(host, "Hero1/entityName"));
	}

	[Fact]
	public void HeroPanelRanksUpWithGoldAndLevelAndShowsTheRankHistory()
	{
		GameHost host = Play.NewGame();
		host.Click("HeroTab");
		host.Click("HeroDetails1");
		Assert.Equal("Fighter", Play.Text(host, "playerName"));
		Assert.Equal("Melee", Play.Text(host, "playerClass"));
		Assert.Equal("Lvl 10", Play.Text(host, "levelRequirement"));
		Assert.Equal("1,000", Play.Text(host, "HeroPanel/cost"));
		Assert.Equal("+10% DPS", Play.Text(host, "rankDesc"));
		// The first rank needs level 10, which a new hero lacks, so the level notice shows.
		host.Click("RankUp");
		Assert.Equal("Your hero must be a higher level.", Play.Text(host, "generalText"));
		host.Click("NotificationYes");

		// Nine upgrades reach level 10; the rank then still needs its gold.
		GameManager.gameManager.AddGold(1100);
		host.Click("HeroTab");
		// The nine upgrades, from a cost of 5 upward, take 147 of the 1,100 gold and leave 953,
		// under the rank's 1,000.
		for (int i = 0; i < 9; i++)
		{
			host.Click("UpgradeHero1");
		}
		Assert.Equal("<size=25>lvl </size>10", Play.Text(host, "Hero1/entityLevel"));
		host.Click("HeroDetails1");
		host.Click("RankUp");
		Assert.Equal("You don't have enough gold.", Play.Text(host, "generalText"));
		Assert.Equal(0, P31Prefs.getInt("HumanFighterRank"));

		GameManager.gameManager.AddGold(1000);
		host.Click("NotificationYes");
		host.Click("HeroDetails1");
		// The bonus is read before the rank so the assert can check the +10 it adds.
		double dpsBonus = GameManager.gameManager.levelManager.GetBonus(BonusID.BonusDPS);
		host.Click("RankUp");
		Assert.Equal(1, P31Prefs.getInt("HumanFighterRank"));
		Assert.Equal(dpsBonus + 10, GameManager.gameManager.levelManager.GetBonus(BonusID.BonusDPS));
		// After rank 1 the panel shows the next rank: level 25, 100,000 gold, +10% gold.
		Assert.Equal("Lvl 25", Play.Text(host, "levelRequirement"));
		Assert.Equal("100,000", Play.Text(host, "HeroPanel/cost"));
		Assert.Equal("+10% gold", Play.Text(host, "rankDesc"));

		host.Click("RankHistory");
		// The history shows the reached rank in green and the next one after a slash.
		Assert.Equal("<color=#3BFF85FF>+10% DPS</color> / +10% gold", Play.Text(host, "rankText"));
		host.Click("NotificationYes");
		Assert.Equal("Fighter", Play.Text(host, "playerName"));
		host.Click("HeroBack");
		Assert.Equal("Heroes", Play.Text(host, "TabTitle"));
		// 953 + 1,000 added, less the 1,000 rank, leaves 953.
		Assert.Equal("953", Play.Text(host, "Gold"));
	}

	/// <summary>A new game travelled, through the travel tab, to the prison a saved game has opened.</summary>
	static GameHost AtThePrison()
	{
		GameHost host = Play.NewGame();
		P31Prefs.setInt("GoodPrisonUnlocked", 1);
		P31Prefs.setInt("GoodMainUnlocked", 1);
		Play.Travel(host, "GoodPrison");
		return host;
	}

	[Fact]
	public void PrisonFreesThePermanentHeroForFiveHundredGems()
	{
		GameHost host = AtThePrison();
		Assert.Equal("Prison", Play.Text(host, "TabTitle"));
		Assert.Equal("Ninja", Play.Text(host, "Prison/characterName"));

		// A new game's 100 gems are short of 500, so the store offer opens; StoreBack returns from
		// the store.
		host.Click("BuyHero");
		Assert.Equal("You don't have enough gems, wanna get some more?", Play.Text(host, "generalText"));
		host.Click("NotificationYes");
		Assert.True(host.Click("StoreBack"));
		Assert.Equal(0, P31Prefs.getInt("GoodNinjaPurchased"));

		GameManager.gameManager.AddGems(400);
		host.Click("UnlockCharacterTab");
		// With 500 gems the purchase leaves 0 and hides BuyHero.
		host.Click("BuyHero");
		Assert.Equal("0", Play.Text(host, "Gems"));
		Assert.Equal(1, P31Prefs.getInt("GoodNinjaPurchased"));
		Assert.Equal("Ninja has been freed.", Play.Text(host, "characterDesc"));
		Assert.Null(Play.Text(host, "BuyHero"));

		Play.Travel(host, "GoodMain");
		// Back at the main location, the freed hero joins the hero tab with its all-DPS bonus.
		Assert.Equal("Ninja", Play.Text(host, "Hero2/entityName"));
		Assert.Equal("<size=25>All DPS </size>+50%", Play.Text(host, "Hero2/entityDPS"));
	}

	[Fact]
	public void PrisonUnlocksTheNextHeroWithGems()
	{
		GameHost host = AtThePrison();
		Assert.Equal("Cleric", Play.Text(host, "nextCharacterName"));
		Assert.Equal("-20", Play.Text(host, "nextCharacterCost"));
		host.Click("UnlockNextHero");
		// 100 − 20 = 80, and the next name moves on to Archer.
		Assert.Equal("80", Play.Text(host, "Gems"));
		Assert.Equal(1, P31Prefs.getInt("HumanClericUnlocked"));
		Assert.Equal("Archer", Play.Text(host, "nextCharacterName"));

		// 80 − 60 leaves 20 gems, not enough for the Archer.
		GameManager.gameManager.AddGems(-60);
		host.Click("UnlockNextHero");
		Assert.Equal("You don't have enough gems, wanna get some more?", Play.Text(host, "generalText"));
		Assert.Equal(0, P31Prefs.getInt("HumanArcherUnlocked"));
	}

	[Fact]
	public void StoreHeroComesWithTheNewPlayerDeal()
	{
		GameHost host = Play.SavedGame(("NewPlayerButton", 2));
		Assert.True(host.Click("GemStore"));
		// With testPurchasesSucceed false, the first purchase changes no pref.
		host.Click("BuyNewPlayerDeal");
		Assert.Equal(0, P31Prefs.getInt("NewPlayerDeal"));
		Assert.Equal(0, P31Prefs.getInt("GoodMerchantPurchased"));

		GoogleIAB.testPurchasesSucceed = true;
		try
		{
			host.Click("BuyNewPlayerDeal");
		}
		finally
		{
			// The static flag is reset in finally, so a failing click cannot leave purchases
			// succeeding for later tests.
			GoogleIAB.testPurchasesSucceed = false;
		}
		Assert.Equal(1, P31Prefs.getInt("NewPlayerDeal"));
		// The deal brings the gems to 400 and also frees the Merchant and the Banshee.
		Assert.Equal("400", Play.Text(host, "StorePanel/Gems"));
		Assert.Equal(1, P31Prefs.getInt("GoodMerchantPurchased"));
		Assert.Equal(1, P31Prefs.getInt("EvilBansheePurchased"));
		host.Click("StoreBack");
		host.Click("HeroTab");
		Assert.Equal("Merchant", Play.Text(host, "Hero2/entityName"));
	}
}
