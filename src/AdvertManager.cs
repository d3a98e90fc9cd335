/*
 * Runs rewarded videos from Chartboost and Unity Ads, plus a timed prompt that offers either a
 * video or a request to rate the game. A saved counter advanced by CheckForVideo opens the prompt
 * at 300. Accepting it picks a network at random, and the network's callback pays the reward
 * chosen by currentAdvertID. The gold and DPS boosts are saved countdowns; UpdateBoosts lowers
 * them by one per call and AdjustForOfflineTime by the time spent away. ReturnFromVideo and
 * ReturnFromReward both reset the counter and request a new cached video.
 */
using UnityEngine;

using Prime31;
using System;
using UnityEngine.Advertisements;

public enum AdvertID { Normal, DPSBoost, GoldBoost }

public class AdvertManager : GameClass {

	
	/// <summary>
	/// Set by DecideReward; true pays gems instead of gold for a normal video.
	/// </summary>
	bool gemReward;

	/// <summary>
	/// True while the panel asks for a rating instead of offering a video.
	/// </summary>
	bool rate;


	/// <summary>
	/// Kept when a video starts, so the completion callback knows which reward to pay.
	/// </summary>
	AdvertID currentAdvertID;




	
	private string zoneId = "rewardedVideo";



	private void Start()
	{
		// Capping the saved counter at 200 on start means the first prompt comes no sooner than
		// 100 counts later.
		if(GetVideoCurrentTime () > 200)
		{
			SetVideoCurrentTime(200);
		}


		Prime31.Chartboost.init ("YOUR_CHARTBOOST_APP_ID_1", "YOUR_CHARTBOOST_APP_SIGNATURE_1", "YOUR_CHARTBOOST_APP_ID_2", "YOUR_CHARTBOOST_APP_SIGNATURE_2", true);



		CacheVideos ();
		
		
		
		
		
	}

	public void CacheVideos()
	{
		Prime31.Chartboost.cacheRewardedVideo (zoneId);

	}








	public void ShowChartboostAd(AdvertID advertID)
	{
		if(Prime31.Chartboost.hasCachedRewardedVideo( zoneId ) )
		{
			// Set only when a video is actually shown, so a failed attempt keeps the previous
			// reward type.
			currentAdvertID = advertID;
			
			Prime31.Chartboost.showRewardedVideo( zoneId );
		}
	}

	public void ShowUnityAd(AdvertID advertID) {

		if (Advertisement.IsReady ()) {

			currentAdvertID = advertID;

			// Unity Ads reports the outcome through UnityAdsResult.
			var options = new ShowOptions {resultCallback = UnityAdsResult};
			
			Advertisement.Show (zoneId, options);
		}


	}

	public bool ChartboostAdvertCached () {

		if(Prime31.Chartboost.hasCachedRewardedVideo( zoneId ) )
		{
			return true;

		}

		return false;
	}

	void ShowUnityFirst (AdvertID advertID)
	{
		if (Advertisement.IsReady ()) {
			
			ShowUnityAd (advertID);

			
		} else {
			
			if (Prime31.Chartboost.hasCachedRewardedVideo (zoneId)) {
				
				ShowChartboostAd (advertID);
				
			}
		}
	}

	void ShowChartboostFirst (AdvertID advertID)
	{
		if (Prime31.Chartboost.hasCachedRewardedVideo (zoneId)) {
			
			ShowChartboostAd (advertID);

			
		} else {
			
			if (Advertisement.IsReady ()) {
				
				ShowUnityAd (advertID);
				
			}
		}
	}

	void ShowAdPlacement(AdvertID advertID)
	{
		// Range(0, 10) gives 0 to 9, so 2 draws in 10 try Chartboost first and 8 try Unity Ads
		// first; each path falls back to the other network.
		var randomNumber = UnityEngine.Random.Range (0, 10);
		
		
		if (randomNumber < 2) {
			
			ShowChartboostFirst(advertID);

		} else {

			ShowUnityFirst(advertID);
		}

	}



