/*
 * Checks the spell tab and the spell buttons. Freeze and Weapon Glow are learned and upgraded with
 * gold and gems, and Fireballs with boss points. Casting starts a cooldown during which the button
 * refuses clicks. Shown looks for a button's bracketed line in the screen dump, which is how a
 * learned spell's button appears.
 */
using System.Linq;
using Prime31;
using Xunit;

/// <summary>The spell tab learns and upgrades the side's spells; the spell buttons cast them and cool down.</summary>
public class SpellTests
{
	static bool Shown(GameHost host, string button)
	{
		// The button counts as present only if some screen line equals its name in brackets
		// exactly.
		return host.Screen().Split('\n').Contains("[" + button + "]");
	}

	[Fact]
	public void SpellTabLearnsAndUpgradesTheSpells()
	{
		GameHost host = Play.NewGame();
		GameManager.gameManager.AddGold(700);
		Assert.True(host.Click("SpellTab"));
		Assert.Equal("Spells", Play.Text(host, "TabTitle"));
		Assert.Equal("Freeze", Play.Card(host, "researchName"));
		Assert.Equal("-100", Play.Card(host, "researchCost"));
		Assert.False(Shown(host, "Spell1"));

		// Freeze unlocks for 100 gold and its first upgrade costs 500, leaving 100 of the 700;
		// levels are shown out of 3.
		host.Click("Research");
		Assert.Equal("600", Play.Text(host, "Gold"));
		Assert.Equal(1, P31Prefs.getInt("GoodSpellFreezeUnlocked"));
		Assert.True(Shown(host, "Spell1"));
		Assert.Equal("<size=25>Lvl </size>1/3", Play.Card(host, "researchLevel"));
		Assert.Equal("-500", Play.Card(host, "researchCost"));
		host.Click("Research");
		Assert.Equal("100", Play.Text(host, "Gold"));
		Assert.Equal(1, P31Prefs.getInt("GoodSpellFreezeLevel"));
		Assert.Equal("<size=25>Lvl </size>2/3", Play.Card(host, "researchLevel"));

		host.Click("PageRight");
		Assert.Equal("Weapon Glow", Play.Card(host, "researchName"));
		// Weapon Glow is bought with 10 gems, taking 100 down to 90.
		host.Click("Research");
		Assert.Equal("90", Play.Text(host, "Gems"));
		Assert.True(Shown(host, "Spell2"));

		host.Click("PageRight");
		Assert.Equal("Fireballs", Play.Card(host, "researchName"));
		host.Click("Research");
		// Fireballs need boss points, which a new game lacks, so the spell stays locked.
		Assert.StartsWith("Not enough hearts!", Play.Text(host, "generalText"));
		Assert.Equal(0, P31Prefs.getInt("GoodSpellFireballUnlocked"));
	}

	[Fact]
	public void CastSpellHasItsEffectThenCoolsDown()
	{
		GameHost host = Play.SavedGame(("GoodSpellFreezeUnlocked", 1));
		host.Wait(1);
		Assert.True(host.Click("Spell1"));
		// The 60 s cooldown is shown as 1 m.
		Assert.Equal("1<size=20>m </size>", Play.Text(host, "Spell1/Cooldown"));
		Assert.False(host.Click("Spell1"));

		// Frozen enemies take double damage while the spell lasts (10 s at level 1).
		host.Click("TapButton");
		// A tap deals 104 normally, doubled to 208 on a frozen enemy.
		Assert.Equal("-208", Play.LastHit().Text);
		host.Wait(10);
		// After the 10 s effect, 50 s of the minute remain, and the next tap is back to 104.
		Assert.Equal("50<size=20>s</size>", Play.Text(host, "Spell1/Cooldown"));
		host.Click("TapButton");
		Assert.Equal("-104", Play.LastHit().Text);
		Assert.False(host.Click("Spell1"));

		host.Wait(50);
		Assert.Null(Play.Text(host, "Spell1/Cooldown"));
		// The cooldown is kept in prefs in seconds: 0 when ready and 60 right after a cast.
		Assert.Equal(0, P31Prefs.getInt("GoodSpellFreezeCoolDown"));
		Assert.True(host.Click("Spell1"));
		Assert.Equal(60, P31Prefs.getInt("GoodSpellFreezeCoolDown"));
	}

	[Fact]
	public void FireballSpellLearnedWithBossPointsKillsEnemies()
	{
		GameHost host = Play.SavedGame(("GoodBossPoints", 5));
		host.Click("SpellTab");
		host.Click("PageRight");
		host.Click("PageRight");
		host.Click("Research");
		Assert.Equal("0", Play.Text(host, "BossPoints"));
		Assert.Equal(1, P31Prefs.getInt("GoodSpellFireballUnlocked"));

		host.Wait(1);
		Assert.True(host.Click("Spell3"));
		host.Wait(10);
		Assert.NotEqual("0/50", Play.Text(host, "Kills"));
		// After 10 s, 1 m 50 s remains, so the Fireball cooldown is two minutes in total.
		Assert.Equal("1<size=20>m </size>50<size=20>s</size>", Play.Text(host, "Spell3/Cooldown"));
	}
}
