/*
 * Drives an evil-side saved game to the pits and checks the two mine timers kept in prefs. A claim
 * works only once a timer reads Ready; it pays gold or gems and restarts that timer at a fixed
 * wait. AtThePits seeds both timers through a saved game and travels to the pits, so every test
 * starts on the mine tab with known timers. Research at the pits then changes the gold paid and
 * the waits set after a claim.
 */
using Prime31;
using Xunit;

public class MineTests
{
	/// <summary>An evil army of a saved game that has the pits unlocked, travelled there through the travel tab.</summary>
	static GameHost AtThePits(int goldMineTime, int gemMineTime)
	{
		GameHost host = Play.SavedGame(("VillainMode", 1), ("EvilPitUnlocked", 1), ("GoldMineTime", goldMineTime), ("GemMineTime", gemMineTime));
		Play.Travel(host, "EvilPit");
		return host;
	}

	[Fact]
	public void GoldAndGemMinesAreClaimedWhenTheirTimersReachZero()
	{
		GameHost host = AtThePits(3, 0);
		Assert.Equal("Mines", Play.Text(host, "TabTitle"));
		Assert.Equal("40 Gold", Play.Text(host, "goldMineReward"));
		Assert.Equal("Ready", Play.Text(host, "gemMineTime"));
		Assert.NotEqual("Ready", Play.Text(host, "goldMineTime"));
		// With three seconds still on the gold timer, the claim click reports failure.
		Assert.False(host.Click("ClaimGoldMine"));

		host.Wait(3);
		Assert.Equal("Ready", Play.Text(host, "goldMineTime"));
		Assert.True(host.Click("ClaimGoldMine"));
		Assert.Equal("40", Play.Text(host, "Gold"));
		// A gold claim restarts the timer at 43,200 s, 12 hours, shown as 12 h with rich-text size
		// tags.
		Assert.Equal(12 * 60 * 60, P31Prefs.getInt("GoldMineTime"));
		Assert.Equal("12<size=20>h </size>", Play.Text(host, "goldMineTime"));

		Assert.True(host.Click("ClaimGemMine"));
		// A new game holds 100 gems, so 110 means the gem mine paid 10, and its wait is twice the
		// gold mine's.
		Assert.Equal("110", Play.Text(host, "Gems"));
		Assert.Equal(24 * 60 * 60, P31Prefs.getInt("GemMineTime"));
	}

	[Fact]
	public void AMineThatIsNotReadyPaysNothing()
	{
		GameHost host = AtThePits(60, 0);
		Assert.True(host.Click("ClaimGemMine"));
		Assert.False(host.Click("ClaimGemMine"));
		Assert.False(host.Click("ClaimGoldMine"));
		// Calling the handler directly skips the click check, and it must still pay nothing while
		// the timer runs.
		MainScene.coreUI.mineClaimUI.PressGoldMineButton();
		Assert.Equal("110", Play.Text(host, "Gems"));
		Assert.Equal("0", Play.Text(host, "Gold"));
		// The range allows for seconds passing since the 60 s timer was seeded, and it shows that
		// the refused claims left the timer running.
		Assert.InRange(P31Prefs.getInt("GoldMineTime"), 55, 60);
	}

	[Fact]
	public void PitResearchRaisesTheMineGoldAndHalvesTheWait()
	{
		GameHost host = AtThePits(0, 0);
		GameManager.gameManager.AddGold(100);
		host.Click("ResearchTab");
		Assert.Equal("Pits", Play.Text(host, "TabTitle"));
		// The 100 gold added above pays for both researches: the first raises the mine gold, the
		// one on the next page shortens the wait.
		host.Click("Research");
		host.Click("PageRight");
		host.Click("Research");
		Assert.Equal(1, P31Prefs.getInt("EvilPitsMineGoldUnlocked"));
		Assert.Equal(1, P31Prefs.getInt("EvilPitsMineLengthUnlocked"));

		host.Click("MineClaimTab");
		// 40 gold raised by 10% gives 44.
		Assert.Equal("44 Gold", Play.Text(host, "goldMineReward"));
		host.Click("ClaimGoldMine");
		host.Click("ClaimGemMine");
		// Both waits are halved, from 12 h to 6 h for gold and from 24 h to 12 h for gems.
		Assert.Equal(6 * 60 * 60, P31Prefs.getInt("GoldMineTime"));
		Assert.Equal(12 * 60 * 60, P31Prefs.getInt("GemMineTime"));
	}
}