	void OnEnable()
	{
		// Subscribed while enabled and removed in OnDisable, so callbacks stop while the component
		// is disabled.
		Prime31.Chartboost.didCompleteRewardedVideoEvent += ChartboostAdsResult;
		Prime31.Chartboost.didCacheRewardedVideoEvent += ChartboostCached;

	}
	
	
	void OnDisable()
	{
		Prime31.Chartboost.didCompleteRewardedVideoEvent -= ChartboostAdsResult;
		Prime31.Chartboost.didCacheRewardedVideoEvent -= ChartboostCached;

	}

	void ChartboostCached(string location)
	{
		this.GetUIManager ().coreUI.UpdateBoostButtons ();
	}



	/// <summary>
	/// Pays whatever reward value is passed in.
	/// </summary>
	void ChartboostAdsResult(int reward)
	{
		
		GiveReward ();
		
		
		
		
	}

	void UnityAdsResult(ShowResult result)
	{
		// Skipped or failed Unity videos pay nothing.
		if (result == ShowResult.Finished)
		{
			
			GiveReward();
		}
	}

	public void AdjustForOfflineTime(double newTime)
	{
		// Only running boosts are reduced. With 14400 left and newTime 3600.7, 10800 remains,
		// because the cast drops the fraction; a result at or below 0 reads as expired.
		if (GetDPSBoostTime () > 0) {

			SaveDPSBoostTime (GetDPSBoostTime () - (int)newTime);
		}

		if (GetGoldBoostTime () > 0) {
			
			SaveGoldBoostTime (GetGoldBoostTime () - (int)newTime);
		}
	}

	public bool IsGemReward()
	{
		return gemReward;
	}


	

	
	public bool IsAdReady()
	{
		
		// If neither network has a video, a new cache is requested before returning false.
		if (Advertisement.IsReady (zoneId))
		{
			
			
			return true;
			
			
		}	
		
		if (Prime31.Chartboost.hasCachedRewardedVideo (zoneId))
		{
			
			
			return true;
			
			
		}	

		CacheVideos ();
		
		
		return false;
		
	}

	public void CheckForVideo()
	{
		
		
		
		// The counter is saved, so progress toward 300 survives restarts.
		this.SetVideoCurrentTime (this.GetVideoCurrentTime () + 1);
		
		if (this.GetVideoCurrentTime () >= 300) {
			
			
			// When the prompt can't show or no video is ready, the counter is set to 298, so the
			// check runs again two calls later instead of after a full cycle.
			if (!CanShowVideoPanel()) {
				SetVideoCurrentTime (298);
				return;
				
			}
			
			if (!IsAdReady ()) {
				
				SetVideoCurrentTime (298);
				
				return;
			}





			// Each prompt that gets this far counts toward the rate panel, which shows from the
			// tenth count unless the player already rated this version.
			IncreaseStepToShowRatePanel(1);

			if (ShouldShowRatePanel()) {


				SetToRate(true);

				this.ResetRateStep();

				this.ShowVideoPanel();


			} else {

				SetToRate(false);


				// With adverts removed, the reward is paid at once and the panel shows as already
				// watched.
				if (this.GetGameManager().AdvertsRemoved()) {
					
					this.DecideReward ();
					
					this.GetUIManager ().videoUI.SetWatched (true);
					
					this.ShowVideoPanel ();
					
					this.GiveNormalReward();


					
					
				} else {
					
					this.DecideReward ();
					
					this.GetUIManager ().videoUI.SetWatched (false);
					
					this.ShowVideoPanel ();
					

				}
			
			}


			
			
			
			
			
			
		}
		
		
		
		
	}

	void DecideReward()
	{
		// Range(0, 6) gives 0 to 5, so a gem reward comes one time in six.
		int rewardType = UnityEngine.Random.Range (0, 6);

		if (rewardType == 0) {

			gemReward = true;

		} else {

			gemReward = false;
		}
	}

