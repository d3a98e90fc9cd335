/*
 * Sends named events to Flurry Analytics through the Prime31 plugin. Each name is a fixed prefix,
 * and some methods append a caller-supplied value.
 */
using UnityEngine;

public class Flurry : GameClass 
{
	#region CLIENT

	public void LogShowRatingPanel()
	{
		Prime31.FlurryAnalytics.logEvent("ShowRatingPanel", false);
	}

	public void LogClickedToRate()
	{
		Prime31.FlurryAnalytics.logEvent("PressedRate", false);
	}

	public void LogClickedToMoreGoldNow()
	{
		Prime31.FlurryAnalytics.logEvent("MoreGoldNow", false);
	}

	public void LogClickedToClickerTown()
	{
		Prime31.FlurryAnalytics.logEvent("ClickerTown", false);
	}

	public void LogTutorialProgress(string progress)
	{
		// The value is joined straight onto the name, so each distinct progress string, id, error
		// or level becomes a separate event name: id 3 logs PurchaseStarted_3.
		Prime31.FlurryAnalytics.logEvent("Tutorial_" + progress, false);
	}

	public void LogPurchaseStarted(int id)
	{
		Prime31.FlurryAnalytics.logEvent("PurchaseStarted_" + id, false);
	}

	public void LogPurchaseFailed(string error)
	{
		Prime31.FlurryAnalytics.logEvent("PurchaseFailed_" + error, false);
	}

	public void LogPurchaseComplete(int id)
	{
		Prime31.FlurryAnalytics.logEvent("PurchaseCompleted_" + id, false);
	}

	public void LogStartedWatchingAdvert()
	{
		Prime31.FlurryAnalytics.logEvent("PressedAdvert", false);
	}

	#endregion

	public void LogGem(string entityName)
	{
		// These three methods add no underscore. An entity name Ruby logs GemRuby, and prestige
		// level 5 logs Prestige5.
		Prime31.FlurryAnalytics.logEvent("Gem" + entityName, false);
	}

	public void BoughtPotion(string entityName)
	{
		Prime31.FlurryAnalytics.logEvent("Potion" + entityName, false);
	}

	public void LogPrestige(int level)
	{
		Prime31.FlurryAnalytics.logEvent("Prestige" + level, false);
	}
}
