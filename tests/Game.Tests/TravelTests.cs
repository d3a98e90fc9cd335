/*
 * Checks the travel tab: place names per army, locked places refusing clicks, the transition and
 * music when travelling, and the block on travel during a boss. Transition messages are caught by
 * pointing Console.Error at a StringWriter for the click. The real stream is restored in finally,
 * even if an assertion fails.
 */
using System;
using System.IO;
using Prime31;
using Xunit;

public class TravelTests
{
	[Fact]
	public void TravellingPlaysTheTransitionAndOpensThePlace()
	{
		GameHost host = Play.NewGame();
		Assert.True(host.Click("TravelTab"));
		Assert.Equal("Battlefield", Play.Text(host, "GoodMap/GoodMain/locationName"));
		Assert.Equal("Barracks", Play.Text(host, "GoodMap/GoodBarracks/locationName"));
		Assert.Equal("Next: Barracks", Play.Text(host, "nextLocation"));
		// The barracks is still locked in a new game, so the click is refused.
		Assert.False(host.Click("TravelGoodBarracks"));

		P31Prefs.setInt("GoodBarracksUnlocked", 1);
		P31Prefs.setInt("GoodMainUnlocked", 1);
		host.Click("TravelTab");
		TextWriter stderr = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetError(log);
		try
		{
			Assert.True(host.Click("TravelGoodBarracks"));
			host.Wait(0.5f);
		}
		finally
		{
			Console.SetError(stderr);
		}
		Assert.Contains("Transition: WipeScreen out", log.ToString());
		// Half a second in, the tab title still reads Travel. After one more second the Barracks
		// screen is up.
		Assert.Equal("Travel", Play.Text(host, "TabTitle"));
		Assert.Equal(1, P31Prefs.getInt("GoodBarracksPressed"));

		host.Wait(1);
		Assert.Equal("Barracks", Play.Text(host, "TabTitle"));
		Assert.Equal("Archers", Play.Text(host, "ResearchCard/researchName"));
		Assert.True(host.Click("ResearchTab"));
		// In the barracks the Research tab answers, but the Heroes tab does not.
		Assert.False(host.Click("HeroTab"));
		Assert.Equal("Barracks", MainScene.soundManager.musicSource.clip.name);
		Assert.True(MainScene.soundManager.musicSource.isPlaying);

		host.Wait(1);
		host.Click("TravelTab");
		// The barracks is now the current place, so its button is refused. Going back to the main
		// place restores Heroes and Battlefield music.
		Assert.False(host.Click("TravelGoodBarracks"));
		Assert.True(host.Click("TravelGoodMain"));
		host.Wait(2);
		Assert.Equal("Heroes", Play.Text(host, "TabTitle"));
		Assert.Equal("Battlefield", MainScene.soundManager.musicSource.clip.name);
	}

	[Fact]
	public void TheEvilArmyListsItsOwnPlaces()
	{
		GameHost host = Play.SavedGame(("VillainMode", 1));
		host.Click("TravelTab");
		Assert.Equal("Wasteland", Play.Text(host, "EvilMap/EvilMain/locationName"));
		Assert.Equal("Curse Altar", Play.Text(host, "EvilMap/EvilCurses/locationName"));
		Assert.Null(Play.Text(host, "GoodMap/GoodMain/locationName"));
		Assert.Equal("Next: Curse Altar", Play.Text(host, "nextLocation"));
	}

	[Fact]
	public void NoTravelDuringABossFight()
	{
		GameHost host = Play.NewGame();
		P31Prefs.setInt("GoodBarracksUnlocked", 1);
		GameManager.gameManager.SetBossMode();
		host.Click("TravelTab");
		// The click is accepted during boss mode, but two seconds later the player is still on
		// Travel with Battlefield music.
		Assert.True(host.Click("TravelGoodBarracks"));
		host.Wait(2);
		Assert.Equal("Travel", Play.Text(host, "TabTitle"));
		Assert.Equal("Battlefield", MainScene.soundManager.musicSource.clip.name);
	}
}
