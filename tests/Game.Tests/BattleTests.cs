using System.Collections.Generic;
using Prime31;
using Xunit;

/// <summary>The battle, the prestige reset it leads to, and the paid reset of the battle distance.</summary>
public class BattleTests
{
	/// <summary>With the battle location unlocked, travels there and confirms the battle.</summary>
	static void StartBattle(GameHost host)
	{
		P31Prefs.setInt("GoodBattleUnlocked", 1);
		Play.Travel(host, "GoodBattle");
		Assert.True(host.Click("BattleTab"));
		Assert.True(host.Click("StartBattle"));
		Assert.Equal("Battle?", Play.Text(host, "NotificationYes/Text"));
		Assert.True(host.Click("NotificationYes"));
	}

	static void Unlock(params string[] heroes)
	{
		foreach (string hero in heroes)
		{
			P31Prefs.setInt(hero + "Unlocked", 1);
		}
	}

	[Fact]
	public void AWonBattleResetsTheGameWithAPrestigeLevelAndBanksBossPoints()
	{
		// The good army is stronger: a level 3 fighter and a cleric against the warlock.
		GameHost host = Play.NewGame();
		P31Prefs.setInt("TempGoodBossPoints", 40);
		P31Prefs.setInt("TempEvilBossPoints", 40);
		P31Prefs.setInt("HumanFighterLevel", 3);
		Unlock("HumanCleric", "GoodSpellFreeze");
		GameManager.gameManager.AddGold(500);
		StartBattle(host);

		HashSet<string> messages = new HashSet<string>();
		for (int i = 0; i < 300 && P31Prefs.getInt("Prestige") == 0; i++)
		{
			host.Wait(0.1f);
			messages.Add(Play.Text(host, "Message"));
		}
		Assert.Contains("And so a great battle was fought...", messages);
		Assert.Contains("A true battle of Good Vs Evil...", messages);
		Assert.Contains("But Evil was held at bay...", messages);

		Assert.Equal(1, P31Prefs.getInt("Prestige"));
		Assert.Equal(1, P31Prefs.getInt("GoodVictories"));
		Assert.Equal(0, P31Prefs.getInt("EvilVictories"));
		// The winner's points get the 25% win bonus.
		Assert.Equal(50, P31Prefs.getInt("GoodBossPoints"));
		Assert.Equal(40, P31Prefs.getInt("EvilBossPoints"));
		Assert.Equal(0, P31Prefs.getInt("TempGoodBossPoints"));
		Assert.Equal(0, P31Prefs.getInt("HumanFighterLevel"));
		Assert.Equal(0, P31Prefs.getInt("HumanClericUnlocked"));
		Assert.Equal(0, P31Prefs.getInt("GoodSpellFreezeUnlocked"));

		Assert.Equal("Prestige", Play.Text(host, "TabTitle"));
		Assert.Equal("<size=40>lvl</size> 1", Play.Text(host, "Prestige/levelText"));
		Assert.Equal("+10%", Play.Text(host, "Prestige/goldBonus"));
		Assert.Equal("+15%", Play.Text(host, "Prestige/dpsBonus"));
		Assert.Equal("0", Play.Text(host, "Gold"));
		Assert.StartsWith("0 ", Play.Text(host, "Distance"));
	}

	[Fact]
	public void DeathTimesAreClampedInALopsidedBattle()
	{
		// A level 450 warlock (and a goblin) against six weak heroes: over 5 times the DPS.
		GameHost host = Play.NewGame(5);
		P31Prefs.setInt("WarlockLevel", 450);
		Unlock("TrueGoblin", "HumanCleric", "HumanArcher", "GoodAdventurer", "GoodNinja", "GoodMerchant");
		P31Prefs.setInt("GoodNinjaPurchased", 1);
		P31Prefs.setInt("GoodMerchantPurchased", 1);
		StartBattle(host);
		EntityManager entities = GameManager.gameManager.entityManager;

		List<float> goodFalls = new List<float>();
		float evilFirstFall = -1, time = 0;
		int good = 6;
		while (time < 20 && entities.battleGoodPlayers.Count > 0)
		{
			host.Wait(0.05f);
			time += 0.05f;
			if (entities.battleGoodPlayers.Count < good)
			{
				good = entities.battleGoodPlayers.Count;
				goodFalls.Add(time);
			}
			if (evilFirstFall < 0 && entities.battleEvilPlayers.Count < 2)
			{
				evilFirstFall = time;
			}
		}

		// After the 4 s charge the loser falls no faster than one each 0.5 s (plus up to 1 s) ...
		Assert.Equal(6, goodFalls.Count);
		Assert.True(goodFalls[0] >= 4.5f, "first fall at " + goodFalls[0]);
		for (int i = 1; i < goodFalls.Count; i++)
		{
			Assert.True(goodFalls[i] - goodFalls[i - 1] >= 0.45f, "falls at " + string.Join(", ", goodFalls));
		}
		// ... and the winner still loses a fighter within 5 s (plus up to 1 s), keeping the last one.
		Assert.InRange(evilFirstFall, 9f, 10.1f);
		Assert.Single(entities.battleEvilPlayers);
	}
}
