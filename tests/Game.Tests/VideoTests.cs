/*
 * Checks the boost buttons and the timed video panel. The panel pays its reward after a video, and
 * every tenth panel asks for a rating until the current version is rated. It also waits while
 * another dialog is open and pays at once with adverts removed. NearVideoPanel saves a game with
 * CurrentTime 250 and restarts it, so the panel appears 100 seconds in.
 */
using System.Linq;
using Prime31;
using Xunit;

public class VideoTests
{
	/// <summary>A saved game whose video timer is at the launch cap (200 of 300 steps), so the panel comes 100 s in; seed 2 draws a gold reward.</summary>
	static GameHost NearVideoPanel(params (string key, object value)[] saved)
	{
		// The CurrentTime pair is appended after the caller's pairs before the save is restarted
		// with seed 2.
		return Play.Restart(Play.SavedGame(saved.Append(("CurrentTime", 250f)).ToArray()), 2);
	}

	[Fact]
	public void BoostButtonsPlayAVideoAndStartFourHourTimers()
	{
		GameHost host = Play.SavedGame(("DPSBoostButton", 1), ("GoldBoostButton", 1));
		// The size tags are stripped so only the number is compared: 10 before the boost and 15
		// after, which is the promised +50%.
		Assert.Equal("DPS 10", Play.Text(host, "Hero2/entityDPS").Replace("<size=25>", "").Replace("</size>", ""));

		Assert.True(host.Click("DPSBoost"));
		Assert.Equal("Watch a video to increase both army's DPS by +50% for 4 hours.", Play.Text(host, "generalText"));
		Assert.True(host.Click("NotificationYes"));
		host.Wait(0.1f);
		Assert.True(host.Click("GoldBoost"));
		Assert.Equal("Watch a video to increase both army's gold gain by +50% for 4 hours.", Play.Text(host, "generalText"));
		Assert.True(host.Click("NotificationYes"));
		host.Wait(2);

		// Four hours is 14400 s. The range allows for the few seconds of play since each timer
		// started, and the label shows 3h 59m.
		Assert.InRange(P31Prefs.getInt("DPSTime"), 14395, 14399);
		Assert.InRange(P31Prefs.getInt("GoldTime"), 14395, 14399);
		Assert.Equal("3<size=20>h </size>59<size=20>m </size>", Play.Text(host, "DPSBoost/Time"));
		Assert.Equal("3<size=20>h </size>59<size=20>m </size>", Play.Text(host, "GoldBoost/Time"));
		Assert.False(host.Click("DPSBoost"));
		Assert.Equal("DPS 15", Play.Text(host, "Hero2/entityDPS").Replace("<size=25>", "").Replace("</size>", ""));
	}

	[Fact]
	public void VideoPanelOffersARewardThatIsPaidAfterTheVideo()
	{
		GameHost host = NearVideoPanel();
		// Waiting 100.5 s rather than 100 gives the panel a half-second margin to appear.
		host.Wait(100.5f);
		Assert.Equal("Watch a video for", Play.Text(host, "VideoPanel/Title"));
		Assert.Equal("50 Gold", Play.Text(host, "VideoPanel/Reward"));

		Assert.True(host.Click("VideoAccept"));
		host.Wait(0.1f);
		Assert.Equal("You got", Play.Text(host, "VideoPanel/Title"));
		Assert.True(host.Click("VideoCollect"));
		Assert.Null(Play.Text(host, "VideoPanel/Title"));
		Assert.Equal("50", Play.Text(host, "Gold"));
		// Collecting resets the video timer to zero.
		Assert.Equal(0f, P31Prefs.getFloat("CurrentTime"));
	}

	[Fact]
	public void RatePromptEveryTenthPanelUntilRatedOnThisVersion()
	{
		// RateStep 9 makes this the tenth panel, which asks for a rating. Rating stores the
		// current version number.
		GameHost host = NearVideoPanel(("RateStep", 9));
		host.Wait(100.5f);
		Assert.Equal("Enjoying the game?", Play.Text(host, "VideoPanel/Title"));
		Assert.Equal("Rate", Play.Text(host, "VideoAccept/Text"));
		Assert.True(host.Click("VideoAccept"));
		Assert.Null(Play.Text(host, "VideoPanel/Title"));
		Assert.Equal(GameManager.gameManager.versionNumber, P31Prefs.getString("VersionNumberRate"));

		// With this version rated, the same setup after a restart shows the normal video offer
		// instead.
		P31Prefs.setFloat("CurrentTime", 200);
		P31Prefs.setInt("RateStep", 9);
		host = Play.Restart(host);
		host.Wait(100.5f);
		Assert.Equal("Watch a video for", Play.Text(host, "VideoPanel/Title"));
	}

	[Fact]
	public void PanelWaitsWhileAnotherDialogIsOpen()
	{
		GameHost host = NearVideoPanel();
		host.Click("OptionsTab");
		host.Click("Credits");
		host.Wait(101);
		Assert.Null(Play.Text(host, "VideoPanel/Title"));
		// With the credits open, the panel stays hidden and the timer holds between 298 and 299
		// rather than passing 300.
		Assert.InRange(P31Prefs.getFloat("CurrentTime"), 298, 299);

		host.Click("NotificationYes");
		host.Wait(2);
		Assert.Equal("Watch a video for", Play.Text(host, "VideoPanel/Title"));
		Assert.True(host.Click("VideoCancel"));
		host.Wait(0.5f);
		// Cancelling the panel pays nothing.
		Assert.Equal("0", Play.Text(host, "Gold"));
	}

	[Fact]
	public void WithAdvertsRemovedThePanelPaysAtOnce()
	{
		GameHost host = NearVideoPanel(("DoubleGold", 1));
		host.Wait(100.5f);
		Assert.Equal("You got", Play.Text(host, "VideoPanel/Title"));
		// With DoubleGold set, the reward is paid without a video and reads 100 Gold, against 50
		// in the plain case.
		Assert.Equal("100 Gold", Play.Text(host, "VideoPanel/Reward"));
		Assert.True(host.Click("VideoCollect"));
		Assert.Equal("100", Play.Text(host, "Gold"));
	}
}
