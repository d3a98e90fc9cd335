/*
 * Checks tapping on the field: the tap button attacks and advances the tutorial, critical hits
 * land, and Double and Triple Damage modes are driven by taps per two-second check. It also covers
 * tapping coins, flying coins and flying bombs. Taps clicks the tap button without waiting. Find
 * scans EngineLoop.AllObjects for the first active object carrying a component, and WaitFor waits
 * in half-second steps until one appears. Hit numbers are read from Play.LastHit or the HUD texts.
 */
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>The tap button, the tap-speed damage modes and taps on coins, flying coins and bombs.</summary>
public class TapTests
{
	static void Taps(GameHost host, int count)
	{
		for (int i = 0; i < count; i++)
		{
			host.Click("TapButton");
		}
	}

	/// <summary>The first active object carrying that component, as the player sees it on the field.</summary>
	static T Find<T>() where T : Component
	{
		foreach (GameObject go in EngineLoop.AllObjects)
		{
			if (go.activeInHierarchy && go.GetComponent<T>() != null)
			{
				return go.GetComponent<T>();
			}
		}
		return null;
	}

	/// <summary>
	/// The loop stops as soon as Find sees an object, so it waits at most the limit rounded up to a
	/// half-second step. It returns null if nothing appeared.
	/// </summary>
	static T WaitFor<T>(GameHost host, float seconds) where T : Component
	{
		for (float t = 0; t < seconds && Find<T>() == null; t += 0.5f)
		{
			host.Wait(0.5f);
		}
		return Find<T>();
	}

	[Fact]
	public void TapsMakeTheMainHeroAttackAndTeachTheTutorial()
	{
		GameHost host = Play.NewGame();
		// A group that has just arrived cannot be hurt for a moment; the tap still counts.
		Taps(host, 1);
		Assert.Null(Play.LastHit());
		Assert.Equal(1, P31Prefs.getInt("Tutorial"));
		host.Wait(6);
		Assert.Equal("Tap the screen to attack!", Play.Text(host, "Tutorial/Hint"));

		Taps(host, 2);
		// The base tap hit is 104 damage, which the later tests compare against: 208 doubled, 312
		// tripled and 1,040 critical.
		Assert.Equal("-104", Play.LastHit().Text);
		Assert.Equal(3, P31Prefs.getInt("Tutorial"));
		// Two taps have not killed the first enemy yet. Four more bring kills to 1/50 and tutorial
		// step 5, which hides the hint.
		Assert.Equal("0/50", Play.Text(host, "Kills"));
		Taps(host, 4);
		Assert.Equal("1/50", Play.Text(host, "Kills"));
		Assert.Equal(5, P31Prefs.getInt("Tutorial"));
		Assert.Null(Play.Text(host, "Tutorial/Hint"));
	}

	[Fact]
	public void CriticalHitDealsTenTimesTheDamage()
	{
		// One tap in a hundred is critical; a few seeded games (before the quest giver at 25 steps) find one.
		HUDTextInfo critical = null;
		GameHost host = null;
		// Tries seeds 1 through 6 with up to 120 taps each, 0.2 s apart, and stops at the first
		// HUD text of size 60 or more.
		for (int seed = 1; seed <= 6 && critical == null; seed++)
		{
			host = Play.NewGame(seed);
			for (int i = 0; i < 120 && critical == null; i++)
			{
				host.Click("TapButton");
				host.Wait(0.2f);
				critical = bl_UHTUtils.GetHUDText.Texts.FirstOrDefault(t => t.Size >= 60);
			}
		}
		Assert.NotNull(critical);
		Assert.Equal("-1,040", critical.Text);
		Assert.Contains(": Critical!", host.Screen());
	}

