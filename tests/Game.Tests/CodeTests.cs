using Prime31;
using Xunit;

/// <summary>The code tab's dials and check: a right code pays once, a repeat or a wrong code gets its notice.</summary>
public class CodeTests
{
	/// <summary>Turns every dial down that many times, then checks the code.</summary>
	static void Enter(GameHost host, int downs)
	{
		for (int dial = 1; dial <= 4; dial++)
		{
			for (int i = 0; i < downs; i++)
			{
				Assert.True(host.Click("CodeDown" + dial));
			}
		}
		Assert.True(host.Click("CheckCode"));
	}

	[Fact]
	public void ARightCodePaysOnceAndARepeatIsRefused()
	{
		GameHost host = Play.NewGame();
		Assert.True(host.Click("CodeTab"));
		Enter(host, 1);
		Assert.Equal("1111 is a correct code!", Play.Text(host, "currencyPanelText"));
		Assert.Equal("50", Play.Text(host, "currencyPanelCost"));
		host.Click("NotificationYes");
		Assert.Equal("150", Play.Text(host, "Gems"));
		Assert.Equal(1, P31Prefs.getInt("Code1111"));

		Assert.True(host.Click("CheckCode"));
		Assert.Equal("You've already claimed this code.", Play.Text(host, "generalText"));
		host.Click("NotificationYes");
		Assert.Equal("150", Play.Text(host, "Gems"));
	}

	[Fact]
	public void AWrongCodeGetsTheNoCodeNoticeAndDialsWrapAround()
	{
		GameHost host = Play.NewGame();
		host.Click("CodeTab");
		Assert.True(host.Click("CodeUp1"));
		Assert.Equal("9", Play.Text(host, "Dial1/Digit"));
		host.Click("CodeDown1");
		Assert.Equal("0", Play.Text(host, "Dial1/Digit"));
		host.Click("CodeDown2");
		host.Click("CheckCode");
		Assert.Equal("Not a valid code, better try again.", Play.Text(host, "generalText"));
		Assert.Equal(100, P31Prefs.getInt("Gems"));
		Assert.Equal(0, P31Prefs.getInt("Code0100"));
	}

	[Fact]
	public void GoldAndBossPointCodesPayTheirCurrency()
	{
		GameHost host = Play.NewGame();
		host.Click("CodeTab");
		Enter(host, 2);
		host.Click("NotificationYes");
		// 100 times the gold an enemy gives at the first steps.
		Assert.Equal("100", Play.Text(host, "Gold"));
		Enter(host, 1);
		host.Click("NotificationYes");
		Assert.Equal("25", Play.Text(host, "BossPoints"));
		Assert.Equal(25, P31Prefs.getInt("GoodBossPoints"));
	}
}
