/*
 * Checks the good side's quest giver: accepting a kill quest, its current/target counter, the
 * bonus paid when the target is met, and that no giver appears while a quest is active. Play.Near
 * starts the march just short of the giver and moves the tower out of the way.
 */
using Prime31;
using Xunit;

public class QuestTests
{
	[Fact]
	public void TheQuestGiverOffersAKillQuestThatCountsUpAndPaysItsBonus()
	{
		GameHost host = Play.Near(23, "GoodLastQuestGiver");
		Play.TapUntil(host, () => Play.Text(host, "questText") != null);
		Assert.Equal("Ivan, I command you to kill 9 of these guys.", Play.Text(host, "questText"));
		Assert.Equal("+15% DPS", Play.Text(host, "questReward"));
		Assert.Equal("Start Quest", Play.Text(host, "NotificationYes/Text"));
		Assert.True(host.Click("NotificationYes"));
		Assert.Equal("0/9", Play.Text(host, "QuestTarget"));

		int killsBefore = P31Prefs.getInt("EnemiesKilled");
		Play.TapUntil(host, () => P31Prefs.getInt("EnemiesKilled") - killsBefore >= 6);
		int counted = P31Prefs.getInt("GoodQuestCurrent");
		// The counter must have moved yet stay short of 9; the test does not fix how many of the
		// six kills it counted.
		Assert.InRange(counted, 1, 8);
		Assert.Equal(counted + "/9", Play.Text(host, "QuestTarget"));

		Assert.True(host.Click("QuestButton"));
		Assert.Equal("Continue", Play.Text(host, "NotificationYes/Text"));
		host.Click("NotificationYes");

		// Setting the counter to 8 leaves one kill to go, after which the quest goes inactive and
		// the boost is stored.
		P31Prefs.setInt("GoodQuestCurrent", 8);
		Play.TapUntil(host, () => P31Prefs.getInt("GoodQuestActive") == 0);
		Assert.Equal(1, P31Prefs.getInt("GoodQuestBoost"));
		Assert.Null(Play.Text(host, "QuestTarget"));
		host.Click("HeroTab");
		Assert.Equal("<size=25>DPS </size>12", Play.Text(host, "Hero2/entityDPS"));
	}

	[Fact]
	public void NoQuestGiverComesWhileAQuestRuns()
	{
		GameHost host = Play.Near(23, "GoodLastQuestGiver");
		P31Prefs.setInt("GoodQuestActive", 1);
		P31Prefs.setInt("GoodQuestType", 1);
		P31Prefs.setInt("GoodQuestKillTarget", 1);
		P31Prefs.setInt("GoodQuestTarget", 5);
		// The last-seen key reading 25 means the march has passed the giver's spot, and with a
		// quest active no quest text appears.
		Play.TapUntil(host, () => P31Prefs.getInt("GoodLastQuestGiver") == 25);
		host.Wait(3);
		Assert.Null(Play.Text(host, "questText"));
		Assert.Equal(1, P31Prefs.getInt("GoodQuestActive"));
	}
}
