/*
 * Checks the shop and the item tab through a running game. Each day offers one item and one
 * potion, each bought once for gold after a confirm notice. Bought items list on the item tab,
 * where a potion can be consumed for a bonus. A gem refresh or a new day replaces the offer, and
 * the thirteenth boss adds a trophy. AtShop seeds the unlock prefs and the gold, travels to the
 * shop and opens its tab.
 */
using Prime31;
using Xunit;

/// <summary>The shop's two items of the day, buying, the item tab, consumables, the paid refresh, boss items.</summary>
public class ItemTests
{
	/// <summary>A game whose shop is unlocked (and the item tab shown), with that much gold, at the shop's tab.</summary>
	static GameHost AtShop(double gold)
	{
		GameHost host = Play.NewGame();
		P31Prefs.setInt("GoodShopUnlocked", 1);
		P31Prefs.setInt("GoodMainUnlocked", 1);
		P31Prefs.setInt("ItemButton", 2);
		GameManager.gameManager.AddGold(gold);
		Play.Travel(host, "GoodShop");
		Assert.True(host.Click("ShopTab"));
		return host;
	}

	[Fact]
	public void BuyBothItemsOfTheDayThenConsumeThePotionFromTheItemTab()
	{
		GameHost host = AtShop(25000);
		Assert.Equal("Gold Ring", Play.Text(host, "Shop/itemName"));
		Assert.Equal("Gold Potion", Play.Text(host, "Shop/potionName"));
		Assert.Equal("10,000 gold", Play.Text(host, "Shop/itemPrice"));

		// Each buy needs the confirm, whose button shows the price.
		host.Click("BuyItemOfTheDay");
		Assert.Equal("Buy? (10,000 gold)", Play.Text(host, "NotificationYes/Text"));
		host.Click("NotificationYes");
		host.Click("BuyPotionOfTheDay");
		host.Click("NotificationYes");

		// 25,000 less the 10,000 ring leaves 15,000, so the potion took the other 10,000.
		Assert.Equal("5,000", Play.Text(host, "Gold"));
		Assert.Equal("Bought", Play.Text(host, "Shop/itemPrice"));
		Assert.Equal("Bought", Play.Text(host, "Shop/potionPrice"));
		Assert.Equal(1, P31Prefs.getInt("GoldRingUnlockedGood"));
		Assert.Equal(1, P31Prefs.getInt("GoldPotionQuantityGood"));
		// A second buy opens no notice, since the item is already bought.
		host.Click("BuyItemOfTheDay");
		Assert.Null(Play.Text(host, "itemNameText"));

		Play.Travel(host, "GoodMain");
		Assert.True(host.Click("ItemTab"));
		Assert.Equal("Gold Ring", Play.Text(host, "Item1/itemName"));
		Assert.Equal("Gold Potion", Play.Text(host, "Item2/itemName"));
		Assert.Equal("<size=30>x</size>1", Play.Text(host, "Item2/itemQuantity"));
		// The ring is equipment, so its details click is refused; the potion's click opens a
		// consume notice.
		Assert.False(host.Click("ItemDetails1"));

		Assert.True(host.Click("ItemDetails2"));
		Assert.Equal("Consume Item?", Play.Text(host, "NotificationYes/Text"));
		host.Click("NotificationYes");
		// Consuming moves the potion from its quantity pref to its power pref, which raises the
		// good side's gold bonus to 20.
		Assert.Equal(0, P31Prefs.getInt("GoldPotionQuantityGood"));
		Assert.Equal(1, P31Prefs.getInt("GoldPotionPowerGood"));
		Assert.Equal(20.0, GameManager.gameManager.levelManager.GetGoodBonus(BonusID.BonusGold));
		// With none left, the potion row is gone.
		Assert.Null(Play.Text(host, "Item2/itemName"));
	}

