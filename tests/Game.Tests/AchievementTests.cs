/*
 * Plays a game host through taps, waits and clicks, then reads saved prefs and shown texts. It
 * checks that achievement goals complete, that the tab lists them in rows of up to three over four
 * pages, and that a claim pays gems and moves a goal to its next tier. Each test starts its own
 * host, so prefs set before a click decide what the tab shows.
 */
using Prime31;
using Xunit;

/// <summary>Goals complete as they are met; the achievement tab pages through them and claims gem rewards.</summary>
public class AchievementTests
{
	[Fact]
	public void AKillCompletesTheGoalAndTheTabClaimsItsGems()
	{
		// A saved game one kill short of the first kill goal (100).
		GameHost host = Play.SavedGame(("EnemiesKilled", 99));
		Assert.Equal(0, P31Prefs.getInt("AchievementEnemiesKilledCompleted"));
		// The loop stops once the kill count reaches 100, or after 40 taps half a second apart, so
		// a slow kill fails the next assert instead of hanging.
		for (int i = 0; i < 40 && P31Prefs.getInt("EnemiesKilled") < 100; i++)
		{
			host.Click("TapButton");
			host.Wait(0.5f);
		}
		Assert.Equal(1, P31Prefs.getInt("AchievementEnemiesKilledCompleted"));

		Assert.True(host.Click("AchievementsTab"));
		Assert.Equal("1/4", Play.Text(host, "Page"));
		Assert.Equal("Kill 100 enemies.", Play.Text(host, "Achievement3/achievementDesc"));
		Assert.Equal("+5", Play.Text(host, "Achievement3/achievementRewardAmount"));
		// Row 1 is the distance goal, still unmet here, so its claim click is refused.
		Assert.False(host.Click("ClaimAchievement1"));
		Assert.True(host.Click("ClaimAchievement3"));

		// A new game holds 100 gems, so the +5 reward gives 105.
		Assert.Equal("105", Play.Text(host, "Gems"));
		Assert.Equal(1, P31Prefs.getInt("AchievementEnemiesKilledLevel"));
		Assert.Equal("Kill 1,000 enemies.", Play.Text(host, "Achievement3/achievementDesc"));
		Assert.Equal("+10", Play.Text(host, "Achievement3/achievementRewardAmount"));
		Assert.False(host.Click("ClaimAchievement3"));
	}

	[Fact]
	public void OnlyTheFightersLevelCompletesTheFighterLevelGoal()
	{
		// A saved game with the Cleric unlocked at level 9 and the Fighter at level 9.
		GameHost host = Play.SavedGame(("HumanClericUnlocked", 1), ("HumanClericLevel", 8), ("HumanFighterLevel", 8));
		// The gold covers both Cleric upgrades, taking it from level 9 to 11; the Cleric passing
		// level 10 must not complete the Fighter goal, as the refused claim below checks.
		GameManager.gameManager.AddGold(100000);
		host.Click("HeroTab");
		host.Click("UpgradeHero2");
		host.Click("UpgradeHero2");
		Assert.Equal("<size=25>lvl </size>11", Play.Text(host, "Hero2/entityLevel"));
		host.Click("AchievementsTab");
		host.Click("PageRight");
		Assert.Equal("Get Fighter to lvl 10.", Play.Text(host, "Achievement3/achievementDesc"));
		Assert.False(host.Click("ClaimAchievement3"));

		host.Click("HeroTab");
		// One Fighter upgrade takes it from level 9 to 10, which makes the goal claimable.
		host.Click("UpgradeHero1");
		host.Click("AchievementsTab");
		Assert.True(host.Click("ClaimAchievement3"));
	}

	[Fact]
	public void TheTabPagesThroughEveryGoalAndShowsAFinishedOneAsClaimed()
	{
		// Every tier of the distance goal already claimed.
		GameHost host = Play.NewGame();
		// Level 3 is past the last tier, so the row shows +0 and its claim is refused.
		P31Prefs.setInt("AchievementDistanceLevel", 3);
		host.Click("AchievementsTab");
		Assert.Equal("Reach 10,000 steps.", Play.Text(host, "Achievement1/achievementDesc"));
		Assert.Equal("+0", Play.Text(host, "Achievement1/achievementRewardAmount"));
		Assert.False(host.Click("ClaimAchievement1"));
		Assert.Equal("Earn 1,000 gold.", Play.Text(host, "Achievement2/achievementDesc"));
		Assert.True(host.Click("PageRight"));
		Assert.Equal("2/4", Play.Text(host, "Page"));
		Assert.Equal("Kill 1 bosses.", Play.Text(host, "Achievement1/achievementDesc"));
		Assert.Equal("Fight 1 battles.", Play.Text(host, "Achievement2/achievementDesc"));
		Assert.Equal("Get Fighter to lvl 10.", Play.Text(host, "Achievement3/achievementDesc"));
		host.Click("PageRight");
		Assert.Equal("Max out Taxes.", Play.Text(host, "Achievement1/achievementDesc"));
		host.Click("PageRight");
		Assert.Equal("4/4", Play.Text(host, "Page"));
		Assert.Equal("Gain 25 levels across your good army.", Play.Text(host, "Achievement1/achievementDesc"));
		Assert.Null(Play.Text(host, "Achievement2/achievementDesc"));
	}
}
