using System.IO;
using System.Linq;
using Prime31;
using Xunit;

public class SaveTests
{
	/// <summary>The core screen's counters and the hero and item tabs, as the player reads them.</summary>
	static string Progress(GameHost host)
	{
		host.Click("HeroTab");
		string heroes = host.Screen();
		host.Click("ItemTab");
		string items = host.Screen();
		string[] keep = { "/Gold:", "/Gems:", "/BossPoints:", "/Distance:", "/Heroes/", "/Items/" };
		return string.Join("\n", (heroes + "\n" + items).Split('\n').Where(l => keep.Any(k => l.Contains(k))).Distinct());
	}

	[Fact]
	public void ProgressSurvivesARestart()
	{
		GameHost host = Play.SavedGame(("GoodMainUnlocked", 1), ("GoodHomeUnlocked", 1), ("GoodShopUnlocked", 1), ("ItemButton", 2));
		GameManager.gameManager.AddGold(30000);

		// Heroes, research at home for gold and gems and an item from the shop, then back to the march.
		host.Click("UpgradeHero1");
		host.Click("UpgradeHero1");
		host.Click("UpgradeHero2");
		host.Click("NotificationYes");
		Play.Travel(host, "GoodHome");
		host.Click("HomeTab");
		host.Click("HomeResearch1");
		host.Click("HomeResearch2");
		Play.Travel(host, "GoodShop");
		host.Click("ShopTab");
		host.Click("BuyItemOfTheDay");
		host.Click("NotificationYes");
		Play.Travel(host, "GoodMain");
		host.Wait(3);
		string before = Progress(host);
		Assert.Contains("Hero1/entityLevel: <size=25>lvl </size>3", before);
		Assert.Contains("Hero2/entityName: Cleric", before);
		Assert.Contains("Gold Ring", before);
		Assert.Contains("Gems: 90", before);

		host = Play.Restart(host);
		Assert.Equal(before, Progress(host));
		Assert.Equal(1, P31Prefs.getInt("GoodHomeGoldUnlocked"));
		Assert.Contains("int\tHumanFighterLevel\t2", File.ReadAllText(Play.PrefsPath));
	}
}