	bool CanShowVideoPanel()
	{
		// Prompts appear only on the core screen at the main location, outside boss mode, travel
		// and swapping.
		if (this.GetUIManager ().activeUI != this.GetUIManager().coreUI) {
			
			
			return false;
			
		}
		
		
		if (!this.IsMainLocation ()) {
			
			return false;
		}
		
		
		if (this.GetGameManager().IsInBossMode()) {
			
			
			return false;
			
			
		}
		
		if (this.GetLevelManager ().IsTravelling ()) {
			
			
			return false;
			
			
		}
		
		if (this.GetGameManager ().IsSwapping ()) {
			
			
			return false;
			
			
		}
		
		
		return true;
	}


	float GetVideoCurrentTime()
	{
		
		return this.GetSaveManager ().GetSaveDataFloat ("CurrentTime");
	}
	void SetVideoCurrentTime(float amount)
	{
		
		this.GetSaveManager ().SaveDataFloat ("CurrentTime", amount);
		
	}

	public void ReturnFromVideo()
	{
		
		this.SetVideoCurrentTime (0);
		
		
		this.GetUIManager ().videoUI.SetWatched (false);
		
		this.GetUIManager ().ShowCoreUI ();

		this.CacheVideos ();
		
		
	}

	public void ShowVideoPanel()
	{
		
		
		this.GetUIManager ().ShowVideoUI ();
		
		
	}

	public void PressAcceptButton()
	{
		if (this.RateMode ()) {

			this.RateGame();
		} else {

			ShowAdPlacement(AdvertID.Normal);
		}
	}

	public void PressCancleButton()
	{
		this.ReturnFromVideo ();
		
		
	}

	public void UpdateBoosts() {
		
		
		this.UpdateGoldBoost ();
		
		this.UpdateDPSBoost ();
		
		
	}
	
	public void UpdateGoldBoost() {
		
		
		if (this.GetGoldBoostTime () > 0) {
			
			
			this.SaveGoldBoostTime (this.GetGoldBoostTime () - 1);
			
			
			
			
			// At zero the whole core panel redraws to drop the boost; otherwise only the timer
			// text updates.
			if (this.GetGoldBoostTime () <= 0) {
				
				this.GetUIManager ().coreUI.UpdatePanel ();
				
				
			} else {
				
				this.GetUIManager ().coreUI.UpdateGoldBoostTime ();
				
				
			}
			
			
		}
		
		
		
		
		
		
		
	}
	
	public bool IsVideoGoldBoostActive() {

		
		if (this.GetGoldBoostTime () > 0) {


			
			
			return true;
			
			
		}
	
		
		
		return false;
		
		
	}
	
	public void SaveGoldBoostTime(int amount) {
		
		this.GetSaveManager ().SaveData ("GoldTime", amount);
		
		
	}
	
	public int GetGoldBoostTime() {
		
		return this.GetSaveManager ().GetSaveData ("GoldTime");
		
	}
	
	
	public void UpdateDPSBoost() {
		
		
		if (this.GetDPSBoostTime () > 0) {
			
			
			this.SaveDPSBoostTime (this.GetDPSBoostTime () - 1);
			
			
			
			
			if (this.GetDPSBoostTime () <= 0) {
				
				this.GetUIManager ().coreUI.UpdatePanel ();
				
				
			} else {
				
				this.GetUIManager ().coreUI.UpdateDPSBoostTime ();
				
				
			}
			
			
		}
		
		
		
		
		
		
		
	}
	
	public bool IsVideoDPSBoostActive() {
		
		
		if (this.GetDPSBoostTime () > 0) {
			
			
			
			
			return true;
			
			
		}
		
		
		
		
		
		return false;
		
		
	}
	
	public void SaveDPSBoostTime(int amount) {
		
		this.GetSaveManager ().SaveData ("DPSTime", amount);
		
		
	}
	
	public int GetDPSBoostTime() {
		
		return this.GetSaveManager ().GetSaveData ("DPSTime");
		
	}

