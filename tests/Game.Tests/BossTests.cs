/*
 * Checks boss fights through a running game, at 100 and at 1,000 steps. The boss, its 30-second
 * timer and the BossMode pref appear near 100 steps, and a kill pays a boss point and opens the
 * kill panel. A timeout, or a fight still open at launch, sets the army back 25 steps, and the
 * tenth boss adds ten gems. Play.TapUntil taps until its condition holds.
 */
using Prime31;
using Xunit;

public class BossTests
{
	[Fact]
	public void KillingTheBossPaysBossPointsAndOpensTheBossKillPanel()
	{
		GameHost host = Play.Near(98);
		Play.TapUntil(host, () => Play.Text(host, "BossTime") != null);
		Assert.Equal("Goblin Chief", Play.Text(host, "BossName"));
		Assert.Equal("30<size=30>s</size>", Play.Text(host, "BossTime"));
		Assert.Equal(1, P31Prefs.getInt("BossMode"));
		// Two seconds with the boss up leave the shown distance at 100.
		host.Wait(2);
		Assert.StartsWith("100 ", Play.Text(host, "Distance"));

		Play.TapUntil(host, () => Play.Text(host, "bossPointAmount") != null);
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
		// The new point is shown as pending, "(+1)", beside the 0 banked ones.
		Assert.Equal("0 (+1)", Play.Text(host, "BossPoints"));
	}

	[Fact]
	public void RunningOutOfTimeKnocksTheArmyBack25Steps()
	{
		GameHost host = Play.Near(98);
		Play.TapUntil(host, () => Play.Text(host, "BossTime") != null);
		// 20 of the 30 seconds leave 10; the next 11 seconds run past zero.
		host.Wait(20);
		Assert.Equal("10<size=30>s</size>", Play.Text(host, "BossTime"));
		double reached = GameManager.gameManager.GetDistance();
		host.Wait(11);
		Assert.Equal("Continue", Play.Text(host, "NotificationYes/Text"));
		Assert.Equal(0, P31Prefs.getInt("BossMode"));
		Assert.Equal(0, P31Prefs.getInt("GoodLastBoss"));
		// The check allows three decimal places, since the distance is stored as a string of a
		// double.
		Assert.Equal(reached - 25, double.Parse(P31Prefs.getString("GoodDistance")), 3);
		Assert.True(host.Click("NotificationYes"));
		Assert.StartsWith("75 ", Play.Text(host, "Distance"));
		Assert.Null(Play.Text(host, "BossTime"));
	}

	[Fact]
	public void ABossFightOpenAtLaunchCountsAsLost()
	{
		GameHost host = Play.SavedGame(("GoodDistance", "100"), ("BossMode", 1));
		// The loss is applied during launch, before any wait: 100 − 25 = 75.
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
		GameHost host = Play.Near(998, heroLevel: 400);
		P31Prefs.setInt("GoodLastBoss", 900);
		Play.TapUntil(host, () => Play.Text(host, "gemText") != null);
		Assert.Equal("Unlocked", Play.Text(host, "gemText"));
		// A new game's 100 gems plus the tenth boss's 10 give 110. GoodLastBoss at 900 makes the
		// boss at 1,000 the next one.
		Assert.Equal(110, P31Prefs.getInt("Gems"));
		Assert.Equal(1, P31Prefs.getInt("BossesKilled"));
	}
}
