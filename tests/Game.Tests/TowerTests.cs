using System;
using Prime31;
using Xunit;

public class TowerTests
{
	/// <summary>A new game two steps before the first tower, with a strong first hero and no quest giver on the way.</summary>
	static GameHost NearTower()
	{
		GameHost host = Play.NewGame();
		P31Prefs.setInt("HumanFighterLevel", 40);
		P31Prefs.setInt("GoodLastQuestGiver", 5000);
		GameManager.gameManager.SetGoodDistance(48);
		return host;
	}

	static void TapUntil(GameHost host, Func<bool> done)
	{
		for (int i = 0; i < 120 && !done(); i++)
		{
			host.Click("TapButton");
			host.Wait(0.25f);
		}
		Assert.True(done());
	}

	[Fact]
	public void WithPerksToOfferATowerAppearsAtFiftyStepsAndOffersThem()
	{
		GameHost host = NearTower();
		TapUntil(host, () => Play.Text(host, "Perk1/perkName") != null);
		Assert.NotNull(Play.Text(host, "Perk2/perkName"));
		Assert.Null(Play.Text(host, "Distance"));
		Assert.Equal(50, P31Prefs.getInt("GoodLastTower"));
	}

	[Fact]
	public void WithOnlyOnePerkLeftNoTowerAppears()
	{
		GameHost host = NearTower();
		foreach (Perk perk in MainScene.perkManager.allPerks)
		{
			if (perk.perkID != PerkID.BonusGold && Array.IndexOf(MainScene.perkManager.perksEvil, perk) < 0)
			{
				P31Prefs.setInt(perk.perkID + "UnlockedGood", 1);
			}
		}
		TapUntil(host, () => P31Prefs.getInt("GoodLastTower") == 50);
		host.Wait(3);
		Assert.Null(Play.Text(host, "Perk1/perkName"));
		Assert.NotNull(Play.Text(host, "Distance"));
	}
}
