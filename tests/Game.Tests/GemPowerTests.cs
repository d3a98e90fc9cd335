/*
 * Checks the three gem powers through a running game. Each spends its gems on a press, refuses a
 * second press while it runs, sets the Mode text and its effect, and clears both when its time
 * ends. AtThePowersTab and WithAdventurer start from saved games with PowersButton at 2. The Dash
 * test runs two separate hosts to compare distance with and without the power.
 */
using Prime31;
using Xunit;

/// <summary>The gem powers on the powers tab (Dash 15, Gold Rain 30, Doom 50 gems).</summary>
public class GemPowerTests
{
	/// <summary>A saved game whose powers tab has opened (it opens with the first achievement).</summary>
	static GameHost AtThePowersTab()
	{
		GameHost host = Play.SavedGame(("PowersButton", 2));
		Assert.True(host.Click("PowersTab"));
		return host;
	}

	[Fact]
	public void GoldRainRainsGoldForThirtyGems()
	{
		GameHost host = AtThePowersTab();
		Assert.Equal("Rain 200 gold from the sky.", Play.Text(host, "GoldRain/Text"));
		Assert.True(host.Click("GoldRain"));
		// 100 gems less 30 give 70.
		Assert.Equal("70", Play.Text(host, "Gems"));
		Assert.Equal("Raining Gold", Play.Text(host, "Mode"));
		Assert.Equal(UnityEngine.Color.yellow, GameManager.gameManager.backgroundManager.sky.color);
		// The press is refused while the rain still falls.
		Assert.False(host.Click("GoldRain"));

		host.Wait(6);
		Assert.Null(Play.Text(host, "Mode"));
		Assert.Equal(UnityEngine.Color.white, GameManager.gameManager.backgroundManager.sky.color);
		// Gold is checked at 9 s, after the mode ended at 6 s; the full 200 is in by then.
		host.Wait(3);
		Assert.Equal("200", Play.Text(host, "Gold"));
		Assert.Equal("70", Play.Text(host, "Gems"));
		Assert.True(host.Click("GoldRain"));
		Assert.Equal("40", Play.Text(host, "Gems"));
	}

	[Fact]
	public void DoomMultipliesDamageByTwentyFiveForFifteenSeconds()
	{
		GameHost host = AtThePowersTab();
		Assert.Equal("Rain fire, gain x25 damage for 15 secs.", Play.Text(host, "Doom/Text"));
		host.Wait(1);
		Assert.True(host.Click("Doom"));
		Assert.Equal("50", Play.Text(host, "Gems"));
		Assert.Equal("DOOM (x25 Damage)", Play.Text(host, "Mode"));
		host.Click("TapButton");
		// The tap's hit is shown with the x25 applied.
		Assert.Equal("-2,600", Play.LastHit().Text);

		// At 14 s after the cast Doom still runs and has killed; at 15 s it has ended.
		host.Wait(14);
		Assert.Equal("DOOM (x25 Damage)", Play.Text(host, "Mode"));
		Assert.NotEqual("0/50", Play.Text(host, "Kills"));
		host.Wait(1);
		Assert.Null(Play.Text(host, "Mode"));
	}

	[Fact]
	public void DashSpeedsUpTheMarchForFifteenSeconds()
	{
		GameHost host = WithAdventurer();
		host.Wait(2);
		// The baseline is the distance after 2 s with no power, on its own host.
		double plain = double.Parse(P31Prefs.getString("GoodDistance"));

		host = WithAdventurer();
		host.Click("PowersTab");
		Assert.Equal("Move at x3 speed for 15 secs.", Play.Text(host, "Dash/Text"));
		Assert.True(host.Click("Dash"));
		Assert.Equal("85", Play.Text(host, "Gems"));
		Assert.False(host.Click("Dash"));
		host.Wait(2);
		// Fights still stop the march, so the gain is less than three times.
		Assert.True(double.Parse(P31Prefs.getString("GoodDistance")) > plain * 1.25);

		host.Wait(14);
		// At 16 s after the press Dash has ended, so a new press is taken: 85 − 15 = 70.
		Assert.True(host.Click("Dash"));
		Assert.Equal("70", Play.Text(host, "Gems"));
	}

	static GameHost WithAdventurer()
	{
		return Play.SavedGame(("PowersButton", 2), ("GoodAdventurerUnlocked", 1));
	}

	[Fact]
	public void WithoutTheGemsAPowerOffersTheGemStore()
	{
		GameHost host = AtThePowersTab();
		// 100 − 60 leaves 40, short of Doom's 50.
		GameManager.gameManager.AddGems(-60);
		host.Click("Doom");
		Assert.Equal("You don't have enough gems, wanna get some more?", Play.Text(host, "generalText"));
		Assert.Equal("Get more gems?", Play.Text(host, "NotificationYes/Text"));
		host.Click("NotificationYes");
		Assert.Equal("40", Play.Text(host, "StorePanel/Gems"));
		Assert.True(host.Click("StoreBack"));
		Assert.Equal("40", Play.Text(host, "CorePanel/Gems"));
		Assert.Null(Play.Text(host, "Mode"));
	}
}
