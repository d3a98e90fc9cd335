using System;
using Prime31;
using Xunit;

/// <summary>Time away (after a quit or a pause) pays offline gold and runs down boost, research and mine timers.</summary>
public class OfflineTests
{
	/// <summary>Moves the stamps the game wrote on leaving back by that many seconds, as if that much time had passed.</summary>
	static void Away(double seconds)
	{
		string then = DateTime.Now.AddSeconds(-seconds).ToBinary().ToString();
		Assert.NotEqual("", P31Prefs.getString("OfflineTime"));
		Assert.NotEqual("", P31Prefs.getString("GoodOfflineTime"));
		P31Prefs.setString("OfflineTime", then);
		P31Prefs.setString("GoodOfflineTime", then);
	}

	/// <summary>A game that has marched a step (a side at distance 0 earns nothing offline), then paused.</summary>
	static GameHost Paused()
	{
		GameHost host = Play.NewGame();
		host.Wait(1);
		host.Pause();
		return host;
	}

	[Fact]
	public void AnHourAwayAfterQuittingPaysOfflineGoldWithAMessage()
	{
		GameHost host = Play.NewGame();
		host.Wait(1);
		double gold = GameManager.gameManager.GetGold();
		host.Quit();
		Away(3600);
		P31Prefs.Save();
		host = new GameHost();
		host.StartMain(1, Play.PrefsPath);
		host.Wait(0.1f);

		// An enemy of 340 HP every 3.4 s against 100 DPS: about 1,059 kills, a quarter gold each.
		Assert.Equal("While you were offline you earned...", Play.Text(host, "offlineGold"));
		Assert.Equal("265", Play.Text(host, "offlineGoldAmountText"));
		Assert.InRange(GameManager.gameManager.GetGold() - gold, 264.5, 265.5);
		Assert.True(host.Click("NotificationYes"));
		Assert.Null(Play.Text(host, "offlineGold"));
	}

	[Fact]
	public void UnderAMinuteAwayPaysSilently()
	{
		GameHost host = Paused();
		double gold = GameManager.gameManager.GetGold();
		Away(30);
		host.Resume();
		host.Wait(0.1f);
		Assert.Null(Play.Text(host, "offlineGold"));
		Assert.InRange(GameManager.gameManager.GetGold() - gold, 2.1, 2.3);
	}

	[Fact]
	public void TimeAwayRunsDownBoostResearchAndMineTimers()
	{
		GameHost host = Paused();
		P31Prefs.setInt("DPSTime", 5000);
		P31Prefs.setInt("GoodHomeGoldTime", 5000);
		P31Prefs.setInt("GoodHomeSpeedTime", 300);
		P31Prefs.setInt("GoldMineTime", 5000);
		Away(600);
		host.Resume();
		Assert.InRange(P31Prefs.getInt("DPSTime"), 4399, 4400);
		Assert.InRange(P31Prefs.getInt("GoodHomeGoldTime"), 4399, 4400);
		Assert.InRange(P31Prefs.getInt("GoldMineTime"), 4399, 4400);
		// A research whose time ran out while away is finished.
		Assert.Equal(0, P31Prefs.getInt("GoodHomeSpeedTime"));
		Assert.Equal(1, P31Prefs.getInt("GoodHomeSpeedLevel"));
	}

	[Fact]
	public void TimeAwayCountsAtMostFortyEightHours()
	{
		GameHost host = Paused();
		P31Prefs.setInt("DPSTime", 200000);
		P31Prefs.setInt("GoodHomeGoldTime", 200000);
		P31Prefs.setInt("GoldMineTime", 200000);
		Away(5 * 24 * 3600);
		host.Resume();
		host.Wait(0.1f);
		Assert.Equal(200000 - 172800, P31Prefs.getInt("DPSTime"));
		Assert.Equal(200000 - 172800, P31Prefs.getInt("GoodHomeGoldTime"));
		Assert.Equal(200000 - 172800, P31Prefs.getInt("GoldMineTime"));
		// 172,800 s of kills at 340 HP against 150 DPS (the DPS boost still on), a quarter gold each.
		Assert.Equal("19,059", Play.Text(host, "offlineGoldAmountText"));
	}
}
