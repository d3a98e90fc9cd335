/*
 * Covers timed research at the barracks, home and curses locations. The first click unlocks a
 * research, the next starts a countdown, and a click on a running one offers to finish it for a
 * gem. GoTo writes unlock flags for a location and the side's main location into prefs, then
 * travels there. The tests check costs in gold, gems and boss points, the one-hire-at-a-time rule
 * and the shortfall notifications. They also check that finished research shows in play: archers
 * killing without taps, the sheep curse acting on taps, and home bonuses to DPS, move speed, gold
 * and research time.
 */
using System.Linq;
using Prime31;
using Xunit;

public class ResearchTests
{
	/// <summary>A new game travelled, through the travel tab, to a place a saved game has unlocked.</summary>
	static GameHost GoTo(string location, bool evil = false)
	{
		// Villain mode is saved before start so the evil side loads; the unlock flags are written
		// afterwards, and the asserts inside Travel show they take effect.
		GameHost host = evil ? Play.SavedGame(("VillainMode", 1)) : Play.NewGame();
		P31Prefs.setInt(location + "Unlocked", 1);
		P31Prefs.setInt((evil ? "Evil" : "Good") + "MainUnlocked", 1);
		Play.Travel(host, location);
		return host;
	}

	[Fact]
	public void BarracksResearchUnlocksUpgradesAndFinishesForGems()
	{
		GameHost host = GoTo("GoodBarracks");
		GameManager.gameManager.AddGold(1000);
		Assert.Equal("Barracks", Play.Text(host, "TabTitle"));
		Assert.Equal("Archers", Play.Card(host, "researchName"));

		// Unlocking costs 100 of the 1000 gold, and the card then shows the 500 cost of the first
		// level.
		host.Click("Research");
		Assert.Equal("900", Play.Text(host, "Gold"));
		Assert.Equal(1, P31Prefs.getInt("GoodArmyArchersUnlocked"));
		Assert.Equal("-500", Play.Card(host, "researchCost"));

		// Paying 500 starts a 30 s hire rather than raising the level at once.
		host.Click("Research");
		Assert.Equal("400", Play.Text(host, "Gold"));
		Assert.Equal("Hiring...", Play.Card(host, "researchTextHolder/researchText"));
		Assert.Equal(30, P31Prefs.getInt("GoodArmyArchersTime"));

		host.Click("Research");
		Assert.Equal("Complete Archers instantly.", Play.Text(host, "membershipMainText"));
		Assert.Equal("-1", Play.Text(host, "membershipGemsText"));
		// Finishing now costs one gem: 100 becomes 99, the timer goes to 0 and the level to 1.
		host.Click("NotificationYes");
		Assert.Equal("99", Play.Text(host, "Gems"));
		Assert.Equal("(1)", Play.Card(host, "researchLevel"));
		Assert.Equal(0, P31Prefs.getInt("GoodArmyArchersTime"));
		Assert.Equal(1, P31Prefs.getInt("GoodArmyArchersLevel"));
	}

	[Fact]
	public void TimedResearchCountsDownToTheNextLevel()
	{
		GameHost host = GoTo("GoodBarracks");
		GameManager.gameManager.AddGold(600);
		host.Click("Research");
		host.Click("Research");
		host.Wait(10);
		// After 10 of the 30 seconds, about 20 remain; the range absorbs frame timing.
		Assert.InRange(P31Prefs.getInt("GoodArmyArchersTime"), 19, 21);
		Assert.Equal(0, P31Prefs.getInt("GoodArmyArchersLevel"));
		// 10 + 21 s passes the 30 s mark, so the level rises and the timer clears.
		host.Wait(21);
		Assert.Equal(0, P31Prefs.getInt("GoodArmyArchersTime"));
		Assert.Equal(1, P31Prefs.getInt("GoodArmyArchersLevel"));
		Assert.Equal("(1)", Play.Card(host, "researchLevel"));
	}

	[Fact]
	public void SecondResearchAtTheSameLocationIsRefused()
	{
		GameHost host = GoTo("GoodBarracks");
		GameManager.gameManager.AddGold(600);
		host.Click("Research");
		host.Click("Research");
		host.Click("PageRight");
		Assert.Equal("Potioneers", Play.Card(host, "researchName"));
		// Potioneers are unlocked with 10 gems (100 becomes 90), not with gold.
		host.Click("Research");
		Assert.Equal("90", Play.Text(host, "Gems"));

		// Starting a second hire while the archers run is refused with a message, and gems, time
		// and level stay unchanged.
		host.Click("Research");
		Assert.Equal("You can only hire one soldier at a time at the barracks.", Play.Text(host, "generalText"));
		host.Click("NotificationYes");
		Assert.Equal("90", Play.Text(host, "Gems"));
		Assert.Equal(0, P31Prefs.getInt("GoodArmyPotioneersTime"));
		Assert.Equal(0, P31Prefs.getInt("GoodArmyPotioneersLevel"));
	}

