// Shared by the tests: a fresh game in the Main scene, driven by the host's own commands.
using System;
using System.IO;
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

	/// <summary>A saved game: a new game with these values saved (ints as ints, strings as strings), started again.</summary>
	public static GameHost SavedGame(params (string key, object value)[] saved)
	{
		GameHost host = NewGame();
		foreach ((string key, object value) in saved)
		{
			if (value is string text)
			{
				P31Prefs.setString(key, text);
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
