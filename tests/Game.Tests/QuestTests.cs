using System;
using Prime31;
using Xunit;

public class QuestTests
{
	/// <summary>A new game two steps before the first quest giver, with a strong first hero and no tower on the way.</summary>
	static GameHost NearQuestGiver()
	{
		GameHost host = Play.NewGame();
		P31Prefs.setInt("HumanFighterLevel", 40);
		P31Prefs.setInt("GoodLastTower", 5000);
		GameManager.gameManager.SetGoodDistance(23);
		return host;
	}

	static void TapUntil(GameHost host, Func<bool> done)
	{
		for (int i = 0; i < 400 && !done(); i++)
		{
			host.Click("TapButton");
			host.Wait(0.25f);
		}
		Assert.True(done());
	}

	[Fact]
	public void TheQuestGiverOffersAKillQuestThatCountsUpAndPaysItsBonus()
	{
		GameHost host = NearQuestGiver();
		TapUntil(host, () => Play.Text(host, "questText") != null);
		Assert.Equal("Ivan, I command you to kill 5 of these guys.", Play.Text(host, "questText"));
		Assert.Equal("+15% DPS", Play.Text(host, "questReward"));
		Assert.Equal("Start Quest", Play.Text(host, "NotificationYes/Text"));
		Assert.True(host.Click("NotificationYes"));
		Assert.Equal("0/5", Play.Text(host, "QuestTarget"));

		int killsBefore = P31Prefs.getInt("EnemiesKilled");
		TapUntil(host, () => P31Prefs.getInt("EnemiesKilled") - killsBefore >= 6);
		int counted = P31Prefs.getInt("GoodQuestCurrent");
		Assert.InRange(counted, 1, 4);
		Assert.Equal(counted + "/5", Play.Text(host, "QuestTarget"));

		Assert.True(host.Click("QuestButton"));
		Assert.Equal("Continue", Play.Text(host, "NotificationYes/Text"));
		host.Click("NotificationYes");

		P31Prefs.setInt("GoodQuestCurrent", 4);
		TapUntil(host, () => P31Prefs.getInt("GoodQuestActive") == 0);
		Assert.Equal(1, P31Prefs.getInt("GoodQuestBoost"));
		Assert.Null(Play.Text(host, "QuestTarget"));
		host.Click("HeroTab");
		Assert.Equal("<size=25>DPS </size>12", Play.Text(host, "Hero2/entityDPS"));
	}

	[Fact]
	public void NoQuestGiverComesWhileAQuestRuns()
	{
		GameHost host = NearQuestGiver();
		P31Prefs.setInt("GoodQuestActive", 1);
		P31Prefs.setInt("GoodQuestType", 1);
		P31Prefs.setInt("GoodQuestKillTarget", 1);
		P31Prefs.setInt("GoodQuestTarget", 5);
		TapUntil(host, () => P31Prefs.getInt("GoodLastQuestGiver") == 25);
		host.Wait(3);
		Assert.Null(Play.Text(host, "questText"));
		Assert.Equal(1, P31Prefs.getInt("GoodQuestActive"));
	}
}