	[Fact]
	public void ShortOfGoldGemsOrBossPointsShowsTheNotificationAndSpendsNothing()
	{
		GameHost host = GoTo("GoodHome");
		host.Click("HomeTab");
		// No gold was added, so the first home research fails on gold.
		host.Click("HomeResearch1");
		Assert.Equal("You don't have enough gold.", Play.Text(host, "generalText"));
		host.Click("NotificationYes");

		// Five gems is too few for the second home research.
		GameManager.gameManager.SetGems(5);
		host.Click("HomeResearch2");
		Assert.Equal("You don't have enough gems, wanna get some more?", Play.Text(host, "generalText"));
		host.Click("NotificationNo");

		host.Click("PageRight");
		Assert.Equal("Training", Play.Text(host, "HomeCard1/researchName"));
		// Training is paid in boss points, named hearts in the message, and this game has none.
		host.Click("HomeResearch1");
		Assert.StartsWith("Not enough hearts!", Play.Text(host, "generalText"));
		host.Click("NotificationYes");

		Assert.Equal("5", Play.Text(host, "Gems"));
		// The three unlock flags sum to 0, which shows that none of the researches was bought.
		Assert.Equal(0, P31Prefs.getInt("GoodHomeGoldUnlocked") + P31Prefs.getInt("GoodHomeSpeedUnlocked") + P31Prefs.getInt("GoodHomeDPSUnlocked"));
	}

	[Fact]
	public void FinishingWithoutGemsAsksForMoreAndKeepsTheTimer()
	{
		GameHost host = GoTo("GoodBarracks");
		GameManager.gameManager.AddGold(600);
		host.Click("Research");
		host.Click("Research");
		// Zeroing the gems after the hire starts makes the finish-now Yes open the gem-store
		// prompt, so the timer and level keep their values.
		GameManager.gameManager.SetGems(0);
		host.Click("Research");
		host.Click("NotificationYes");
		Assert.Equal("You don't have enough gems, wanna get some more?", Play.Text(host, "generalText"));
		Assert.Equal(30, P31Prefs.getInt("GoodArmyArchersTime"));
		Assert.Equal(0, P31Prefs.getInt("GoodArmyArchersLevel"));
	}

	[Fact]
	public void HiredArchersShootEnemiesWithoutTaps()
	{
		GameHost host = Play.NewGame();
		P31Prefs.setInt("HumanFighterLevel", 40);
		// Twelve seconds with no taps and no army leaves the kill count at 0 of 50, the baseline
		// for the archers' effect.
		host.Wait(12);
		Assert.Equal("0/50", Play.Text(host, "Kills"));

		P31Prefs.setInt("GoodBarracksUnlocked", 1);
		P31Prefs.setInt("GoodMainUnlocked", 1);
		Play.Travel(host, "GoodBarracks");
		GameManager.gameManager.AddGold(600);
		host.Click("Research");
		host.Click("Research");
		// The third click opens the finish-now panel, and Yes completes the archers for a gem
		// before the march resumes.
		host.Click("Research");
		host.Click("NotificationYes");
		Play.Travel(host, "GoodMain");
		host.Wait(20);
		Assert.NotEqual("0/50", Play.Text(host, "Kills"));
	}

	[Fact]
	public void SheepCurseActsOnTapsInVillainMode()
	{
		GameHost host = GoTo("EvilCurses", true);
		GameManager.gameManager.AddGold(100);
		Assert.Equal("Sheep Curse", Play.Card(host, "researchName"));
		host.Click("Research");
		Assert.Equal(1, P31Prefs.getInt("EvilCursesSheepUnlocked"));
		Play.Travel(host, "EvilMain");

		bool sheep = false;
		// Up to 200 taps with no wait between them, stopping as soon as any floating text reads
		// Sheepified, so the curse need not act on the first tap.
		for (int i = 0; i < 200 && !sheep; i++)
		{
			host.Click("TapButton");
			sheep = bl_UHTUtils.GetHUDText.Texts.Any(t => t.Text == "Sheepified");
		}
		Assert.True(sheep);
	}

	[Fact]
	public void HomeResearchRaisesGoldDpsAndSpeed()
	{
		GameHost host = GoTo("GoodHome");
		GameManager.gameManager.AddGold(100);
		P31Prefs.setInt("GoodBossPoints", 5);
		host.Click("HomeTab");
		// Gold pays for the first home research, gems for the second, and boss points for Training
		// on the next page: 100 gems become 90 and 5 points become 0.
		host.Click("HomeResearch1");
		host.Click("HomeResearch2");
		host.Click("PageRight");
		host.Click("HomeResearch1");
		Assert.Equal("90", Play.Text(host, "Gems"));
		Assert.Equal("0", Play.Text(host, "BossPoints"));
		Play.Travel(host, "GoodMain");

		host.Click("HeroTab");
		Assert.Equal("<size=25>DPS </size>11", Play.Text(host, "Hero2/entityDPS"));
		Assert.Equal(1.1f, MainScene.levelManager.GetMoveSpeed(), 3);
		// Taps until the first kill, at most 40 times, so that the saved gold reflects the gold
		// bonus.
		for (int i = 0; i < 40 && P31Prefs.getInt("EnemiesKilled") == 0; i++)
		{
			host.Click("TapButton");
			host.Wait(0.25f);
		}
		host.Wait(4);
		Assert.Equal(1.1, double.Parse(P31Prefs.getString("GoodGold")), 3);

		// With the gold research at level 2, its next level takes 2 minutes.
		P31Prefs.setInt("GoodHomeGoldLevel", 2);
		GameManager.gameManager.AddGold(10000);
		Play.Travel(host, "GoodHome");
		host.Click("HomeTab");
		// PageLeft returns to the first card, since the tab was left on the second page earlier.
		host.Click("PageLeft");
		host.Click("HomeResearch1");
		Assert.Equal("2<size=20>m </size>", Play.Text(host, "HomeCard1/researchTimeHolder/researchTime"));
		host.Wait(2);
		// After 2 of the 120 seconds the display reads 1 m, so part-minutes are dropped from the
		// display.
		Assert.Equal("1<size=20>m </size>", Play.Text(host, "HomeCard1/researchTimeHolder/researchTime"));
	}
}
