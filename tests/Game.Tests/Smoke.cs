using Xunit;

public class StartTests
{
	[Fact]
	public void FirstLaunchShowsCoreScreenWithHundredGems()
	{
		GameHost host = Play.NewGame();
		host.Wait(1);
		Assert.Equal("100", Play.Text(host, "Gems"));
	}
}