	public void WatchVidForDPSBoost() {
		
		this.GetUIManager().ShowNotification(NotificationUI.higherDPS, 0, false);
		

		
	}

	public void ShowVidForDPSBoost() {
		
		if (IsAdReady ()) {
			
			ShowAdPlacement (AdvertID.DPSBoost);

		} else {

			CacheVideos();
		}
		
	}

	public void WatchVidForGoldBoost() {
		
		this.GetUIManager().ShowNotification(NotificationUI.higherGold, 0, false);

		
	}
	
	public void ShowVidForGoldBoost() {

		if (IsAdReady ()) {
		
			ShowAdPlacement (AdvertID.GoldBoost);

		} else {

			CacheVideos();
		}
		
		
	}

	void GiveReward()
	{

		
		switch (currentAdvertID) {

		
		case AdvertID.DPSBoost:
			
			
			
			this.GiveDPSBoostReward();
			
			break;


			
		case AdvertID.GoldBoost:
			
			this.GiveGoldBoostReward();
			break;

		case AdvertID.Normal:

			this.GiveNormalReward();
			
			break;

			
		}
		
		
		
	}

	public void GiveNormalReward()
	{
		
		if (gemReward) {

			
			// Gem rewards are a flat 10; gold rewards scale with GetGoldForVideo.
			this.GetGameManager().AddGems(10);
		} else {

			this.GetGameManager().AddGold(this.GetGoldForVideo());

		}



		ReturnFromReward ();

	}

	public void GiveDPSBoostReward () {
		
		// Sets the boost to 14400 and replaces any time left instead of adding to it;
		// UpdateDPSBoost counts it down by one per call.
		this.SaveDPSBoostTime (14400);

		this.ReturnFromVideo();



	}

	public void GiveGoldBoostReward()
	{
		
		this.SaveGoldBoostTime (14400);

		this.ReturnFromVideo();

			
	}

	public void ReturnFromReward()
	{


		this.GetUIManager().videoUI.SetWatched (true);
		
		this.SetVideoCurrentTime (0);
		
		
		
		this.GetUIManager().UpdatePanels ();
		
		this.CacheVideos ();
		
		
		
	}

	public double GetGoldForVideo()
	{
		
		// Fifty times the base gold per enemy; a base of 12 gives 600 gold.
		return this.GetGameManager ().CalculateBaseGoldPerEnemy () * 50;
	}

	public void RateGame()
	{
		this.GetFlurryManager().LogClickedToRate();


		if (this.IsAmazonBuild ()) {

			Application.OpenURL("https://play.google.com/store/apps/details?id=com.dravatro.idlearmies");
		}
		
		

		// Saving the current version stops ShouldShowRatePanel from asking again until
		// versionNumber changes.
		this.GetSaveManager().SaveDataString("VersionNumberRate", this.GetGameManager().versionNumber);

		this.ReturnFromVideo ();

	}




	




	public void ResetRateStep() {
		
		this.GetSaveManager ().SaveData ("RateStep", 0);
		
		
	}
	
	void IncreaseStepToShowRatePanel(int newAmount) {
		
		this.GetSaveManager ().SaveData ("RateStep",this.GetSaveManager ().GetSaveData ("RateStep") + newAmount);
		
	}
	
	bool ShouldShowRatePanel() {
		
		// With RateStep at 10 and a saved version equal to the current one, this returns false;
		// once versionNumber changes it returns true.
		if (this.GetSaveManager ().GetSaveData ("RateStep") >= 10) {
			
			if (this.GetSaveManager().GetSaveDataString("VersionNumberRate") == this.GetGameManager().versionNumber) {
				return false;
				
			}
			
			return true;
			
		} else {
			
			return false;
			
		}
		
	}

	public void SetToRate(bool rateThis) {
		
		rate = rateThis;
		
	}
	
	public bool RateMode() {
		
		return rate;
		
	}

}
