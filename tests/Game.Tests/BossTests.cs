using System;
using Prime31;
using Xunit;

public class BossTests
{
	/// <summary>A new game a few steps before the boss at 100, with a strong first hero and no quest giver or tower on the way.</summary>
	static GameHost NearBoss(double distance, int heroLevel = 40)
	{
		GameHost host = Play.NewGame();
		P31Prefs.setInt("HumanFighterLevel", heroLevel);
		P31Prefs.setInt("GoodLastQuestGiver", 5000);
		P31Prefs.setInt("GoodLastTower", 5000);
		GameManager.gameManager.SetGoodDistance(distance);
		return host;
	}

	/// <summary>Taps the tap button every quarter second until the condition holds.</summary>
	static void TapUntil(GameHost host, Func<bool> done)
	{
		for (int i = 0; i < 240 && !done(); i++)
		{
			host.Click("TapButton");
			host.Wait(0.25f);
		}
		Assert.True(done());
	}

	[Fact]
	public void KillingTheBossPaysBossPointsAndOpensTheBossKillPanel()
	{
		GameHost host = NearBoss(98);
		TapUntil(host, () => Play.Text(host, "BossTime") != null);
		Assert.Equal("Goblin Chief", Play.Text(host, "BossName"));
		Assert.Equal("30<size=30>s</size>", Play.Text(host, "BossTime"));
		Assert.Equal(1, P31Prefs.getInt("BossMode"));
		host.Wait(2);
		Assert.StartsWith("100 ", Play.Text(host, "Distance"));

		TapUntil(host, () => Play.Text(host, "bossPointAmount") != null);
		Assert.Equal("+1", Play.Text(host, "bossPointAmount"));
		Assert.Equal("Defeated", Play.Text(host, "Boss1/State"));
		Assert.Equal("Fight", Play.Text(host, "Boss2/State"));
		Assert.Equal("Barracks,Battlefield", Play.Text(host, "newLocationText"));
		Assert.Equal("10 Kills", Play.Text(host, "gemText"));
		Assert.Equal(1, P31Prefs.getInt("TempGoodBossPoints"));
		Assert.Equal(100, P31Prefs.getInt("GoodLastBoss"));
		Assert.Equal(0, P31Prefs.getInt("BossMode"));
		Assert.Equal(1, P31Prefs.getInt("GoodBarracksUnlocked"));

		Assert.True(host.Click("BossKillContinue"));
		Assert.Equal("0 (+1)", Play.Text(host, "BossPoints"));
	}

	[Fact]
	public void RunningOutOfTimeKnocksTheArmyBack25Steps()
	{
		GameHost host = NearBoss(98);
		TapUntil(host, () => Play.Text(host, "BossTime") != null);
		host.Wait(20);
		Assert.Equal("10<size=30>s</size>", Play.Text(host, "BossTime"));
		double reached = GameManager.gameManager.GetDistance();
		host.Wait(11);
		Assert.Equal("Continue", Play.Text(host, "NotificationYes/Text"));
		Assert.Equal(0, P31Prefs.getInt("BossMode"));
		Assert.Equal(0, P31Prefs.getInt("GoodLastBoss"));
		Assert.Equal(reached - 25, double.Parse(P31Prefs.getString("GoodDistance")), 3);
		Assert.True(host.Click("NotificationYes"));
		Assert.StartsWith("75 ", Play.Text(host, "Distance"));
		Assert.Null(Play.Text(host, "BossTime"));
	}

	[Fact]
	public void ABossFightOpenAtLaunchCountsAsLost()
	{
		GameHost host = Play.SavedGame(("GoodDistance", "100"), ("BossMode", 1));
		Assert.Equal("75", P31Prefs.getString("GoodDistance"));
		host.Wait(0.5f);
		Assert.Equal(0, P31Prefs.getInt("BossMode"));
		Assert.Equal("Continue", Play.Text(host, "NotificationYes/Text"));
		Assert.True(host.Click("NotificationYes"));
		Assert.StartsWith("75 ", Play.Text(host, "Distance"));
	}

	[Fact]
	public void TheTenthBossAlsoPaysTenGemsAndOpensThePanelWithTheGemsEarned()
	{
		GameHost host = NearBoss(998, 400);
		P31Prefs.setInt("GoodLastBoss", 900);
		TapUntil(host, () => Play.Text(host, "gemText") != null);
		Assert.Equal("Unlocked", Play.Text(host, "gemText"));
		Assert.Equal(110, P31Prefs.getInt("Gems"));
		Assert.Equal(1, P31Prefs.getInt("BossesKilled"));
	}
}