	[Fact]
	public void BuyingWithoutTheGoldShowsTheNotEnoughGoldNotice()
	{
		GameHost host = AtShop(0);
		host.Click("BuyItemOfTheDay");
		host.Click("NotificationYes");
		// With 0 gold the confirm is accepted, then the not-enough-gold notice shows instead.
		Assert.Equal("You don't have enough gold.", Play.Text(host, "generalText"));
		Assert.Equal(0, P31Prefs.getInt("GoldRingUnlockedGood"));
	}

	[Fact]
	public void PaidRefreshCostsTwentyFiveGemsAndOffersNewItems()
	{
		GameHost host = AtShop(10000);
		host.Click("BuyItemOfTheDay");
		host.Click("NotificationYes");
		Assert.True(host.Click("RefreshShop"));
		Assert.Equal("Refresh the shop instantly", Play.Text(host, "currencyPanelText"));
		Assert.Equal("-25", Play.Text(host, "currencyPanelCost"));
		host.Click("NotificationYes");

		// 100 gems less 25 leave 75.
		Assert.Equal("75", Play.Text(host, "Gems"));
		// The owned ring is left out, so the other equipment is offered, not yet bought.
		Assert.Equal("Swift Boots", Play.Text(host, "Shop/itemName"));
		// The bought flag is cleared for the new item.
		Assert.Equal(0, P31Prefs.getInt("ItemOfTheDayBoughtItem"));
	}

	[Fact]
	public void PaidRefreshWithoutTheGemsKeepsTheItems()
	{
		GameHost host = AtShop(0);
		// 20 gems are less than the refresh's 25, so the item of the day stays the gold ring.
		P31Prefs.setInt("Gems", 20);
		host.Click("RefreshShop");
		host.Click("NotificationYes");
		Assert.Equal("You don't have enough gems, wanna get some more?", Play.Text(host, "generalText"));
		Assert.Equal(20, P31Prefs.getInt("Gems"));
		Assert.Equal("GoldRing", P31Prefs.getString("ItemOfTheDayItem"));
	}

	[Fact]
	public void ANewDayRefreshesTheShopForFree()
	{
		GameHost host = AtShop(10000);
		host.Click("BuyItemOfTheDay");
		host.Click("NotificationYes");
		// LastDaily is set to yesterday's date in DateTime binary form; the asserts come after 1.5
		// s of running.
		P31Prefs.setString("LastDaily", System.DateTime.Now.Date.AddDays(-1).ToBinary().ToString());
		host.Wait(1.5f);
		Assert.Equal("Swift Boots", Play.Text(host, "Shop/itemName"));
		Assert.NotEqual("Bought", Play.Text(host, "Shop/itemPrice"));
		// Gems stay at 100, so the daily refresh is free.
		Assert.Equal("100", Play.Text(host, "Gems"));
	}

	[Fact]
	public void TheThirteenthBossGivesTheBossTrophy()
	{
		// A saved game just before the boss at 1,300 steps, with a hero strong enough to kill it.
		GameHost host = Play.SavedGame(("GoodDistance", "1296"), ("GoodLastBoss", 1200), ("GoodLastTower", 1300), ("GoodLastQuestGiver", 1300), ("HumanFighterLevel", 450));
		// Up to 40 taps, half a second apart, stopping once the boss at 1,300 is recorded.
		for (int i = 0; i < 40 && P31Prefs.getInt("GoodLastBoss") == 1200; i++)
		{
			host.Click("TapButton");
			host.Wait(0.5f);
		}
		Assert.Equal(1300, P31Prefs.getInt("GoodLastBoss"));
		// The trophy is held as a quantity pref and is listed on the item tab once the kill panel
		// is closed.
		Assert.Equal(1, P31Prefs.getInt("BossTrophyQuantityGood"));

		host.Click("BossKillContinue");
		Assert.True(host.Click("ItemTab"));
		Assert.Equal("Boss Trophy", Play.Text(host, "Item1/itemName"));
	}
}
