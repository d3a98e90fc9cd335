/*
 * Checks the hermit's cheat tab. A first press spends the gems and turns the cheat on, later
 * presses only toggle it, and each cheat changes the hero's look, the heroes' size or the camera.
 * AtHermit sets the gems and opens the tab after travel; Hero() reads the primary player's
 * skeleton again at each call.
 */
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>At the hermit, unlock cheats with gems and toggle them.</summary>
public class CheatTests
{
	static GameHost AtHermit(int gems)
	{
		GameHost host = Play.NewGame();
		P31Prefs.setInt("GoodHermitUnlocked", 1);
		P31Prefs.setInt("Gems", gems);
		Play.Travel(host, "GoodHermit");
		Assert.True(host.Click("CheatTab"));
		return host;
	}

	static Skeleton Hero()
	{
		return GameManager.gameManager.entityManager.GetPrimaryPlayer().GetSkeleton();
	}

	[Fact]
	public void UnlockingBigHeadsTurnsItOnAndPressingAgainTogglesIt()
	{
		GameHost host = AtHermit(100);
		Assert.Equal("Big Heads", Play.Text(host, "CheatRow1/cheatName"));
		Assert.Equal("-10", Play.Text(host, "CheatRow1/cheatHolder/cheatCost"));
		Assert.True(host.Click("Cheat1"));

		// Big Heads costs 10, so 100 gems become 90.
		Assert.Equal("90", Play.Text(host, "Gems"));
		Assert.Equal(1, P31Prefs.getInt("CheatBigHeadUnlocked"));
		Assert.Equal(1, P31Prefs.getInt("CheatBigHeadActive"));
		Assert.Equal(2f, Hero().head.transform.localScale.x);

		// A second press turns the cheat off and charges nothing.
		host.Click("Cheat1");
		Assert.Equal(0, P31Prefs.getInt("CheatBigHeadActive"));
		Assert.Equal(1f, Hero().head.transform.localScale.x);
		Assert.Equal("90", Play.Text(host, "Gems"));
	}

	[Fact]
	public void EveryOtherCheatChangesTheLook()
	{
		GameHost host = AtHermit(200);
		host.Click("Cheat2");
		// Every hero is half size while the tiny cheat is on, and back at full size once it is off.
		Assert.InRange(Hero().transform.localScale.x, 0.5f, 0.52f);
		// The second press turns tiny off; the one-second wait comes before every active hero is
		// checked.
		host.Click("Cheat2");
		host.Wait(1);
		Assert.All(GameManager.gameManager.entityManager.activePlayers, hero => Assert.Equal(1f, hero.GetSkeleton().transform.localScale.x));
		host.Click("PageRight");
		Assert.Equal("Upside Down", Play.Text(host, "CheatRow1/cheatName"));
		host.Click("Cheat1");
		Assert.Equal(180f, GameManager.gameManager.cameraManager.mainCamera.transform.eulerAngles.z);
		host.Click("Cheat2");
		Assert.Equal("crown", Hero().helm.sprite.name);
		host.Click("PageRight");
		host.Click("Cheat1");
		Assert.EndsWith("head", Hero().helm.sprite.name);
		host.Click("Cheat2");
		Assert.StartsWith("lightsaber", Hero().mainItem.sprite.name);
		host.Click("PageRight");
		Assert.Equal("4/4", Play.Text(host, "Page"));
		Assert.Null(Play.Text(host, "CheatRow2/cheatName"));
		host.Click("Cheat1");
		Assert.Equal(Hero().cheekyTop, Hero().body.sprite);

		// Six unlocks spent 160 of the 200 gems; the second Cheat2 press only toggled.
		Assert.Equal("40", Play.Text(host, "Gems"));
	}

	[Fact]
	public void WithoutTheGemsTheCheatStaysLocked()
	{
		// Five gems are less than the ten Big Heads costs, so the press shows the gem notice and
		// changes no pref.
		GameHost host = AtHermit(5);
		host.Click("Cheat1");
		Assert.Equal("You don't have enough gems, wanna get some more?", Play.Text(host, "generalText"));
		Assert.Equal(0, P31Prefs.getInt("CheatBigHeadUnlocked"));
		Assert.Equal(0, P31Prefs.getInt("CheatBigHeadActive"));
		Assert.Equal(5, P31Prefs.getInt("Gems"));
	}
}
