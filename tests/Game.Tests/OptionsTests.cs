/*
 * Checks the options tab. The music and sound toggles are kept in prefs across a restart, links
 * and the leaderboard report through console output, and the tab also holds the credits text and
 * the double-gold purchase. Captured sends Console.Out and Console.Error to one StringWriter while
 * a set of clicks runs. A test can then read the lines the host writes when a URL is opened or a
 * score is shown.
 */
using System;
using System.IO;
using Prime31;
using Xunit;

public class OptionsTests
{
	/// <summary>Runs the clicks with standard output and error captured; returns both.</summary>
	static string Captured(Action clicks)
	{
		// The previous writers are saved so that the finally block restores them even when an
		// assertion inside the clicks throws.
		TextWriter oldOut = Console.Out, oldError = Console.Error;
		StringWriter writer = new StringWriter();
		Console.SetOut(writer);
		// Both streams share one writer, so the returned text holds both streams in the order they
		// were written.
		Console.SetError(writer);
		try
		{
			clicks();
		}
		finally
		{
			Console.SetOut(oldOut);
			Console.SetError(oldError);
		}
		return writer.ToString();
	}

	[Fact]
	public void MusicAndSoundTogglesFlipTheSavedSettings()
	{
		GameHost host = Play.NewGame();
		host.Wait(0.5f);
		SoundManager sound = GameManager.gameManager.soundManager;
		Assert.True(sound.musicSource.isPlaying);
		Assert.True(host.Click("OptionsTab"));

		Assert.True(host.Click("MusicToggle"));
		// 0 is the off value for both settings: music off stops the music source, and sound off
		// mutes the sound source.
		Assert.Equal(0, P31Prefs.getInt("music"));
		Assert.False(sound.musicSource.isPlaying);
		Assert.True(host.Click("SoundToggle"));
		Assert.Equal(0, P31Prefs.getInt("sound"));
		Assert.True(sound.soundSource.mute);

		// Restart quits and relaunches on the same prefs file, so music must still be off when the
		// settings are read back from storage.
		host = Play.Restart(host);
		host.Wait(0.5f);
		Assert.False(GameManager.gameManager.soundManager.musicSource.isPlaying);
		host.Click("OptionsTab");
		host.Click("MusicToggle");
		host.Click("SoundToggle");
		// Clicking each toggle again writes 1 and turns both sources back on.
		Assert.Equal(1, P31Prefs.getInt("music"));
		Assert.Equal(1, P31Prefs.getInt("sound"));
		Assert.True(GameManager.gameManager.soundManager.musicSource.isPlaying);
		Assert.False(GameManager.gameManager.soundManager.soundSource.mute);
	}

	[Fact]
	public void LinksOpenTheirPages()
	{
		GameHost host = Play.NewGame();
		host.Click("OptionsTab");
		string log = Captured(() =>
		{
			foreach (string link in new[] { "Facebook", "Twitter", "ClickerTown", "MoreGoldNow", "LevelUp" })
			{
				Assert.True(host.Click(link));
			}
		});
		// Each link click is matched by the line it logs with an [OpenURL] prefix.
		Assert.Contains("[OpenURL] https://www.facebook.com/", log);
		Assert.Contains("[OpenURL] https://twitter.com/", log);
		Assert.Contains("[OpenURL] https://play.google.com/store/apps/details?id=com.example.clickertown", log);
		Assert.Contains("[OpenURL] https://play.google.com/store/apps/details?id=com.example.MoreGoldNow", log);
		Assert.Contains("[OpenURL] https://play.google.com/store/apps/details?id=com.example.levelup", log);
	}

	[Fact]
	public void CreditsAndTheDistanceLeaderboard()
	{
		GameHost host = Play.SavedGame(("GoodDistance", "123456"));
		host.Wait(1.1f);
		host.Click("OptionsTab");

		Assert.True(host.Click("Credits"));
		Assert.StartsWith("<size=25><color=#10CDFFFF>Developed</color></size> / ", Play.Text(host, "generalText"));
		Assert.True(host.Click("NotificationYes"));
		Assert.Null(Play.Text(host, "generalText"));

		string shown = Captured(() => Assert.True(host.Click("Leaderboard")));
		// The distance was saved as the string 123456, and the same value reaches the leaderboard
		// log and the score PlayGameServices holds.
		Assert.Contains("Leaderboard leaderboard_distance: 123456", shown);
		Assert.Equal(123456, PlayGameServices.GetScore("leaderboard_distance"));
	}

	[Fact]
	public void DoubleGoldOfferGoesThroughTheStore()
	{
		GameHost host = Play.NewGame();
		host.Click("OptionsTab");
		// Before purchase the price reads unpaid, and a click made while test purchases fail
		// leaves DoubleGold at 0.
		Assert.Equal("unpaid", Play.Text(host, "DoubleGoldOffer/Price"));
		Assert.True(host.Click("DoubleGoldOffer"));
		Assert.Equal(0, P31Prefs.getInt("DoubleGold"));

		// The flag is cleared in finally because tests run one at a time and share this static
		// state, so a failure here must not make later purchases succeed.
		GoogleIAB.testPurchasesSucceed = true;
		try
		{
			Assert.True(host.Click("DoubleGoldOffer"));
		}
		finally
		{
			GoogleIAB.testPurchasesSucceed = false;
		}
		Assert.Equal(1, P31Prefs.getInt("DoubleGold"));
		Assert.Equal("Owned", Play.Text(host, "DoubleGoldOffer/Price"));
		Assert.Equal("x2 gold and all Devil/Genie Rewards without watching ads.", Play.Text(host, "DoubleGoldDesc"));
		// Once the offer is owned, its button no longer accepts clicks.
		Assert.False(host.Click("DoubleGoldOffer"));
	}
}
