/*
 * Drives the game through a GameHost the way a player would. It checks the first screen of a fresh
 * game, the splash's loading text before the main screen appears, and that a restart on the same
 * prefs keeps progress. Play.NewGame and Play.Restart set up and reload the host, and P31Prefs is
 * read directly to check saved values next to the on-screen text.
 */
using System;
using System.IO;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>The start, as the player starts, and a second start on the same save.</summary>
public class StartTests
{
	[Fact]
	public void FirstLaunchShowsCoreScreenWithHundredGems()
	{
		GameHost host = Play.NewGame();
		host.Wait(1);
		Assert.Equal("100", Play.Text(host, "Gems"));
		Assert.Equal("0", Play.Text(host, "Gold"));
		Assert.Equal("0", Play.Text(host, "BossPoints"));
		Assert.Contains("Step", Play.Text(host, "Distance"));
		Assert.Equal("Heroes", Play.Text(host, "TabTitle"));
		Assert.Equal("Fighter", Play.Text(host, "Hero1/entityName"));
		Assert.Equal(1, P31Prefs.getInt("music"));
		Assert.Equal(1, P31Prefs.getInt("sound"));
	}

	[Fact]
	public void SplashShowsTheLoadingScreenThenMain()
	{
		// A fresh prefs file for each run keeps this test from reading a save left by another
		// test. The engine loop is reset and the random seed is fixed before the host exists, so
		// the splash timing and the first random draws repeat.
		Play.PrefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		EngineLoop.Reset();
		P31Prefs.UseFile(Play.PrefsPath);
		UnityEngine.Random.InitState(1);
		GameHost host = new GameHost();
		host.StartSplash();

		// At 0.1 s only the loading text shows and there is no gem counter. By 0.4 s one dot has
		// been added. By 1.4 s the loading text is gone and the main screen is up.
		host.Wait(0.1f);
		Assert.Equal("Loading", Play.Text(host, "Loading/Text"));
		Assert.Null(Play.Text(host, "Gems"));
		host.Wait(0.3f);
		Assert.Equal("Loading.", Play.Text(host, "Loading/Text"));
		host.Wait(1);
		Assert.Null(Play.Text(host, "Loading/Text"));
		Assert.Equal("100", Play.Text(host, "Gems"));
		Assert.True(host.Click("HeroTab"));
	}

	[Fact]
	public void SecondStartContinuesTheSavedGame()
	{
		GameHost host = Play.NewGame();
		host.Wait(3);
		// Eight taps 0.3 s apart follow three seconds of play. The kill check below confirms at
		// least one kill happened before the state is captured.
		for (int i = 0; i < 8; i++)
		{
			host.Click("TapButton");
			host.Wait(0.3f);
		}
		string gold = Play.Text(host, "Gold");
		string kills = Play.Text(host, "Kills");
		double distance = double.Parse(P31Prefs.getString("GoodDistance"));
		int id = P31Prefs.getInt("CustomID");
		Assert.NotEqual("0/50", kills);

		host = Play.Restart(host);
		host.Wait(0.5f);
		Assert.Equal("100", Play.Text(host, "Gems"));
		Assert.Equal(gold, Play.Text(host, "Gold"));
		Assert.Equal(kills, Play.Text(host, "Kills"));
		Assert.Equal(id, P31Prefs.getInt("CustomID"));
		// Distance can only grow during the half second after the restart, so the check is "at
		// least" rather than "equal".
		Assert.True(double.Parse(P31Prefs.getString("GoodDistance")) >= distance);
		Assert.Equal(5, P31Prefs.getInt("Tutorial"));
	}
}
