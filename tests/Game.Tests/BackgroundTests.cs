/*
 * Checks the background manager through a running game. The sky and tiles switch biome as the
 * distance grows, launch shows the biome of the saved distance, clouds move left and keep
 * spawning, and the freeze spell marks the tiles frozen until it ends. Clouds() collects the Cloud
 * component of every active object in the engine loop.
 */
using System.Collections.Generic;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

public class BackgroundTests
{
	static BackgroundManager Backgrounds
	{
		get { return GameManager.gameManager.backgroundManager; }
	}

	static List<Cloud> Clouds()
	{
		return EngineLoop.AllObjects.Where(g => g.activeInHierarchy && g.GetComponent<Cloud>() != null).Select(g => g.GetComponent<Cloud>()).ToList();
	}

	[Fact]
	public void BiomeChangesAsTheArmyMarchesPastItsDistance()
	{
		GameHost host = Play.SavedGame(("GoodDistance", "295"), ("HumanFighterLevel", 100));
		Assert.Equal("Good Grassland sky", Backgrounds.sky.sprite.name);
		Assert.All(Backgrounds.activeBackgrounds, b => Assert.StartsWith("Good Grassland background", b.name));

		// March on: tap the enemies down and close the boss, tower and message panels on the way.
		bool blendSeen = false;
		for (int i = 0; i < 120 && Backgrounds.sky.sprite.name != "Good Forest sky"; i++)
		{
			if (!host.Click("TapButton"))
			{
				// When the tap is refused, the perk, boss-kill and notification buttons are each
				// clicked so the march can go on.
				host.Click("Perk1");
				host.Click("BossKillContinue");
				host.Click("NotificationYes");
			}
			host.Wait(0.5f);
			// A connector tile among the active backgrounds marks the blend between two biomes; it
			// only has to appear once during the march.
			blendSeen |= Backgrounds.activeBackgrounds.Any(b => b.connector);
		}
		Assert.True(blendSeen);
		Assert.Equal("Good Forest sky", Backgrounds.sky.sprite.name);
		Assert.True(GameManager.gameManager.GetDistance() >= 300);
	}

	[Fact]
	public void LaunchShowsTheBiomeOfTheSavedDistance()
	{
		GameHost host = Play.SavedGame(("GoodDistance", "650"));
		Assert.Equal("Good Snow sky", Backgrounds.sky.sprite.name);
		Assert.All(Backgrounds.activeBackgrounds, b => Assert.StartsWith("Good Snow background", b.name));
		Assert.All(Clouds(), c => Assert.StartsWith("Good Snow cloud", c.name));
	}

	[Fact]
	public void CloudsDriftAndNewOnesArrive()
	{
		GameHost host = Play.NewGame();
		List<Cloud> first = Clouds();
		Dictionary<Cloud, float> start = first.ToDictionary(c => c, c => c.transform.position.x);
		Assert.NotEmpty(first);
		host.Wait(5);
		Assert.All(first, c => Assert.True(c.transform.position.x < start[c]));
		Assert.True(Clouds().Count > first.Count);
	}

	[Fact]
	public void FreezeShowsTheFrozenBackgroundWhileItLasts()
	{
		GameHost host = Play.SavedGame(("GoodSpellFreezeUnlocked", 1));
		Assert.DoesNotContain("(frozen)", Play.Text(host, "Backgrounds/Tiles"));
		Assert.True(host.Click("Spell1"));
		// Each frozen tile ends with " (frozen)]", so the split gives one more part than there are
		// frozen tiles: 4 active tiles give 5 parts.
		Assert.Equal(Backgrounds.activeBackgrounds.Count, Play.Text(host, "Backgrounds/Tiles").Split(" (frozen)]").Length - 1);
		// After 10.5 s no tile may still carry the mark.
		host.Wait(10.5f);
		Assert.DoesNotContain("(frozen)", Play.Text(host, "Backgrounds/Tiles"));
	}
}
