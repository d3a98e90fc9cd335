/*
 * Checks the yes/no panels that guard gem spending: speeding up a research, resetting the battle
 * distance and starting a battle. Each test seeds a saved game through At, opens a panel with a
 * click and reads its texts from the screen dump. It then checks that No leaves prefs as they
 * were, while Yes spends the gems and applies the change, or opens the gem-store prompt when gems
 * fall short.
 */
using Prime31;
using Xunit;

public class NotificationTests
{
	/// <summary>A saved game with these values, travelled to that location.</summary>
	static GameHost At(string location, params (string key, object value)[] saved)
	{
		GameHost host = Play.SavedGame(saved);
		Play.Travel(host, location);
		return host;
	}

	[Fact]
	public void ResearchSpeedUpNoKeepsTheTimerYesFinishesItForGems()
	{
		GameHost host = At("GoodHome", ("GoodHomeUnlocked", 1));
		GameManager.gameManager.AddGold(600);
		host.Click("HomeTab");
		// The first click unlocks the research, and the second starts its 30 s timer, paid from
		// the 600 gold.
		host.Click("HomeResearch1");
		host.Click("HomeResearch1");
		Assert.Equal(30, P31Prefs.getInt("GoodHomeGoldTime"));

		// Clicking a research that is still running opens the speed-up panel, priced at one gem.
		Assert.True(host.Click("HomeResearch1"));
		Assert.Equal("Complete Taxes instantly.", Play.Text(host, "membershipMainText"));
		Assert.Equal("-1", Play.Text(host, "membershipGemsText"));
		Assert.Equal("Speed up?", Play.Text(host, "NotificationYes/Text"));
		Assert.True(host.Click("NotificationNo"));
		Assert.Null(Play.Text(host, "membershipMainText"));
		// No keeps the timer running and leaves the 100 gems untouched.
		Assert.True(P31Prefs.getInt("GoodHomeGoldTime") > 0);
		Assert.Equal("100", Play.Text(host, "Gems"));

		host.Click("HomeResearch1");
		Assert.True(host.Click("NotificationYes"));
		Assert.Null(Play.Text(host, "membershipMainText"));
		Assert.Equal(0, P31Prefs.getInt("GoodHomeGoldTime"));
		Assert.Equal(1, P31Prefs.getInt("GoodHomeGoldLevel"));
		// Yes finishes the research at once: the timer goes to 0, the level to 1, and one gem is
		// spent.
		Assert.Equal("99", Play.Text(host, "Gems"));
	}

	[Fact]
	public void BattleDistanceResetAsksFor250GemsAndResetsWhenPaid()
	{
		GameHost host = At("GoodHome", ("GoodHomeUnlocked", 1), ("BattleNo", 3), ("GoodDistance", "350"));
		host.Click("PrestigeTab");
		Assert.True(host.Click("ResetBattleDistance"));
		Assert.Equal("Reset your battle distance back to 300", Play.Text(host, "currencyPanelText"));
		// The reset costs 250 gems, more than the 100 a new game holds, so the Yes that follows
		// only opens the gem-store prompt.
		Assert.Equal("-250", Play.Text(host, "currencyPanelCost"));
		Assert.True(host.Click("NotificationNo"));
		Assert.Equal(3, P31Prefs.getInt("BattleNo"));

		host.Click("ResetBattleDistance");
		Assert.True(host.Click("NotificationYes"));
		Assert.Equal("You don't have enough gems, wanna get some more?", Play.Text(host, "generalText"));
		Assert.True(host.Click("NotificationNo"));
		Assert.Equal(3, P31Prefs.getInt("BattleNo"));

		// 100 + 200 = 300 gems covers the 250 reset and leaves 50.
		GameManager.gameManager.AddGems(200);
		host.Click("ResetBattleDistance");
		Assert.True(host.Click("NotificationYes"));
		Assert.Null(Play.Text(host, "currencyPanelText"));
		// Paying clears the battle count to 0 and unlocks the good battle location.
		Assert.Equal(0, P31Prefs.getInt("BattleNo"));
		Assert.Equal(1, P31Prefs.getInt("GoodBattleUnlocked"));
		Assert.Equal("50", Play.Text(host, "Gems"));
	}

	[Fact]
	public void BattleConfirmNoKeepsThePeace()
	{
		GameHost host = At("GoodBattle", ("GoodBattleUnlocked", 1));
		host.Click("BattleTab");
		Assert.True(host.Click("StartBattle"));
		Assert.Equal("Battle to prestige! /  / All gold, heroes and spells will be reset.", Play.Text(host, "generalText"));
		Assert.Equal("Battle?", Play.Text(host, "NotificationYes/Text"));
		Assert.True(host.Click("NotificationNo"));
		// The five-second wait shows that no battle starts later after a refusal, and the button
		// still takes clicks.
		host.Wait(5);
		Assert.Null(Play.Text(host, "CorePanel/Message"));
		Assert.False(GameManager.gameManager.levelManager.IsInBattleMode());
		Assert.True(host.Click("StartBattle"));
	}
}
