/*
 * Tracks the player's travel, the timed modes bought with gems, and the good-versus-evil battle.
 * Initialize must run first: it unlocks locations already passed, loads the speed bonus, starts
 * movement and starts the two-second tap-rate loop behind double and triple mode. After that,
 * LateUpdate adds to the stored distance every frame while movement is on, and spawns a touch
 * effect for each tap on the main location. Dash, gold rain and doom are flags set by their
 * purchase methods and cleared by timer coroutines, which also restore the sky and UI. A battle
 * moves from charging to battling to battleOver through coroutines, then resets the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LevelManager : GameClass
{
    /// <summary>
    /// Besides being the gem price of dash, this value is also the base length in seconds of dash
    /// and doom mode, and the tap cooldown measured in two-second check ticks.
    /// </summary>
    int dashCost = 15;

    /// <summary>
    /// Gem prices only; the gold rain's length comes from its coroutine's fixed sweeps.
    /// </summary>
    int goldRainCost = 30;
    int doomCost = 50;

    public Transitioner transitioner;
    public Coin coin;
    public Coin evilBossPoint, goodBossPoint;

    public Coin gem;

    /// <summary>
    /// isMoving is the raw flag switched by StartMoving and StopMoving. If any of battling,
    /// charging or battleOver is true, IsInBattleMode is true, and only Reset clears all three.
    /// </summary>
    bool isMoving, travelling, battling, charging, battleOver;

    float moveSpeed = 1f;
    bool movement = true;

    bool rainFalling, doom, dash;

    float bonusMoveSpeed;

    /// <summary>
    /// tapReward counts the check ticks left in double mode, tapCoolDown counts the ticks before a
    /// new reward can start, and tempTap counts the taps in the current two-second window.
    /// </summary>
    int tapReward, tapCoolDown, tempTap;

    bool doubleMode, tripleMode;

    public Location[] goodLocations, evilLocations;
    /// <summary>
    /// A copy of the current side's locations sorted by ascending distance; RefreshLocationList
    /// fills it and GetNextLocation reads it.
    /// </summary>
    List<Location> newLocationsList = new List<Location>();
    public Location activeLocation;

    public FingerTouchAnim goodTap, evilTap;

    public delegate void Moving();
    /// <summary>
    /// Raised on every real change of isMoving, so subscribers such as Mascot can read IsMoving
    /// again.
    /// </summary>
    public event Moving moving;

    /// <summary>
    /// Comparison for List.Sort in ascending order; battle locations sort by the game's battle
    /// distance rather than by their field.
    /// </summary>
    int SortByDistance(Location p1, Location p2)
    {
        return p1.GetLocationDistance().CompareTo(p2.GetLocationDistance());
    }

    public void UnlockedNewBonus()
    {
        // The bonus is stored as a percentage, so a bonus of 50 adds 0.5 to the base speed of 1 in
        // GetMoveSpeed.
        bonusMoveSpeed = (float)(GetLevelManager().GetBonus(BonusID.BonusSpeed) / 100.0f);
    }

    /// <summary>
    /// Walks the sorted list and returns the first location that is both beyond the current
    /// distance and still locked. With distances 10, 20 and 30, d = 15, and 20 already unlocked, it
    /// returns the 30 location. It returns null if RefreshLocationList has not filled the list.
    /// </summary>
    public Location GetNextLocation()
    {
        double d = GetGameManager().GetDistance();

        if(newLocationsList.Count > 0)
        {
            for (int i = 0; i < newLocationsList.Count; i++)
            {
                if (d < newLocationsList[i].GetLocationDistance())
                {
                    if (!newLocationsList[i].IsLocationUnlocked())
                    {
                        return newLocationsList[i];
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Needs an exact distance match within the chosen side's array and returns null otherwise.
    /// </summary>
    public Location GetLocationByDistance(int distance, bool evil)
    {
        Location[] locations = goodLocations;
        if(evil)
        {
            locations = evilLocations;
        }

        for (int i = 0; i < locations.Length; i++)
        {
            if(distance == locations[i].GetLocationDistance())
            {
                return locations[i];
            }
        }
        return null;
    }

    public bool GoldRainMode()
    {
        return rainFalling;
    }

    public bool DoomMode()
    {
        return doom;
    }

    public bool DashMode()
    {
        return dash;
    }

    /// <summary>
    /// Writes the persisted counter before re-checking, so the achievement check sees the new
    /// total.
    /// </summary>
    public void TrackEnemyKill()
    {
        GetSaveManager().SaveData("EnemiesKilled", GetEnemyKills() + 1);
        CheckKillsAchievement();
    }

    public int GetEnemyKills()
    {
        return GetSaveManager().GetSaveData("EnemiesKilled");
    }

    public void TrackBossKill()
    {
        GetSaveManager().SaveData("BossesKilled", GetBossKills() + 1);
        CheckKillsAchievement();
    }

    public int GetBossKills()
    {
        return GetSaveManager().GetSaveData("BossesKilled");
    }

    /// <summary>
    /// Passes the current running totals as the progress values to the achievement manager.
    /// </summary>
    public void CheckAllAchievements()
    {
        CheckLocationAchievements();
        CheckGoldAchievement();
        CheckKillsAchievement();
    }

    public void CheckKillsAchievement()
    {
        GetAchievementManager().CompleteAchievement(AchievementID.AchievementBossesKilled, GetBossKills());
        GetAchievementManager().CompleteAchievement(AchievementID.AchievementEnemiesKilled, GetEnemyKills());
    }

    public void CheckGoldAchievement()
    {
        GetAchievementManager().CompleteAchievement(AchievementID.AchievementGold, GetGameManager().GetGold());
    }

    /// <summary>
    /// Only unlocked locations complete their achievement; see Location.CheckAchievement.
    /// </summary>
    public void CheckLocationAchievements()
    {
        for (int i = 0; i < goodLocations.Length; i++)
        {
            goodLocations[i].CheckAchievement();
        }

        for (int i = 0; i < evilLocations.Length; i++)
        {
            evilLocations[i].CheckAchievement();
        }
    }

    /// <summary>
    /// Dash, RainGold and Doom all follow the same steps: do nothing while that mode is active,
    /// charge the gems when the balance covers the cost, set the flag, refresh the UI, and start
    /// the timer coroutine. If the balance is short, they show a not-enough-gems notice instead.
    /// </summary>
    public void Dash()
    {
        if (!DashMode())
        {
            if (GetGameManager().GetGems() >= dashCost)
            {
                GetGameManager().AddGems(-dashCost);
                dash = true;
                GetFlurryManager().LogGem("Dash");

                GetUIManager().coreUI.UpdateModeText();
                GetUIManager().coreUI.UpdatePanel();

                StartCoroutine(DashModeIEnumerator());
            }
            else
            {
                GetUIManager().ShowNotification(NotificationUI.notEnoughGems, 0, false);
            }
        }
    }

    public void RainGold()
    {
        if (!GoldRainMode())
        {
            if (GetGameManager().GetGems() >= goldRainCost)
            {
                GetGameManager().AddGems(-goldRainCost);
                GetFlurryManager().LogGem("GoldRain");

                rainFalling = true;
                GetUIManager().coreUI.UpdateModeText();
                GetUIManager().coreUI.UpdatePanel();

                GetBackgroundManager().TurnSkyToGoldMode();

                StartCoroutine(GoldRainIEnumerator());
            }
            else
            {
                GetUIManager().ShowNotification(NotificationUI.notEnoughGems, 0, false);
            }
        }
    }

    public void Doom()
    {
        if (!DoomMode())
        {
            if (GetGameManager().GetGems() >= doomCost)
            {
                GetGameManager().AddGems(-doomCost);

                doom = true;
                GetFlurryManager().LogGem("Doom");
                GetUIManager().coreUI.UpdateModeText();
                GetUIManager().coreUI.UpdatePanel();

                GetBackgroundManager().TurnSkyToDoomMode();

                // Two coroutines start here. The timer clears doom, and the fireball loop keeps
                // running until it sees the flag cleared.
                StartCoroutine(DoomModeIEnumerator());
                StartCoroutine(FireBallsIEnumerator());
            }
            else
            {
                GetUIManager().ShowNotification(NotificationUI.notEnoughGems, 0, false);
            }
        }
    }

    public void ShowBattleConfirm()
    {
        GetUIManager().ShowNotification(NotificationUI.battle, 0, false);
    }

    IEnumerator DashModeIEnumerator()
    {
        // The length is dashCost plus the dash-length bonus truncated to an int, so a bonus of 4.7
        // gives 15 + 4 = 19 seconds.
        yield return new WaitForSeconds((dashCost + (int)GetBonus(BonusID.BonusDashLength)));

        // Dash leaves the sky alone, so it is reset only when no other mode has coloured it.
        if (!DoomMode() && !GoldRainMode())
        {
            GetBackgroundManager().TurnSkyToNormalMode();
        }

        dash = false;
        GetUIManager().coreUI.UpdateModeText();

        // The panel is refreshed half a second after the mode text.
        yield return new WaitForSeconds(0.5f);
        GetUIManager().coreUI.UpdatePanel();
    }

    IEnumerator FireBallsIEnumerator()
    {
        while (DoomMode())
        {
            // Fires every 0.2 to 0.6 seconds. Each fireball deals ten times the current side's
            // total DPS, read again for every shot.
            yield return new WaitForSeconds(0.2f + Random.Range(0.0f, 0.4f));

            double newDamage = GetEntityManager().GetTotalDPS(InVillainMode()) * 10.0f;
            GetSpellManager().FireFireBallSpell(newDamage);
        }
    }

    IEnumerator DoomModeIEnumerator()
    {
        // Doom also uses dashCost, not doomCost, as its base length, so it lasts 15 seconds plus
        // the doom-length bonus.
        yield return new WaitForSeconds((dashCost + (int)GetBonus(BonusID.BonusDoomLength)));

        // Unlike dash, the sky is reset unconditionally here.
        GetBackgroundManager().TurnSkyToNormalMode();

        doom = false;
        GetUIManager().coreUI.UpdateModeText();

        yield return new WaitForSeconds(0.5f);
        GetUIManager().coreUI.UpdatePanel();
    }

    IEnumerator GoldRainIEnumerator()
    {
        // Each coin is worth 1% of the gold-rain amount. Five sweeps of 20 drops make 100 coins,
        // so the full shower pays the whole amount.
        double goldAmount = GetGameManager().GetGoldForGoldRain() / 100.0f;
        bool dropGem = false;

        // Random.Range with ints returns 0 to 99, so the test <= 10 passes for 11 of the 100
        // values. On that 11% chance the whole shower becomes gems worth 1 each.
        if (GetBonus(BonusID.BonusFreeMidasTouch) > 0)
        {
            if (Random.Range(0,100) <= 10)
            {
                dropGem = true;
            }
        }

        // Sweeps alternate direction. Odd sweeps run x from -7 to 2.5, and even sweeps run from 4
        // down to -5.5, in steps of 0.5. At 0.05 seconds per drop, each sweep takes one second.
        for (int i = 0; i < 20; i++)
        {
            yield return new WaitForSeconds(0.05f);
            if (dropGem)
            {
                GetLevelManager().InstantiateGem(new Vector3(-7.0f + (i * 0.5f), 2, 0), 1);
            }
            else
            {
                GetLevelManager().InstantiateCoin(new Vector3(-7.0f + (i * 0.5f), 2, 0), goldAmount);
            }
        }

        for (int i = 0; i < 20; i++)
        {
            yield return new WaitForSeconds(0.05f);
            if (dropGem)
            {
                GetLevelManager().InstantiateGem(new Vector3(4.0f + (i * -0.5f), 2, 0), 1);
            }
            else
            {
                GetLevelManager().InstantiateCoin(new Vector3(4.0f + (i * -0.5f), 2, 0), goldAmount);
            }
        }

        for (int i = 0; i < 20; i++)
        {
            yield return new WaitForSeconds(0.05f);
            if (dropGem)
            {
                GetLevelManager().InstantiateGem(new Vector3(-7.0f + (i * 0.5f), 2, 0), 1);
            }
            else
            {
                GetLevelManager().InstantiateCoin(new Vector3(-7.0f + (i * 0.5f), 2, 0), goldAmount);
            }
        }

        for (int i = 0; i < 20; i++)
        {
            yield return new WaitForSeconds(0.05f);
            if (dropGem)
            {
                GetLevelManager().InstantiateGem(new Vector3(4.0f + (i * -0.5f), 2, 0), 1);
            }
            else
            {
                GetLevelManager().InstantiateCoin(new Vector3(4.0f + (i * -0.5f), 2, 0), goldAmount);
            }
        }

        for (int i = 0; i < 20; i++)
        {
            yield return new WaitForSeconds(0.05f);
            if (dropGem)
            {
                GetLevelManager().InstantiateGem(new Vector3(-7.0f + (i * 0.5f), 2, 0), 1);
            }
            else
            {
                GetLevelManager().InstantiateCoin(new Vector3(-7.0f + (i * 0.5f), 2, 0), goldAmount);
            }
        }

        // The flag clears about 5.5 seconds after the purchase, so the mode cannot be bought again
        // before then.
        yield return new WaitForSeconds(0.5f);

        GetBackgroundManager().TurnSkyToNormalMode();

        rainFalling = false;
        GetUIManager().coreUI.UpdateModeText();

        yield return new WaitForSeconds(0.5f);
        GetUIManager().coreUI.UpdatePanel();
    }

    /// <summary>
    /// Good locations are searched before evil ones, and the first ID match wins.
    /// </summary>
    public Location FindLocationById(LocationID newLocation)
    {
        for (int i = 0; i < goodLocations.Length; i++)
        {
            if (goodLocations[i].locationID == newLocation)
            {
                return goodLocations[i];
            }
        }
        for (int i = 0; i < evilLocations.Length; i++)
        {
            if (evilLocations[i].locationID == newLocation)
            {
                return evilLocations[i];
            }
        }
        return null;
    }

    public void SetMainLocation()
    {
        LocationID id = LocationID.GoodMain;
        if (InVillainMode())
        {
            id = LocationID.EvilMain;
        }

        SetLocation(FindLocationById(id));
    }

    /// <summary>
    /// Clears every battle flag and places the player at the current side's home without a
    /// transition; UpdateLocation then refreshes UI, game state and camera.
    /// </summary>
    public void Reset()
    {
        battling = false;
        charging = false;
        battleOver = false;

        if (InVillainMode())
        {
            SetLocation(FindLocationById(LocationID.EvilHome));
        }
        else
        {
            SetLocation(FindLocationById(LocationID.GoodHome));
        }

        UpdateLocation();
    }

    /// <summary>
    /// The prefab depends on the side, and Initialize is called only when the clone carries a Coin
    /// component.
    /// </summary>
    public void InstantiateBossPoint(Vector3 spawnPosition, int value)
    {
        Coin newBossPoint = goodBossPoint;

        if (InVillainMode())
        {
            newBossPoint = evilBossPoint;
        }

        Transform tempBossPoint = Instantiate(newBossPoint.transform, spawnPosition, Quaternion.identity);
        if (tempBossPoint.GetComponent<Coin>() != null)
        {
            tempBossPoint.GetComponent<Coin>().Initialize(value, InVillainMode());
        }
    }

    public void InstantiateGem(Vector3 spawnPosition, int value)
    {
        Transform tempCoin = Instantiate(gem.transform, spawnPosition, Quaternion.identity);
        if (tempCoin.GetComponent<Coin>() != null)
        {
            tempCoin.GetComponent<Coin>().Initialize(value, InVillainMode());
        }
    }

    public void InstantiateCoin(Vector3 spawnPosition, double value)
    {
        Transform tempCoin = Instantiate(coin.transform, spawnPosition, Quaternion.identity);
        if(tempCoin.GetComponent<Coin>() != null)
        {
            tempCoin.GetComponent<Coin>().Initialize(value, InVillainMode());
        }
    }

    public bool IsInBattleMode()
    {
        if (battling)
        {
            return true;
        }

        if (charging)
        {
            return true;
        }

        if (battleOver)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Setting charging blocks any second start. BattleCountDown does the real work after 4
    /// seconds.
    /// </summary>
    public void StartBattle()
    {
        if (!IsInBattleMode())
        {
            charging = true;
            GetUIManager().coreUI.HideTabs(null);

            GetUIManager().coreUI.UpdateMenuButtons();

            StartCoroutine(BattleCountDown());

            GetMessageManager().RequestNewMessage("And so a great battle was fought...");
        }
    }

    IEnumerator BattleCountDown()
    {
        yield return new WaitForSeconds(4.0f);

        GetEntityManager().StopBattleMovement();

        battling = true;

        double goodDPS = GetEntityManager().GetTotalDPS(false);
        double evilDPS = GetEntityManager().GetTotalDPS(true);

        // These are intervals between deaths, so the stronger side loses units more slowly. With
        // good at 200 DPS and evil at 100, good loses a unit every 2 seconds and evil every 0.5
        // seconds.
        float goodDeathTime = (float)(goodDPS / evilDPS);
        float evilDeathTime = (float)(evilDPS / goodDPS);
        
        // Clamped to 0.5 to 5 seconds; this also bounds the result when either DPS is zero and the
        // division gives infinity, or both are and it gives NaN.
        if(goodDeathTime > 5.0f)
        {
            goodDeathTime = 5.0f;
        }

        if (goodDeathTime < 0.5f || float.IsNaN(goodDeathTime))
        {
            goodDeathTime = 0.5f;
        }

        if(evilDeathTime > 5.0f)
        {
            evilDeathTime = 5.0f;
        }

        if (evilDeathTime < 0.5f || float.IsNaN(evilDeathTime))
        {
            evilDeathTime = 0.5f;
        }

        StartCoroutine(GoodBattleIEnumerator(goodDeathTime));
        StartCoroutine(EvilBattleIEnumerator(evilDeathTime));

        GetMessageManager().RequestNewMessage("A true battle of Good Vs Evil...");
    }

    /// <summary>
    /// Waits the interval plus up to one random second, then removes one good unit. A true result
    /// from BattleDie ends the battle; otherwise a fresh coroutine repeats the step. It stops once
    /// either side has set battleOver.
    /// </summary>
    IEnumerator GoodBattleIEnumerator(float deathTime)
    {
        yield return new WaitForSeconds(deathTime + Random.Range(0.0f, 1.0f));

        if (!IsBattleOver())
        {
            if (GetEntityManager().BattleDie(false))
            {
                BattleVictory();
            }
            else
            {
                StartCoroutine(GoodBattleIEnumerator(deathTime));
            }
        }
    }

    IEnumerator EvilBattleIEnumerator(float deathTime)
    {
        yield return new WaitForSeconds(deathTime + Random.Range(0.0f, 1.0f));

        if (!IsBattleOver())
        {
            if (GetEntityManager().BattleDie(true))
            {
                BattleVictory();
            }
            else
            {
                StartCoroutine(EvilBattleIEnumerator(deathTime));
            }
        }
    }

    public bool IsCharging()
    {
        return charging;
    }

    public bool IsBattleOver()
    {
        return battleOver;
    }

    /// <summary>
    /// Sets battleOver first so that both death loops stop on their next tick. The message follows
    /// EvilVictory's DPS comparison at this moment.
    /// </summary>
    public void BattleVictory()
    {
        battleOver = true;

        GetEntityManager().StopBattleMovement();

        if (EvilVictory())
        {
            GetMessageManager().RequestNewMessage("But, ultimately, Evil triumphed...");
            GetMessageManager().RequestNewMessage("As it so often does...");
        }
        else
        {
            GetMessageManager().RequestNewMessage("But Evil was held at bay...");
            GetMessageManager().RequestNewMessage("For now...");
        }

        StartCoroutine(BattleOverIEnumerator());
    }

    /// <summary>
    /// Allows 8 seconds for the messages, plays the transition, and resets the game 2 seconds later
    /// while the transition covers the screen.
    /// </summary>
    IEnumerator BattleOverIEnumerator()
    {
        yield return new WaitForSeconds(8.0f);
        transitioner.Play();

        yield return new WaitForSeconds(2.0f);
        GetGameManager().Reset();
    }
    public bool Battling()
    {
        return battling;
    }

    public bool EvilVictory()
    {
        // A DPS tie counts as an evil victory.
        if(GetEntityManager().GetTotalDPS(true) >= GetEntityManager().GetTotalDPS(false))
        {
            return true;
        }
        return false;
    }

    public void TravelToMainGame()
    {
        LocationID id = LocationID.GoodMain;
        if (InVillainMode())
        {
            id = LocationID.EvilMain;
        }

        Travel(FindLocationById(id));
    }

    /// <summary>
    /// Unlike Travel, this jumps straight home with no transition and no boss-mode or swap checks.
    /// </summary>
    public void ReturnHome()
    {
        if (InVillainMode())
        {
            SetLocation(GetLevelManager().FindLocationById(LocationID.EvilHome));
            UpdateLocation();
        }
        else
        {
            SetLocation(GetLevelManager().FindLocationById(LocationID.GoodHome));
            UpdateLocation();
        }
    }

    /// <summary>
    /// Must run again after the side changes, before GetNextLocation is relied on.
    /// </summary>
    public void RefreshLocationList()
    {
        //Sort by distance lowest to heighest
        Location[] newLocations = goodLocations;
        if (InVillainMode())
        {
            newLocations = evilLocations;
        }

        newLocationsList.Clear();
        for (int i = 0; i < newLocations.Length; i++)
        {
            newLocationsList.Add(newLocations[i]);
        }

        newLocationsList.Sort(SortByDistance);
    }

    /// <summary>
    /// Refreshes the UI panels and menu buttons, then game state and camera, then closes any
    /// conversation, and finally sets the core buttons.
    /// </summary>
    void UpdateLocation()
    {
        GetUIManager().UpdatePanels();
        GetUIManager().coreUI.UpdateMenuButtons();

        GetGameManager().RefreshGame();
        GetCameraManager().UpdateCamera();
        
        GetConversationManager().FinishConversation();

        GetUIManager().coreUI.SetButtons();
    }

    /// <summary>
    /// Ignored in boss mode, during a swap, or while a trip is running. The travelling flag stops
    /// calls from overlapping until the coroutine clears it.
    /// </summary>
    public void Travel(Location newLocation)
    {
        if (GetGameManager().IsInBossMode())
        {
            return;
        }

        if (GetGameManager().IsSwapping())
        {
            return;
        }

        if (!travelling)
        {
            travelling = true;
            StartCoroutine(TravelIEnumerator(newLocation));
        }
    }

    IEnumerator TravelIEnumerator(Location newLocation)
    {
        // The location switches at the one-second mark, partway through the transition, and
        // travelling stays true for one more second.
        transitioner.Play();
        yield return new WaitForSeconds(1.0f);

        SetLocation(newLocation);

        GetSoundManager().ChangeMusic();

        UpdateLocation();

        GetUIManager().coreUI.SetToDefaultUI();
        GetUIManager().coreUI.SetButtons();

        yield return new WaitForSeconds(1.0f);
        travelling = false;
    }

    public bool IsTravelling()
    {
        return travelling;
    }

    public void SetLocation(Location newLocation)
    {
        activeLocation = newLocation;
    }

    /// <summary>
    /// For each side, unlocks every location whose distance is nonzero and no more than that side's
    /// saved distance, along with any linked second location. Zero-distance locations are skipped.
    /// </summary>
    public void Initialize()
    {
        for (int i = 0; i < evilLocations.Length; i++)
        {
            if(evilLocations[i].locationDistance != 0)
            {
                if(evilLocations[i].locationDistance <= GetGameManager().GetEvilDistance())
                {
                    evilLocations[i].UnlockLocation();
                    if(evilLocations[i].secondLocation != null)
                    {
                        evilLocations[i].secondLocation.UnlockLocation();
                    }
                }
            }
        }

        for (int i = 0; i < goodLocations.Length; i++)
        {
            if (goodLocations[i].locationDistance != 0)
            {
                if (goodLocations[i].locationDistance <= GetGameManager().GetGoodDistance())
                {
                    goodLocations[i].UnlockLocation();
                    if (goodLocations[i].secondLocation != null)
                    {
                        goodLocations[i].secondLocation.UnlockLocation();
                    }
                }
            }
        }

        UnlockedNewBonus();
        StartMoving();

        StartCoroutine(CheckTapsPerSecond());
    }

    /// <summary>
    /// Base 1 plus a bonus of 0.5 gives 1.5, and dash triples that to 4.5.
    /// </summary>
    public float GetMoveSpeed()
    {
        float newSpeed = moveSpeed;

        newSpeed += bonusMoveSpeed;

        if (DashMode())
        {
            newSpeed *= 3;
        }

        return newSpeed;
    }

    public bool IsMoving()
    {
        if (IsMainLocation())
        {
            if (!movement)
            {
                return false;
            }
            else
            {
                return isMoving;
            }
        }

        return false;
    }

    public void StartMoving()
    {
        if (!isMoving)
        {
            isMoving = true;

            if (moving != null)
            {
                moving();
            }
        }
    }

    public void StopMoving()
    {
        if (isMoving)
        {
            isMoving = false;

            if (moving != null)
            {
                moving();
            }
        }
    }

    void LateUpdate()
    {
        if (GetLevelManager().IsMoving())
        {
            // Distance grows by half the move speed per second, so a speed of 1.5 adds 0.75 each
            // second.
            GetGameManager().SetDistance(GetGameManager().GetDistance() + (Time.deltaTime * GetMoveSpeed()) / 2);
        }

        if (IsMainLocation())
        {
            // Touch effects appear only while the selected UI object is tagged TapButton: one per
            // touch that began this frame, placed 5 units in front of the camera.
            if (EventSystem.current.currentSelectedGameObject != null)
            {
                if (EventSystem.current.currentSelectedGameObject.tag == "TapButton")
                {
                    if (Input.touchCount > 0)
                    {                       
                        for (int i = 0; i < Input.touchCount; i++)
                        {
                            if (Input.GetTouch(i).phase == TouchPhase.Began)
                            {
                                Vector3 newPos = Input.GetTouch(i).position;

                                newPos.z = 5;
                                Vector3 objectPos = Camera.main.ScreenToWorldPoint(newPos);

                                FingerTouchAnim newToMove = goodTap;
                                if (InVillainMode())
                                {
                                    newToMove = evilTap;
                                }

                                Instantiate(newToMove.transform, objectPos, Quaternion.identity);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Triple mode needs both an active reward and the tripleMode flag, which CheckTapsPerSecond
    /// sets.
    /// </summary>
    public bool IsInTripleMode()
    {
        if (tapReward > 0)
        {
            if (tripleMode)
            {
                return true;
            }

            return false;
        }

        return false;
    }

    /// <summary>
    /// Double mode is simply any remaining reward ticks, so triple mode also counts as double.
    /// </summary>
    public bool IsInDoubleMode()
    {
        if (tapReward > 0)
        {
            return true;
        }

        return false;
    }

    public void RegisterATap()
    {
        tempTap++;
    }

    public void TurnDoubleModeOff()
    {
        tapReward = 0;
    }

    /// <summary>
    /// Runs every two seconds for good by restarting itself. With 12 or more taps and the cooldown
    /// expired, it sets the reward to 5 and the cooldown to 15, and this same tick lowers them to 4
    /// and 14. Any window with fewer than 12 taps clears the reward at once, so the mode lasts only
    /// while the pace is kept.
    /// </summary>
    IEnumerator CheckTapsPerSecond()
    {
        yield return new WaitForSeconds(2.0f);

        if (tapCoolDown <= 0)
        {
            if (tempTap >= 12)
            {
                tapReward = 5;
                tapCoolDown = dashCost;
            }
        }

        bool showTripleMode = false;


        // Triple mode needs double mode from an earlier tick plus 16 or more taps in this window;
        // reaching it also restarts the cooldown.
        if (doubleMode)
        {
            if (tempTap >= 16)
            {
                tapCoolDown = dashCost;
                showTripleMode = true;
            }
        }

        

        if (tempTap < 12)
        {
            tapReward = 0;
        }

        if (tapCoolDown > 0)
        {
            tapCoolDown--;
        }

        if (tapReward > 0)
        {
            tapReward--;
        }

        tempTap = 0;

        // doubleMode and tripleMode record what the sky and text currently show. Double mode is
        // entered on the first rewarded tick, and triple only on a later one when the
        // triple-damage bonus is owned. Losing the reward drops both.
        if (IsInDoubleMode())
        {
            if (!doubleMode)
            {
                doubleMode = true;
                EnterDoubleMode();
            }
            else
            {
                if (GetBonus(BonusID.BonusTripleDamage) > 0)
                {
                    if (!tripleMode)
                    {
                        if (showTripleMode)
                        {
                            tripleMode = true;
                            // Triple mode reuses EnterDoubleMode to refresh the sky and the mode
                            // text.
                            EnterDoubleMode();
                        }                        
                    }
                }
            }

        }
        else
        {
            if (doubleMode)
            {
                doubleMode = false;
                tripleMode = false;

                ExitDoubleMode();
            }
        }

        StartCoroutine(CheckTapsPerSecond());
    }

    public void EnterDoubleMode()
    {
        GetBackgroundManager().TurnSkyToDoubleMode();
        GetUIManager().coreUI.UpdateModeText();
    }

    public void ExitDoubleMode()
    {
        GetBackgroundManager().TurnSkyToNormalMode();
        GetUIManager().coreUI.UpdateModeText();
    }

    public double GetBonus(BonusID newBonusID)
    {
        if (InVillainMode())
        {
            return GetEvilBonus(newBonusID);
        }
        else
        {
            return GetGoodBonus(newBonusID);
        }
    }

    public double GetEvilBonus(BonusID newBonusID)
    {
        return GetSpecificBonus(newBonusID, true);
    }

    public double GetGoodBonus(BonusID newBonusID)
    {
        return GetSpecificBonus(newBonusID, false);
    }

    /// <summary>
    /// The total is the sum of the research, item, entity and perk bonuses for the given side.
    /// </summary>
    public double GetSpecificBonus(BonusID newBonusID, bool evil)
    {
        double newBonus = GetResearchManager().GetBonus(newBonusID, evil);

        newBonus += GetItemManager().GetBonus(newBonusID, evil);
        newBonus += GetEntityManager().GetBonus(newBonusID, evil);
        newBonus += GetPerkManager().GetBonus(newBonusID, evil);

        return newBonus;
    }
}
