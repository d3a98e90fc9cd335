/*
 * Central manager for an idle battle game with two sides, good and evil, that each keep their own
 * distance, gold, boss points and offline timestamps; most reads and writes go to saveManager keys
 * picked by the active side via InVillainMode. Awake stores the static instance and handles first
 * launch. Start sets up the other managers, loads distances and starts four self-restarting
 * coroutines that save distance, tick the boss timer, poll pending messages and refresh adverts.
 * Army swaps, prestige resets and application pause or quit move gold and timestamps between the
 * sides, and the refreshGame and updateCurrency events tell subscribers to redraw.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Prime31;

public class GameManager : GameClass {

	public bool amazonBuild = false;

	/// <summary>
	/// Set to this instance in Awake.
	/// </summary>
	public static GameManager gameManager;

	public string versionNumber;

	public EntityManager entityManager;
	public CameraManager cameraManager;
	public LevelManager levelManager;
	public SaveManager saveManager;
	public SoundManager soundManager;
	public BackgroundManager backgroundManager;
	public UIManager uiManager;
	public SpellManager spellManager;
	public ResearchManager researchManager;
	public PerkManager perkManager;
	public ItemManager itemManager;
	public ConversationManager conversationManager;
	public AchievementManager achievementManager;
	public CheatManager cheatManager;
	public MessageManager messageManager;
	public QuestManager questManager;
	public Flurry flurry;
	public AdvertManager advertManager;
	public PlayGameServicesScript playGameServices;
	public InApp inApp;
	public GameCenter gameCenter;

	private bool villainMode;

	/// <summary>
	/// Kill counts needed per swap, indexed by swaps made so far; GetKillCountTarget reuses the
	/// last entry once swaps exceed the array, so it needs at least one entry.
	/// </summary>
	public int[] killCountTarget;

	private bool started;
	private bool bossFight;

	/// <summary>
	/// Seconds left in the running boss fight; held only in memory, so after a restart Start
	/// applies the loss penalty instead.
	/// </summary>
	private int bossCountDown = 0;

	/// <summary>
	/// Pending notifications that TryToShowMessage shows once the core UI is active and then
	/// clears.
	/// </summary>
	public double offlineGoldMessage = 0f;
	public bool armySwappedMessage = false;
	public bool showBossMessage = false;

	/// <summary>
	/// Distances live in these fields and reach storage only when SaveDistance runs, which the
	/// one-second save coroutine does.
	/// </summary>
	public double goodDistance = 0;
	public double evilDistance = 0;

	/// <summary>
	/// True for the two seconds a swap coroutine runs; both swap entry points refuse to start
	/// another meanwhile.
	/// </summary>
	private bool swapping;

	public delegate void RefreshGameNow ();
	public event RefreshGameNow refreshGame;

	public delegate void UpdateCurrencyNow ();
	public event UpdateCurrencyNow updateCurrency;

	public void StartResetDistance () {
		GetUIManager ().ShowNotification (NotificationUI.refreshBattleDistance, 0f, false);
	}

	
	/// <summary>
	/// Acts only once battle distance is past 300, which means battle number 3 or more. For 250
	/// gems it re-unlocks each side's battle location if that side has reached 300, then zeroes the
	/// battle number so the distance drops back to 300.
	/// </summary>
	public void ResetDistance () {
		if (GetGameManager ().GetBattleDistance () > 300) {
			
			if (GetGems () >= 250) {
				AddGems (-250);
				if (GetEvilDistance () >= 300) {
					levelManager.FindLocationById (LocationID.EvilBattle).UnlockLocation ();
				}
				if (GetGoodDistance () >= 300) {
					levelManager.FindLocationById (LocationID.GoodBattle).UnlockLocation ();
				}
				SetBattleNumber (0);
				uiManager.coreUI.UpdatePanel ();
				GetFlurryManager ().LogGem ("ResetBattle");
			}
			else {
				GetUIManager ().ShowNotification (NotificationUI.notEnoughGems, 0f, false);
			}
		}
	}

	/// <summary>
	/// Example: prestige level 3 gives 1 + 0.3 = 1.3.
	/// </summary>
	public double GetPrestigeGoldBonus () {
		return 1f + (GetPrestigeLevel () * 0.1f);
	}

	/// <summary>
	/// A bare fraction with no base of 1: level 3 gives 0.45.
	/// </summary>
	public double GetPrestigeDPSBonus () {
		return (GetPrestigeLevel () * 0.15f);
	}

	public void OpenSwapNotification () {
		GetUIManager().ShowNotification(NotificationUI.swapArmies, 0f, false);
	}

	/// <summary>
	/// Example: after 3 swaps the stored amount is 3, giving 0.6.
	/// </summary>
	public double GetSwapModifier () {
		return GetKillCountAmount() * 0.2f;
	}

	public void SetBattleNumber (int amount) {
		saveManager.SaveData("BattleNo", amount);
	}

	public int GetBattleNumber () {
		return saveManager.GetSaveData("BattleNo");
	}

	/// <summary>
	/// Battles 0–2 give 300 and battles 3–4 give 500. From battle 5 on, each battle adds 200 more:
	/// battle 5 gives block 2, so 700, and battle 6 gives 900.
	/// </summary>
	public int GetBattleDistance () {
		int dist = 300;
		int battleno = GetBattleNumber();
		int block = 0;
		if (battleno < 3) {
			block = 0;
		}
		else if (battleno < 5) {
			block = 1;
		}
		else {
			block = 1 + (battleno - 4);
		}
		dist +=  block * 200;
		return dist;
	}

	/// <summary>
	/// The saved flag marks boss mode across sessions; bossFight marks a running fight in this
	/// session only.
	/// </summary>
	public bool IsInBossMode () {
		if (saveManager.GetSaveData("BossMode") == 1) {
			return true;
		}
		return false;
	}

	public void SetBossMode () {
		saveManager.SaveData("BossMode", 1);
		uiManager.coreUI.UpdateBossTime(GetBossFightLength());
	}

	public void FinishBossMode () {
		saveManager.SaveData("BossMode", 0);
		FinishBossFightMode();
	}

	public bool IsInBossFightMode () {
		return bossFight;
	}


	/// <summary>
	/// Resets the countdown to the full length; the timer coroutine ticks only while this flag and
	/// the saved boss mode are both set.
	/// </summary>
	public void SetBossFightMode () {
		bossFight = true;
		bossCountDown = GetBossFightLength();
		uiManager.coreUI.UpdateBossTime(bossCountDown);
	}

	/// <summary>
	/// 30 seconds plus the level bonus, truncated to whole seconds.
	/// </summary>
	public int GetBossFightLength () {
		return 30 + (int)GetLevelManager().GetBonus(BonusID.BonusBossFightLength);
	}
	
	
	public void FinishBossFightMode () {
		bossFight = false;
	}

	public void CheckAllAchievements ()
	{
		CheckDistanceAchievement ();
		CheckPrestigeAchievement ();
	}
	
	public void CheckPrestigeAchievement () {
		GetAchievementManager().CompleteAchievement(AchievementID.AchievementBattles, GetPrestigeLevel());
	}
	
	public void CheckDistanceAchievement ()	
	{
		GetAchievementManager().CompleteAchievement(AchievementID.AchievementDistance, GetDistance());
	}

	/// <summary>
	/// Adds to the named side's temporary pool, whichever side is active.
	/// </summary>
	public void AddUnearnedBossPoints (int amount, bool evil) {
		SetUnearnedBossPoints((evil ? GetUnearnedEvilBossPoints() : GetUnearnedGoodBossPoints()) + amount, evil);
	}

	public double GetGoldForMine () {
		// Forty times one enemy's gold, raised by the mine bonus read as a percentage.
		return CalculateBaseGoldPerEnemy() * 40 * (1 + (GetLevelManager().GetBonus(BonusID.BonusGoldMine) / 100));
	}

	public double GetGoldForGoldRain () {

		return CalculateBaseGoldPerEnemy() * 200;
	}

	/// <summary>
	/// Uses the chosen side's distance and applies only the prestige and doubling factors, then
	/// scales by 10000; the level, quest and advert boosts used for enemy gold are left out.
	/// </summary>
	public double CalculateItemOfTheDayPrice (bool evil) {

		double dist = GetGameManager().GetGoodDistance();

		if (evil) {
			dist = GetGameManager().GetEvilDistance();
		}

		// The int cast binds to dist before the division, so a distance of 47.9 becomes 47 and
		// then 9.
		double total = 1 * GetModifier((int)dist / 5, 1.33f); //Gold
		
		total *= GetPrestigeGoldBonus(); //Apply Prestige Modifier

		if (IsGoldDoubled()) {
			total *= 2;
		}
		return total * 10000;
	}

	/// <summary>
	/// The level bonus percent and the quest boost add together: a bonus of 50 with a quest boost
	/// of 0.1 gives a factor of 1.6. An active advert boost then multiplies by 1.5, and doubled
	/// gold by 2.
	/// </summary>
	public double CalculateBaseGoldPerEnemy () {
		double total = 1 * GetModifier((int)GetGameManager().GetDistance() / 5, 1.33f); //Gold
		
		total = total * GetPrestigeGoldBonus() * (1f + ((GetLevelManager().GetBonus(BonusID.BonusGold) / 100f) + GetQuestManager().GetQuestGoldBoost())); //Apply Prestige Modifier and Bonuses
		if (GetAdvertManager().GetGoldBoostTime() > 0) {
			total *= 1.5f;
		}
		
		if (IsGoldDoubled()) {
			total *= 2;
		}
		return total;
	}


	public int GetEarnedBossPoints () {
		if (InVillainMode()) {
			return GetEarnedEvilBossPoints();
		}
		else {
			return GetEarnedGoodBossPoints();
		}
	}

	public int GetUnearnedBossPoints () {
		if (InVillainMode()) {
			return GetUnearnedEvilBossPoints();
		}
		else {
			return GetUnearnedGoodBossPoints();
		}
	}

	/// <summary>
	/// Writes the active side's permanent pool; the two-side split is kept under separate keys.
	/// </summary>
	public void SetEarnedBossPoints (int amount) {
		if (InVillainMode()) {
			SetEarnedEvilBossPoints(amount);
		}
		else {
			SetEarnedGoodBossPoints(amount);
		}
		uiManager.coreUI.PulseAmount(3);
	}

	public void SetUnearnedBossPoints (int amount, bool evil) {
		if (evil) {
			SetUnearnedEvilBossPoints(amount);
		}
		else {
			SetUnearnedGoodBossPoints(amount);
		}
	}

	
	public void AddEarnedBossPoints (int amount) {
		SetEarnedBossPoints(GetEarnedBossPoints() + amount);
		uiManager.coreUI.PulseAmount(2);
	}
	
	/// <summary>
	/// Each of these setters persists its key and then fires updateCurrency so listeners redraw.
	/// </summary>
	public void SetEarnedEvilBossPoints (int amount) {
		saveManager.SaveData("EvilBossPoints", amount);
		UpdateCurrency();
	}
	
	public void SetEarnedGoodBossPoints (int amount) {
		saveManager.SaveData("GoodBossPoints", amount);
		UpdateCurrency();
	}

	/// <summary>
	/// Unearned points stay under these temporary keys until GivePermPoints converts them during a
	/// prestige reset.
	/// </summary>
	public void SetUnearnedEvilBossPoints (int amount) {
		saveManager.SaveData("TempEvilBossPoints", amount);
		UpdateCurrency();
	}
	
	public void SetUnearnedGoodBossPoints (int amount) {
		saveManager.SaveData("TempGoodBossPoints", amount);
		UpdateCurrency();
	}
	
	public int GetEarnedEvilBossPoints () {
		return saveManager.GetSaveData("EvilBossPoints");
	}
	
	public int GetEarnedGoodBossPoints () {
		return saveManager.GetSaveData("GoodBossPoints");
	}

	public int GetUnearnedEvilBossPoints () {
		return saveManager.GetSaveData("TempEvilBossPoints");
	}

	public int GetUnearnedGoodBossPoints () {
		return saveManager.GetSaveData("TempGoodBossPoints");
	}

	
	public bool GameStarted () {
		return started;
	}

	public double GetEvilDistance () {
		return evilDistance;
	}
	
	public double GetGoodDistance () {
		return goodDistance;
	}

	public void SetEvilDistance (double newDistance) {
		evilDistance = newDistance;
	}
	
	public void SetGoodDistance (double newDistance) {
		goodDistance = newDistance;
	}

	/// <summary>
	/// Changes only the active side; the distance achievement is rechecked on every call.
	/// </summary>
	public void SetDistance (double newDistance) {
		if (InVillainMode()) {
			SetEvilDistance(newDistance);
		}
		else {
			SetGoodDistance(newDistance);
		}
		CheckDistanceAchievement();
	}


	/// <summary>
	/// Each pass starts a fresh coroutine rather than looping, so once Start launches it, it saves
	/// every second for the life of this object.
	/// </summary>
	IEnumerator SaveDistanceIEnumerator() {
		yield return new WaitForSeconds(1);

		SaveDistance();
		StartCoroutine(SaveDistanceIEnumerator());
	}
	
	/// <summary>
	/// Also reports the active side's distance, truncated to a whole number, to both leaderboards.
	/// </summary>
	public void SaveDistance () {
		saveManager.SaveDataDouble("EvilDistance", evilDistance);
		saveManager.SaveDataDouble("GoodDistance", goodDistance);
		gameCenter.ReportDistanceScore((long)GetDistance());
		playGameServices.ReportDistanceScore((long)GetDistance());
	}
	
	public void RefreshGame () {
		if (refreshGame != null) {
			refreshGame();
		}
	}

	
	public double GetTotalDistance () {
		return GetGoodDistance () + GetEvilDistance();
	}

	public double GetDistance () {
		if (InVillainMode()) {
			return GetEvilDistance();
		}
		else {
			return GetGoodDistance();
		}
	}

	/// <summary>
	/// Example: with five targets and 7 swaps done, the index is clamped to the last entry, 4.
	/// </summary>
	public int GetKillCountTarget () {
		if (GetKillCountAmount() >= killCountTarget.Length) {
			return killCountTarget[killCountTarget.Length - 1];
		}
		else {
			return killCountTarget[GetKillCountAmount()];
		}
	}
	
	public int GetKillCountAmount () {
		return saveManager.GetSaveData("KillCountTarget");
	}

	public void SetKillCountAmount (int newKillCountTarget) {
		saveManager.SaveData("KillCountTarget", newKillCountTarget);
	}

	public void IncreaseKillCountTarget () {
		SetKillCountAmount(GetKillCountAmount() + 1);
	}

	public int GetKillCount () {
		return saveManager.GetSaveData("KillCount");
	}
	
	
	public void SetKillCount (int newKillCount) {
		saveManager.SaveData("KillCount", newKillCount);
		GetUIManager().coreUI.UpdateKillCount();
	}

	/// <summary>
	/// Swaps free of charge once the active side's kill count reaches the current target, but not
	/// in boss mode or mid-swap.
	/// </summary>
	public void ChangeArmy () {
		if (GetGameManager().IsInBossMode()) {
			return;
		}
		if (IsSwapping()) {
			return;
		}
		if (GetKillCount() >= GetKillCountTarget()) {
			StartCoroutine(SwapArmiesIEnumerator (false));
		}
	}
	
	/// <summary>
	/// Paid swap that skips the kill requirement. When blocked, it shows a pending message or falls
	/// back to the core UI. The 50 gems are checked here but deducted a second later inside the
	/// coroutine.
	/// </summary>
	public void ChangeArmyCheat () {
		if (GetGameManager().IsInBossMode()) {
			if (!GetGameManager().TryToShowMessage()) {
				GetUIManager().ShowCoreUI ();
			}
			return;
		}
		if (IsSwapping()) {
			if (!GetGameManager().TryToShowMessage()) {
				GetUIManager().ShowCoreUI ();
			}
			return;
		}
		
		if (GetGems () >= 50) {
			StartCoroutine(SwapArmiesIEnumerator (true));
		}
		else {
			GetUIManager().ShowNotification(NotificationUI.notEnoughGems, 0f, false);
		}
	}

	public bool IsSwapping () {
		return swapping;
	}


	/// <summary>
	/// Plays the transition and waits a second, then flips sides and resets kill progress. After
	/// another second it clears the swapping flag.
	/// </summary>
	IEnumerator SwapArmiesIEnumerator (bool cheat) {
		swapping = true;
		GetUIManager().ShowCoreUI ();
		levelManager.transitioner.Play();
		yield return new WaitForSeconds(1);
		if (cheat) {
			GetFlurryManager().LogGem("SwapSide");
			AddGems(-50);
		}
		// Stamps the side being left, so its offline gold can be counted the next time it becomes
		// active.
		MarkOffline ();
		if (InVillainMode()) {
			EnterHeroMode();
		}
		else {
			EnterVillainMode();			
		}
		// Credits the newly active side for the time since it was last left, with the flag marking
		// the gold as coming from a swap.
		CalculateGoldOfflineWithMessage(true);
		IncreaseKillCountTarget();
		SetKillCount(0);
		levelManager.StartMoving();
		GetUIManager().ShowCoreUI ();
		uiManager.coreUI.SetButtons();

		yield return new WaitForSeconds(1);
		swapping = false;

	}

	public void EnterVillainMode () {
		saveManager.SaveData("VillainMode", 1);
		RefreshGame();
		uiManager.coreUI.SetButtons();
	}
	
	public void EnterHeroMode () {
		saveManager.SaveData("VillainMode", 0);
		RefreshGame();
		uiManager.coreUI.SetButtons();
	}
	
	
	public bool IsInVillainMode () {
		if (saveManager.GetSaveData("VillainMode") == 1) {
			return true;
		}
		return false;
	}
	
	public void ExitModes () {

	}

	
	/// <summary>
	/// Example: 3725 seconds with size 20 gives "1&lt;size=20&gt;h &lt;/size&gt;2&lt;size=20&gt;m
	/// &lt;/size&gt;5&lt;size=20&gt;s&lt;/size&gt;". Zero parts are skipped, so 0 gives an empty
	/// string, and whole days are not shown.
	/// </summary>
	public string ConvertIntToTime(int intToConvert, int size, bool showSeconds) {


		TimeSpan t = TimeSpan.FromSeconds(intToConvert);


		string timeText = string.Empty;
		if (t.Hours > 0) {
			timeText = t.Hours + "<size=" + size + ">h </size>";
		}
		if (t.Minutes > 0) {
			timeText = timeText + t.Minutes + "<size=" + size + ">m </size>";
		}
		if (showSeconds && t.Seconds > 0) {
			timeText = timeText + t.Seconds + "<size=" + size + ">s</size>";
		}

		return timeText;
	}

	
	/// <summary>
	/// Scales with active-side distance through the same modifier as gold, on a floor of 300.
	/// </summary>
	public double GenerateEnemyMaxHealth () {
		return 300 + (40 * GetModifier((int)GetGameManager().GetDistance() / 5, 1.33f));
	}

	
	/// <summary>
	/// Stamps the active side and also the general OfflineTime, which CalculateTimeOffline reads on
	/// resume.
	/// </summary>
	void OnApplicationQuit () {
		MarkOffline ();

		GetGameManager().saveManager.SaveDataString("OfflineTime", DateTime.Now.ToBinary ().ToString ());
	}

	/// <summary>
	/// Pausing stamps the same way as quitting; resuming credits offline gold and lets adverts and
	/// research catch up.
	/// </summary>
	void OnApplicationPause (bool state) {
		if (state) {
			MarkOffline ();
			GetGameManager().saveManager.SaveDataString("OfflineTime", DateTime.Now.ToBinary ().ToString ());
		}
		else {
			CalculateTimeOffline ();
		}
	}

	/// <summary>
	/// A side with zero distance gets no stamp, so it earns no offline gold.
	/// </summary>
	public void MarkOffline () {

		   if (InVillainMode()) {
			if (GetEvilDistance() != 0.0) {
				GetGameManager().saveManager.SaveDataString("EvilOfflineTime", DateTime.Now.ToBinary ().ToString ());
			}
		}
		else {
			if (GetGoodDistance() != 0.0) {
				GetGameManager().saveManager.SaveDataString  ("GoodOfflineTime", DateTime.Now.ToBinary ().ToString ());
			}
		}
	}

	/// <summary>
	/// Only a positive amount replaces the pending message.
	/// </summary>
	public void CalculateGoldOfflineWithMessage (bool armySwapped) {
		double gold = CalculateGoldOffline();
		if (gold > 0) {
			offlineGoldMessage = gold;
			armySwappedMessage = armySwapped;
		}
	}
	
	/// <summary>
	/// Gold uses the active side's own stamp, while adverts and research use the general stamp;
	/// GetOfflineTime consumes each stamp it reads.
	/// </summary>
	public void CalculateTimeOffline () {
		CalculateGoldOfflineWithMessage(false);

		double  offlineTime = 0;
		offlineTime = GetOfflineTime("OfflineTime");

		

		GetAdvertManager().AdjustForOfflineTime(offlineTime);
		GetResearchManager().AdjustForOfflineTime(offlineTime);
	}

	
	/// <summary>
	/// Example: enemy health 700 and DPS 70 give 10 seconds per battle, so 3600 offline seconds
	/// give 360 defeats. Gold is then 360 times one enemy's gold divided by 4, raised by the
	/// offline bonus percent. With zero DPS, the time per battle is infinite and no gold is
	/// credited.
	/// </summary>
	public double CalculateGoldOffline () {
		  double offlineTime = 0;
		if (GetDistance() == 0.0) {
			return 0;
		}

		   if (InVillainMode()) {
			offlineTime = GetOfflineTime("EvilOfflineTime");
		}
		else {
			offlineTime = GetOfflineTime("GoodOfflineTime");
		}
		
		if (offlineTime == 0) {
			 return 0;
		}
		   double dps = GetEntityManager().GetTotalDPS(InVillainMode());
		   double hp = GenerateEnemyMaxHealth();
		   
		   double timePerBattle = hp / dps;
		   
		   double defeated = offlineTime / timePerBattle;
		
		// Caps defeats at two per offline second.
		if (defeated > offlineTime * 2) {
			defeated = offlineTime * 2;
		}

		
		double gold = 0;
		if (defeated > 1) {
			gold = (defeated * CalculateBaseGoldPerEnemy()) / 4f;
			gold *= (1 + ((GetLevelManager().GetBonus(BonusID.BonusOfflineGold)) / 100f));

			AddGold(gold);

			// Absences under a minute are still credited, but return 0, so no message is queued.
			if (offlineTime >= 60) {
				return gold;
			}
		}
		return 0;
	}

	/// <summary>
	/// Returns the seconds since the stamp, capped at 172800, and 0 if no stamp exists. It then
	/// clears the stamp so it counts once.
	/// </summary>
	public double GetOfflineTime (string offlineName) {
		DateTime timeNow = DateTime.Now;

		double newTime = 0;
		if (saveManager.GetSaveDataString(offlineName) != string.Empty) {
			DateTime oldTime = DateTime.FromBinary(Convert.ToInt64(saveManager.GetSaveDataString(offlineName)));
			
			TimeSpan elapsedTime = timeNow.Subtract(oldTime);
			
			double timeOffline = elapsedTime.TotalSeconds;
			if (timeOffline > 172800) {
				timeOffline = 172800;
			}
			newTime = timeOffline;
		}

		saveManager.SaveDataString(offlineName, string.Empty);

		return newTime;
	}
	
	public void CalculateOfflineGold (double newAmount) {
		
	}

	public bool NewPlayerDealUnlocked () {
		if (saveManager.GetSaveData("NewPlayerDeal") == 1) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// The 300 gems are granted only once. The character unlock below repeats on each call until
	/// both characters are unlocked.
	/// </summary>
	public void UnlockNewPlayerDeal () {
		if (!NewPlayerDealUnlocked()) {
			saveManager.SaveData("NewPlayerDeal", 1);
			AddGems (300);
		}

		// The single | evaluates both checks; if either character is locked, both are purchased
		// and flagged as unlocked.
		if (!GetEntityManager().GetMTXCharacter(true).IsUnlocked() | !GetEntityManager().GetMTXCharacter(false).IsUnlocked()) {

			GetEntityManager().GetMTXCharacter(true).PurchasePlayer();
			GetEntityManager().GetMTXCharacter(false).PurchasePlayer();
			
			GetSaveManager().SaveData(GetEntityManager().GetMTXCharacter(true).entityID + "Unlocked", 1);
			GetSaveManager().SaveData(GetEntityManager().GetMTXCharacter(false).entityID + "Unlocked", 1);
			
			RefreshGame();
			GetUIManager().coreUI.SetButtons();
		}
	}



	public void DoubleGold () {
		saveManager.SaveData("DoubleGold", 1);
		RemoveAds();
	}

	public bool IsGoldDoubled () {
		if (saveManager.GetSaveData("DoubleGold") == 1) {
			return true;
		}
		return false;
	}

	public void RemoveAds () {

	}

	public bool AdvertsRemoved () {
		if (IsGoldDoubled()) {
			return true;
		}
		return false;
	}

	public void StartGame () {
		started = true;
	}

	/// <summary>
	/// Ticks once a second while a fight runs. When time runs out, it ends both boss flags, takes
	/// 25 distance from the active side and saves at once, returns to the main game and queues the
	/// boss-loss message.
	/// </summary>
	IEnumerator BossCountdownIEnumerator() {
		
		
		yield return new WaitForSeconds(1);
		if (IsInBossFightMode() && IsInBossMode()) {
			if (bossCountDown > 0) {
				bossCountDown--;
			}
			uiManager.coreUI.UpdateBossTime(bossCountDown);
			if (bossCountDown <= 0) {
				FinishBossFightMode();
				FinishBossMode();
				SetDistance(GetDistance() - 25);
				SaveDistance();
				levelManager.TravelToMainGame();
				showBossMessage = true;
			}
		}
		StartCoroutine(BossCountdownIEnumerator());
	}

	/// <summary>
	/// A CustomID of 0 marks a first launch: sound and music are switched on, a random ID is stored
	/// and 100 gems are granted.
	/// </summary>
	void Awake () {
		gameManager = this;
		if (saveManager.GetSaveData("CustomID") == 0) {
			P31Prefs.setInt("music", 1);
			P31Prefs.setInt("sound", 1);
			
			saveManager.SaveData("CustomID", UnityEngine.Random.Range (0, int.MaxValue));
			AddGems(100);
			
		}

		


		ApplyCompensation();

		if (IsAmazonBuild()) {
			FlurryAnalytics.startSession("YOUR_FLURRY_AMAZON_API_KEY", false);
		}
		else {
			Application.targetFrameRate = 60; //FPS CAP
			
			FlurryAnalytics.startSession("YOUR_FLURRY_API_KEY", false);
		}

		// Starts the one-second advert, boost and shop-timer refresh loop.
		StartCoroutine(CoreIEnumerator());
		
	}

	public void ShowLeaderboard () {
		playGameServices.ShowLeaderboard();
	}



	void Start () {

		levelManager.FindLocationById(LocationID.EvilMain).PressLocation();
		levelManager.FindLocationById(LocationID.GoodMain).PressLocation();
		levelManager.FindLocationById(LocationID.EvilHome).PressLocation();
		levelManager.FindLocationById(LocationID.GoodHome).PressLocation();


		levelManager.SetMainLocation();
		levelManager.Initialize();

		// Distances must load before the boss-mode check below subtracts from them.
		goodDistance = saveManager.GetSaveDataDouble("GoodDistance");
		evilDistance = saveManager.GetSaveDataDouble("EvilDistance");
		StartCoroutine(SaveDistanceIEnumerator());

		StartCoroutine(BossCountdownIEnumerator());

		// A session that ended in boss mode counts as a loss, just as if the timer had run out.
		if (IsInBossMode()) {
			SetDistance(GetDistance() - 25);
			SaveDistance();
			FinishBossMode();
			showBossMessage = true;
		}

		entityManager.Initialize();

		conversationManager.Initialize();	
		spellManager.Initialize();
		researchManager.Initialize();
		achievementManager.Initialize();
		itemManager.Initialize();

		RefreshGame();

		uiManager.HidePanels();
		uiManager.ShowCoreUI();
		uiManager.coreUI.HideTabs(null);
		uiManager.coreUI.PressHeroTab();
		messageManager.Initialize();

		uiManager.coreUI.UpdatePanel();
		uiManager.coreUI.UpdateMenuButtons();
		
		StartGame();

		playGameServices.ReportEvilWinsScore(GetGameManager().GetVictoryCount(true));
		playGameServices.ReportGoodWinsScore(GetGameManager().GetVictoryCount(false));

		gameCenter.ReportEvilWinsScore(GetGameManager().GetVictoryCount(true));
		gameCenter.ReportGoodWinsScore(GetGameManager().GetVictoryCount(false));

		// Runs after StartGame; credits offline gold and advert and research time for the closed
		// period.
		CalculateTimeOffline();

		StartCoroutine(ShowMessageIEnumerator());

		if (GetGameManager().GetDistance() == 0) {
			entityManager.GetPrimaryPlayer().UnlockPostChecks();
		}

		ManageDailyRefresh();
		TryToShowMessage();
	}

	/// <summary>
	/// Stores today's date at midnight, so the refresh runs at most once per calendar day.
	/// </summary>
	public void ManageDailyRefresh () {
		if (CanDailyRefresh()) {
			GetItemManager().Refresh();
			saveManager.SaveDataString("LastDaily", DateTime.Now.Date.ToBinary ().ToString());
		}
	}
	
	public int GetTimeToNextRefresh () {
		
		
		DateTime timeNow = DateTime.Now;
		// Example: at 22:30:15 this is 3600 + 29×60 + 45 = 5385 seconds.
		int secondsLeft = ((23 - timeNow.Hour) * 60 * 60) + ((59 - timeNow.Minute) * 60) + (60 - timeNow.Second);
		return secondsLeft;
	}
	
	/// <summary>
	/// An empty record counts as due.
	/// </summary>
	public bool CanDailyRefresh () {
		if (saveManager.GetSaveDataString("LastDaily") == string.Empty) {
			return true;
		}
		
		DateTime lastRecord = DateTime.FromBinary(Convert.ToInt64(P31Prefs.getString("LastDaily")));
		if (lastRecord.Date != DateTime.Now.Date) {
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Shows at most one message per call, offline gold first; nothing shows unless the core UI is
	/// active, so messages wait until then.
	/// </summary>
	public bool TryToShowMessage () {
		

		if (uiManager.activeUI == uiManager.coreUI) {
			

			if (offlineGoldMessage > 0) {
				GetUIManager().ShowNotification(NotificationUI.offlineGoldMode, offlineGoldMessage, armySwappedMessage);
				offlineGoldMessage = 0;
				return true;
			}
			
			if (showBossMessage) {
				GetUIManager().ShowNotification (NotificationUI.beatenByBossMode, 0, false);
				showBossMessage = false;
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Polls every frame, so queued messages appear as soon as the core UI becomes active.
	/// </summary>
	IEnumerator ShowMessageIEnumerator() {
		yield return new WaitForEndOfFrame();
		TryToShowMessage();
		StartCoroutine(ShowMessageIEnumerator());
	}

	IEnumerator CoreIEnumerator () {
		yield return new WaitForSeconds(1);
		GetAdvertManager().CheckForVideo();
		GetAdvertManager().UpdateBoosts();
		GetUIManager().coreUI.shopUI.UpdateTime();
		StartCoroutine(CoreIEnumerator());
	}

	public void OpenClickerTown () {
		GetFlurryManager().LogClickedToClickerTown();
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.clickertown");
	}

	public void OpenMoreGoldNow () {
		GetFlurryManager().LogClickedToMoreGoldNow();
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.MoreGoldNow");
	}

	public void OpenLevelUp () {
		if (GetGameManager().IsAmazonBuild()) {
			Application.OpenURL ("amzn://apps/android?p=com.example.levelup");
		}
		else {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.levelup");
		}
	}

	public void IncreasePrestigeLevel () {
		saveManager.SaveData("Prestige", GetPrestigeLevel() + 1);
	}

	public int GetPrestigeLevel () {
		return saveManager.GetSaveData("Prestige");
	}


	/// <summary>
	/// Prestige reset: unlocks the homes, locks the battles, and records prestige, the victory and
	/// the battle number. It then zeroes distance, kills, gold and offline stamps on both sides,
	/// resets the other managers, and starts on a random side.
	/// </summary>
	public void Reset () {
		levelManager.FindLocationById(LocationID.EvilHome).UnlockLocation();
		levelManager.FindLocationById(LocationID.GoodHome).UnlockLocation();

		levelManager.FindLocationById(LocationID.EvilBattle).LockLocation();
		levelManager.FindLocationById(LocationID.GoodBattle).LockLocation();
		IncreasePrestigeLevel();
		IncreaseVictoryCount();
		// Unearned boss points are converted while the armies still decide who won (the resets below even them out).
		GivePermPoints();
		SetBattleNumber(GetBattleNumber() + 1);

		SetEvilDistance(0);
		SetGoodDistance(0);
		SaveDistance();
		SetKillCountAmount(0);
	    SetKillCount(0);
		spellManager.Reset();
		entityManager.Reset();
		levelManager.Reset();
		questManager.Reset();
		itemManager.Reset();
		perkManager.Reset();

		levelManager.UnlockedNewBonus();
		SetGold(0, true);
		SetGold(0, false);
		GetGameManager().saveManager.SaveDataString("EvilOfflineTime",  string.Empty);
		GetGameManager().saveManager.SaveDataString("GoodOfflineTime",  string.Empty);
		GetMessageManager().Reset();
		// Range with integer bounds excludes the upper one, so this is a coin flip.
		if (UnityEngine.Random.Range(0, 2) == 0) {
			EnterVillainMode();
		}
		else {
			EnterHeroMode();
		}
		levelManager.ReturnHome ();
		uiManager.coreUI.PressPrestigeTab();
		entityManager.UnlockPrimaryCharacter();
		gameCenter.ReportEvilWinsScore(GetGameManager().GetVictoryCount(true));
		gameCenter.ReportGoodWinsScore(GetGameManager().GetVictoryCount(false));
		playGameServices.ReportEvilWinsScore(GetGameManager().GetVictoryCount(true));
		playGameServices.ReportGoodWinsScore(GetGameManager().GetVictoryCount(false));
		GetFlurryManager().LogPrestige(GetPrestigeLevel());
		RefreshGame();
	}

	/// <summary>
	/// The winning side gets the larger of 25 and its win bonus; the losing side gets 0.
	/// </summary>
	public double GetVictoryBonus (bool evil) {
		double bonus = 0f;
		if (evil) {
			if (levelManager.EvilVictory()) {

				bonus = 25f;
				if (levelManager.GetEvilBonus(BonusID.BonusBossPointsForWin) > bonus) {
					bonus = levelManager.GetEvilBonus(BonusID.BonusBossPointsForWin);
				}
			}
		}
		else {
			
			if (!levelManager.EvilVictory()) {
				bonus = 25f;
				if (levelManager.GetGoodBonus(BonusID.BonusBossPointsForWin) > bonus) {
					bonus = GetLevelManager().GetGoodBonus(BonusID.BonusBossPointsForWin);
				}
			}
		}
		return bonus;
	}

	public void GivePermPoints () {
		double evilBonus = GetVictoryBonus(true);
		double goodBonus = GetVictoryBonus(false);

		// Example: 200 unearned points with a bonus of 25 add 250 earned. The cast truncates
		// fractions.
		SetEarnedEvilBossPoints(GetEarnedEvilBossPoints() + (int)(GetUnearnedEvilBossPoints() * (1f + (evilBonus / 100f))));
		SetEarnedGoodBossPoints(GetEarnedGoodBossPoints() + (int)(GetUnearnedGoodBossPoints() * (1f + (goodBonus / 100f))));
		
		SetUnearnedEvilBossPoints(0);
		SetUnearnedGoodBossPoints(0);
	}
	
	public int GetVictoryCount (bool evil) {
		if (evil) {
			return saveManager.GetSaveData("EvilVictories");
		}
		else {
			return saveManager.GetSaveData("GoodVictories");
		}
	}

	/// <summary>
	/// Uses the level manager's current winner, so it must run before levelManager.Reset.
	/// </summary>
	public void IncreaseVictoryCount () {
		if (levelManager.EvilVictory()) {
			saveManager.SaveData("EvilVictories", GetVictoryCount(true) + 1);
		}
		else {
			saveManager.SaveData("GoodVictories", GetVictoryCount(false) + 1);
		}
	}

	public void OpenFacebook () {
		Application.OpenURL ("https://www.facebook.com/IdleArmiesExample/");
	}

	public void OpenTwitter () {
		Application.OpenURL ("https://twitter.com/ExampleStudio");
	}

	
	public void SetGems (int gemAmount) {
		saveManager.SaveData("Gems", gemAmount);
		UpdateCurrency();
	}
	
	/// <summary>
	/// Negative amounts spend gems; no floor is applied here.
	/// </summary>
	public void AddGems (int gemAmount) {
		SetGems(GetGems() + gemAmount);
		uiManager.coreUI.PulseAmount(2);
	}

	public int GetGems () {
		return saveManager.GetSaveData("Gems");
	}

	public void AddGold (double amount, bool evil) {
		SetGold(saveManager.GetSaveDataDouble(evil ? "EvilGold" : "GoodGold") + amount, evil);
		uiManager.coreUI.PulseAmount(1);
	}

	/// <summary>
	/// This overload credits the active side; the two-argument form credits the given side.
	/// </summary>
	public void AddGold (double amount) {
		SetGold(GetGold() + amount, InVillainMode());
		uiManager.coreUI.PulseAmount(1);
	}
	
	/// <summary>
	/// Fires updateCurrency and rechecks the gold achievement on every write.
	/// </summary>
	public void SetGold (double amount, bool evil) {
		if (evil) {
			saveManager.SaveDataDouble("EvilGold", amount);
		}
		else {
			saveManager.SaveDataDouble("GoodGold", amount);
		}
		UpdateCurrency();
		GetLevelManager().CheckGoldAchievement();
	}
	
	public double GetGold () {
		if (InVillainMode()) {
			return saveManager.GetSaveDataDouble("EvilGold");
		}
		else {
			return saveManager.GetSaveDataDouble("GoodGold");
		}
	}

	public void UpdateCurrency () {
		if (updateCurrency != null) {
			updateCurrency();
		}
	}

	
	public void ApplyCompensation () {
		
	}


}
