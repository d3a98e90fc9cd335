/*
 * Each test starts a game through Play, moves game time with host.Wait, then reads the saved prefs
 * and on-screen text to check distance, kills and gold.
 */
using Prime31;
using Xunit;

/// <summary>The army marches, meets enemies, fights them and collects their gold.</summary>
public class FightTests
{
	static double Distance()
	{
		// The distance is saved as a string, so it is parsed back to a double.
		return double.Parse(P31Prefs.getString("GoodDistance"));
	}

	/// <summary>A saved game whose second hero, the adventurer, fights on its timer.</summary>
	static GameHost WithAdventurer()
	{
		return Play.SavedGame(("GoodAdventurerUnlocked", 1));
	}

	[Fact]
	public void ArmyMarchesKillsEnemiesAndCollectsTheirGold()
	{
		GameHost host = WithAdventurer();
		host.Wait(12);
		Assert.InRange(Distance(), 5, 7);
		int kills = P31Prefs.getInt("EnemiesKilled");
		Assert.InRange(kills, 5, 12);
		Assert.Equal(kills + "/50", Play.Text(host, "Kills"));
		Assert.Equal(kills, P31Prefs.getInt("KillCount"));
		double gold = double.Parse(P31Prefs.getString("GoodGold"));
		// The range lets gold trail the kill count by up to 3.
		Assert.InRange(gold, kills - 3, kills);
		Assert.Equal(gold.ToString("N0"), Play.Text(host, "Gold"));
	}

	[Fact]
	public void EnemiesStopTheMarchUntilTheyAreKilled()
	{
		GameHost host = Play.NewGame();
		int group = 0;
		for (int i = 1; i <= 3; i++)
		{
			// A nonzero GoodEnemy1 to GoodEnemy3 value is counted as one enemy in the first group.
			if (P31Prefs.getFloat("GoodEnemy" + i) != 0)
			{
				group++;
			}
		}
		Assert.InRange(group, 1, 3);

		// The main hero only strikes when tapped, so the march stays stopped.
		host.Wait(8);
		double stopped = Distance();
		Assert.InRange(stopped, 1.5, 3);
		host.Wait(10);
		Assert.Equal(stopped, Distance());
		Assert.Equal("0/50", Play.Text(host, "Kills"));

		// Four taps per enemy: a group of 2 gets 8 taps.
		for (int i = 0; i < 4 * group; i++)
		{
			host.Click("TapButton");
		}
		host.Wait(5);
		Assert.Equal(group + "/50", Play.Text(host, "Kills"));
		Assert.True(Distance() > stopped);
	}

	[Fact]
	public void SpeedBonusMakesTheArmyMarchFaster()
	{
		GameHost host = WithAdventurer();
		host.Wait(3);
		double plain = Distance();

		// The same saved game plus the speed unlock, so only the bonus differs; a plain 2.0 must
		// become 2.1 to 2.3.
		host = Play.SavedGame(("GoodAdventurerUnlocked", 1), ("GoodHomeSpeedUnlocked", 1));
		host.Wait(3);
		Assert.InRange(Distance(), plain * 1.05, plain * 1.15);
	}
}
