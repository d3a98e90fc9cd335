// Shared by the tests: a fresh game in the Main scene, driven by the host's own commands.
using System;
using System.IO;
using System.Linq;
using Prime31;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	/// <summary>The prefs file of the last new game.</summary>
	public static string PrefsPath;

	/// <summary>Loads Main with a fresh prefs file and a seeded Random, as the host does.</summary>
	public static GameHost NewGame(int seed = 1)
	{
		string prefs = PrefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		GameHost host = new GameHost();
		host.StartMain(seed, prefs);
		return host;
	}

	/// <summary>A saved game: a new game with these values saved (ints as ints, floats as floats, strings as strings), started again.</summary>
	public static GameHost SavedGame(params (string key, object value)[] saved)
	{
		GameHost host = NewGame();
		foreach ((string key, object value) in saved)
		{
			if (value is string text)
			{
				P31Prefs.setString(key, text);
			}
			else if (value is float number)
			{
				P31Prefs.setFloat(key, number);
			}
			else
			{
				P31Prefs.setInt(key, (int)value);
			}
		}
		return Restart(host);
	}

	/// <summary>Starts the same prefs file again, as a second launch does.</summary>
	public static GameHost Restart(GameHost old, int seed = 1)
	{
		old.Quit();
		GameHost host = new GameHost();
		host.StartMain(seed, PrefsPath);
		return host;
	}

	/// <summary>
	/// A new game at that distance with a strong first hero, marching to the event whose last-seen
	/// key is given (the boss by default): the quest giver and the tower are moved off the way
	/// unless one of them is that event.
	/// </summary>
	public static GameHost Near(double distance, string eventKey = "GoodLastBoss", int heroLevel = 40)
	{
		GameHost host = NewGame();
		P31Prefs.setInt("HumanFighterLevel", heroLevel);
		foreach (string key in new[] { "GoodLastQuestGiver", "GoodLastTower" })
		{
			if (key != eventKey)
			{
				P31Prefs.setInt(key, 5000);
			}
		}
		GameManager.gameManager.SetGoodDistance(distance);
		return host;
	}

	/// <summary>Taps the tap button every quarter second until the condition holds.</summary>
	public static void TapUntil(GameHost host, Func<bool> done)
	{
		for (int i = 0; i < 400 && !done(); i++)
		{
			host.Click("TapButton");
			host.Wait(0.25f);
		}
		Assert.True(done());
	}

	/// <summary>Travels through the travel tab to an unlocked location (e.g. "GoodHome") and waits for the transition.</summary>
	public static void Travel(GameHost host, string location)
	{
		Assert.True(host.Click("TravelTab"));
		Assert.True(host.Click("Travel" + location));
		host.Wait(2.1f);
	}

	/// <summary>A field of the research or spell card.</summary>
	public static string Card(GameHost host, string field)
	{
		return Text(host, "ResearchCard/" + field);
	}

	/// <summary>The newest floating text over an enemy (damage numbers), or null.</summary>
	public static HUDTextInfo LastHit()
	{
		return bl_UHTUtils.GetHUDText.Texts.LastOrDefault();
	}

	/// <summary>The text after "path: " of the first screen line whose path ends with that name.</summary>
	public static string Text(GameHost host, string name)
	{
		foreach (string line in host.Screen().Split('\n'))
		{
			int colon = line.IndexOf(": ", StringComparison.Ordinal);
			if (colon > 0 && (line.Substring(0, colon) == name || line.Substring(0, colon).EndsWith("/" + name)))
			{
				return line.Substring(colon + 2).TrimEnd('\r');
			}
		}
		return null;
	}
}