	[Fact]
	public void TwelveTapsInTwoSecondsDoubleTheDamageUntilTheTappingStops()
	{
		GameHost host = Play.NewGame();
		host.Wait(2.1f);
		// Eleven taps in one two-second window leave no mode shown, while twelve turn on Double
		// Damage.
		Taps(host, 11);
		host.Wait(2);
		Assert.Null(Play.Text(host, "Mode"));

		Taps(host, 12);
		host.Wait(2);
		Assert.Equal("Double Damage", Play.Text(host, "Mode"));
		Taps(host, 1);
		Assert.Equal("-208", Play.LastHit().Text);

		// Sixteen taps need the triple bonus to go further.
		Taps(host, 16);
		// Without that bonus the mode stays Double. After two more seconds with no taps it ends,
		// and hits drop back to 104.
		host.Wait(2);
		Assert.Equal("Double Damage", Play.Text(host, "Mode"));

		host.Wait(2);
		Assert.Null(Play.Text(host, "Mode"));
		Taps(host, 1);
		Assert.Equal("-104", Play.LastHit().Text);
	}

	[Fact]
	public void DoubleDamageRunsOutAfterFourChecksAndThenCoolsDown()
	{
		GameHost host = Play.NewGame();
		host.Wait(2.1f);
		// Four checks of 12 taps each keep Double Damage. The fifth and sixth sets of 12 taps show
		// no mode because it is cooling down.
		for (int check = 1; check <= 4; check++)
		{
			Taps(host, 12);
			host.Wait(2);
			Assert.Equal("Double Damage", Play.Text(host, "Mode"));
		}
		Taps(host, 12);
		host.Wait(2);
		Assert.Null(Play.Text(host, "Mode"));
		Taps(host, 12);
		host.Wait(2);
		Assert.Null(Play.Text(host, "Mode"));
	}

	[Fact]
	public void SixteenTapsWithTheTripleBonusTripleTheDamage()
	{
		GameHost host = Play.NewGame();
		// The Victory Banner gives the triple bonus.
		P31Prefs.setInt(ItemID.VictoryBanner + "UnlockedGood", 1);
		host.Wait(2.1f);
		Taps(host, 12);
		host.Wait(2);
		Assert.Equal("Double Damage", Play.Text(host, "Mode"));
		// From an active Double Damage, 16 taps reach Triple Damage, and one hit then deals 312,
		// three times 104.
		Taps(host, 16);
		host.Wait(1.9f);
		Assert.Equal("Triple Damage", Play.Text(host, "Mode"));
		Taps(host, 1);
		Assert.Equal("-312", Play.LastHit().Text);
	}

	[Fact]
	public void TapOnACoinCollectsItAtOnce()
	{
		GameHost host = Play.NewGame();
		host.Wait(1);
		Taps(host, 4);
		Coin coin = Find<Coin>();
		Assert.NotNull(coin);
		Assert.Equal("0", Play.Text(host, "Gold"));
		// Tapping at the coin's world position collects one gold at once. The count is still 1
		// four seconds later, so the coin is not paid twice.
		host.Tap(coin.transform.position.x, coin.transform.position.y);
		Assert.Equal("1", Play.Text(host, "Gold"));
		host.Wait(4);
		Assert.Equal("1", Play.Text(host, "Gold"));
	}

	[Fact]
	public void TapOnAFlyingCoinDropsGold()
	{
		GameHost host = Play.NewGame();
		FlyingCoin flying = WaitFor<FlyingCoin>(host, 80);
		Assert.NotNull(flying);
		host.Tap(flying.transform.position.x, flying.transform.position.y);
		// Tapping removes the flying coin at once, but its gold arrives only after it drops,
		// within 3.5 s.
		Assert.Null(Find<FlyingCoin>());
		host.Wait(3.5f);
		Assert.Equal("1", Play.Text(host, "Gold"));
	}

	[Fact]
	public void TapOnAFlyingBombHitsTheFrontEnemy()
	{
		GameHost host = Play.SavedGame(("BonusFoodCostUnlockedGood", 1)); // the "Bombs Away" perk
		FlyingBomb bomb = WaitFor<FlyingBomb>(host, 60);
		Assert.NotNull(bomb);
		Assert.Equal("0/50", Play.Text(host, "Kills"));
		host.Tap(bomb.transform.position.x, bomb.transform.position.y);
		Assert.Null(Find<FlyingBomb>());
		// The bomb hits for 1,000, enough to kill the front enemy and move kills from 0/50 to
		// 1/50.
		Assert.Equal("-1,000", Play.LastHit().Text);
		Assert.Equal("1/50", Play.Text(host, "Kills"));
	}
}
