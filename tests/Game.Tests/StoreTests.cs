/*
 * Opens the gem store from a saved game and checks that purchases grant gems, the new-player deal
 * and double gold only while GoogleIAB.testPurchasesSucceed is on. The flag is static, so the paid
 * test resets it in a finally block to keep it from leaking into other tests.
 */
using Prime31;
using Xunit;

public class StoreTests
{
	/// <summary>A saved game whose gem store button has unlocked; the store is opened from it.</summary>
	static GameHost OpenStore()
	{
		GameHost host = Play.SavedGame(("NewPlayerButton", 1));
		Assert.True(host.Click("GemStore"));
		return host;
	}

	[Fact]
	public void UnpaidPurchasesGrantNothing()
	{
		GameHost host = OpenStore();
		Assert.Equal("unpaid", Play.Text(host, "BuySmallGems/Price"));
		foreach (string pack in new[] { "BuySmallGems", "BuyMediumGems", "BuyLargeGems", "BuyHugeGems", "BuyNewPlayerDeal" })
		{
			Assert.True(host.Click(pack));
		}
		// None of the five clicks changed the 100 starting gems, and a store button still responds
		// afterwards.
		Assert.Equal("100", Play.Text(host, "StorePanel/Gems"));
		Assert.Equal(0, P31Prefs.getInt("NewPlayerDeal"));
		Assert.Equal(0, P31Prefs.getInt("GoodMerchantUnlocked"));
		Assert.True(host.Click("BuySmallGems"));
	}

	[Fact]
	public void PaidPurchasesGrantGemsTheDealAndDoubleGold()
	{
		GameHost host = OpenStore();
		GoogleIAB.testPurchasesSucceed = true;
		try
		{
			host.Click("BuySmallGems");
			// The small pack adds 200 gems (100 to 300), and the deal adds 300 more (300 to 600).
			// The deal's price label then disappears.
			Assert.Equal("300", Play.Text(host, "StorePanel/Gems"));
			host.Click("BuyNewPlayerDeal");
			Assert.Equal("600", Play.Text(host, "StorePanel/Gems"));
			Assert.Null(Play.Text(host, "BuyNewPlayerDeal/Price"));
			host.Click("BuyDoubleGold");
		}
		finally
		{
			GoogleIAB.testPurchasesSucceed = false;
		}
		Assert.Equal("Owned", Play.Text(host, "BuyDoubleGold/Price"));
		Assert.False(host.Click("BuyDoubleGold"));
		// After these purchases, both the good merchant and evil banshee unlock flags are 1 in
		// prefs.
		Assert.Equal(1, P31Prefs.getInt("GoodMerchantUnlocked"));
		Assert.Equal(1, P31Prefs.getInt("EvilBansheeUnlocked"));

		Assert.True(host.Click("StoreBack"));
		Assert.Equal("600", Play.Text(host, "Gems"));
		Assert.Equal("Merchant", Play.Text(host, "Hero2/entityName"));
		// The restart checks that DoubleGold and the Merchant hero survive reloading the save.
		host = Play.Restart(host);
		Assert.Equal(1, P31Prefs.getInt("DoubleGold"));
		Assert.Equal("Merchant", Play.Text(host, "Hero2/entityName"));
	}
}
