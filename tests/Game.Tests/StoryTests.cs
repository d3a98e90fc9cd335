/*
 * Checks the narration lines and hero conversations that play after unlocking the Cleric, after
 * travel, around a boss and after a battle. Shown samples a text element every half second and
 * records each change, so assertions compare the order of distinct lines rather than their timing.
 * UnlockTheCleric buys the second hero through the upgrade button and the confirmation dialog. The
 * boss tests start saved games at 97 steps with a level-30 fighter.
 */
using System.Collections.Generic;
using Prime31;
using Xunit;

public class StoryTests
{
	/// <summary>Plays that many seconds and returns each new text the line shows, in order.</summary>
	static List<string> Shown(GameHost host, float seconds, string line, bool tap = false)
	{
		List<string> shown = new List<string>();
		// Seven seconds gives 14 samples. Null readings are skipped, and a reading equal to the
		// last recorded line is dropped. So a line shown over several samples appears once, and so
		// does a line that returns after a blank gap.
		for (float t = 0; t < seconds; t += 0.5f)
		{
			if (tap)
			{
				host.Click("TapButton");
			}
			host.Wait(0.5f);
			string text = Play.Text(host, line);
			if (text != null && (shown.Count == 0 || shown[shown.Count - 1] != text))
			{
				shown.Add(text);
			}
		}
		return shown;
	}

	/// <summary>Buys the second hero, the Cleric, with the 25 gold it costs.</summary>
	static void UnlockTheCleric(GameHost host)
	{
		// The 25 gold is added directly through GameManager, and the purchase is then confirmed in
		// the notification dialog.
		GameManager.gameManager.AddGold(25);
		Assert.True(host.Click("UpgradeHero2"));
		Assert.True(host.Click("NotificationYes"));
	}

	[Fact]
	public void UnlockNarrationShowsLineByLineThenTheNewHeroSpeaks()
	{
		GameHost host = Play.NewGame();
		host.Wait(8);
		UnlockTheCleric(host);

		Assert.Equal(new[] { "Cleric joined the army!", "Cleric is ready to fight." }, Shown(host, 7, "CorePanel/Message"));
		Assert.Equal(new[] { "I am Cleric. I will fight with you.", "Welcome!" }, Shown(host, 10, "Chat/Speech"));
		// One more second passes with no speech after the unlock talk, and the conversation flag
		// is stored as 1.
		host.Wait(1);
		Assert.Null(Play.Text(host, "Chat/Speech"));
		Assert.Equal(1, P31Prefs.getInt("ConversationGoodUnlock"));
	}

	[Fact]
	public void ATripDuringTheUnlockWaitStillLetsTheNewHeroSpeakAndTheTalkGoesOn()
	{
		GameHost host = Play.NewGame();
		host.Wait(8);
		UnlockTheCleric(host);
		// Both places are unlocked in prefs so Travel can go to the barracks and back. The unlock
		// talk still plays and is followed by the main conversation.
		P31Prefs.setInt("GoodBarracksUnlocked", 1);
		P31Prefs.setInt("GoodMainUnlocked", 1);
		Play.Travel(host, "GoodBarracks");
		Play.Travel(host, "GoodMain");
		Assert.Equal(new[] { "I am Cleric. I will fight with you.", "Welcome!", "Onward, friends!", "The road is long." }, Shown(host, 40, "Chat/Speech"));
	}

	[Fact]
	public void ABossTalkDuringTheUnlockWaitIsFollowedByTheWholeUnlockTalk()
	{
		GameHost host = Play.SavedGame(("GoodDistance", "97"), ("HumanFighterLevel", 30));
		UnlockTheCleric(host);
		// Taps until the first speech line appears. The boss lines then come before the whole
		// unlock talk.
		Play.TapUntil(host, () => Play.Text(host, "Chat/Speech") != null);
		Assert.Equal(new[] { "Stand aside, villain!", "You will fall here!", "I am Cleric. I will fight with you.", "Welcome!" }, Shown(host, 20, "Chat/Speech"));
	}

	[Fact]
	public void MainConversationPlaysOnceItsSpeakersAreOnTheField()
	{
		GameHost host = Play.NewGame();
		// With only the Fighter, 30 seconds pass with no speech. Unlocking the Cleric in prefs and
		// restarting lets the intro conversation play.
		Assert.Empty(Shown(host, 30, "Chat/Speech"));

		P31Prefs.setInt("HumanClericUnlocked", 1);
		host = Play.Restart(host);
		Assert.Equal(new[] { "Onward, friends!", "The road is long." }, Shown(host, 40, "Chat/Speech"));
		Assert.Equal(1, P31Prefs.getInt("ConversationGoodIntro"));
	}

	[Fact]
	public void BossOpensWithItsConversationBeforeTheFight()
	{
		GameHost host = Play.SavedGame(("GoodDistance", "97"), ("HumanFighterLevel", 30));
		Assert.Equal(new[] { "Stand aside, villain!", "You will fall here!" }, Shown(host, 12, "Chat/Speech", true));
		Assert.Null(Play.Text(host, "BossTime"));
		// BossTime is null while the talk runs and then shows the 30-second timer.
		Assert.Equal("30<size=30>s</size>", Shown(host, 4, "BossTime")[0]);
	}

	[Fact]
	public void BattleNarrationFollowsTheBattle()
	{
		GameHost host = Play.SavedGame(("GoodBattleUnlocked", 1), ("HumanFighterLevel", 20));
		host.Wait(8);
		Play.Travel(host, "GoodBattle");
		Assert.True(host.Click("BattleTab"));
		Assert.True(host.Click("StartBattle"));
		Assert.True(host.Click("NotificationYes"));
		Assert.Equal(new[] { "And so a great battle was fought...", "A true battle of Good Vs Evil...", "But Evil was held at bay...", "For now..." }, Shown(host, 16, "CorePanel/Message"));
	}
}
