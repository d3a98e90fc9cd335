/*
 * Keeps two sides of hero entities (good and evil), spawns clones of them and tracks enemies,
 * bosses, quest givers and towers along a distance track. Initialize subscribes RefreshGame to the
 * game manager's refresh event, advances the boss marker, fills allPlayers and spawns heroes;
 * RefreshGame destroys and rebuilds players, enemies and battle lists in a fixed order. Enemies
 * live in activeEnemies, where each one's entity number is its index plus one. LateUpdate saves
 * the first three enemy positions every frame and RestoreEnemies reads them back. Event distances
 * are saved per side as "last" markers, and each next event comes 100 units after its marker.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EntityManager : GameClass
{
    public EnemyEntity questGiverBase;
    public EnemyEntity bossBase;
    public EnemyEntity enemyBase;
    /// <summary>
    /// Source entities that spawning code clones; index 0 of each side is treated as that side's
    /// primary character, so these arrays must not be empty.
    /// </summary>
    public PlayerEntity[] goodPlayers;
    public PlayerEntity[] evilPlayers;
    public PlayerEntity[] goodBosses;
    public PlayerEntity[] evilBosses;
    public TowerEntity goodTower;
    public TowerEntity evilTower;
    public Skeleton sheepSkeleton;
    public Skeleton devilSkeleton;
    public Skeleton genieSkeleton;
    public ProgressBar enemyHealthBar;
    public FlyingCoin flyingCoin;
    public FlyingBomb flyingBomb;
    /// <summary>
    /// Kept so that AddEnemy can freeze enemies that spawn while a freeze is on; cleared by
    /// UnFreezeEnemies and RefreshGame.
    /// </summary>
    private bool frozen;
    public Mascot goodMascot;
    public Mascot evilMascot;
    /// <summary>
    /// The one spawned mascot clone, or null; it is destroyed before each repositioning and in
    /// DestroyPlayers so that no more than one exists.
    /// </summary>
    private Mascot activeMascot;

    /// <summary>
    /// Filled in Awake with the game objects of every good and evil source entity.
    /// </summary>
    public List<GameObject> skeletons = new List<GameObject>();
    /// <summary>
    /// Battle clones still alive; BattleDie removes entries here, while the persistant lists keep
    /// every clone so DestroyBattleLists can destroy the removed ones as well.
    /// </summary>
    public List<PlayerEntity> battleGoodPlayers = new List<PlayerEntity>();
    public List<PlayerEntity> battleEvilPlayers = new List<PlayerEntity>();
    public List<PlayerEntity> battleGoodPlayersPersistant = new List<PlayerEntity>();
    public List<PlayerEntity> battleEvilPlayersPersistant = new List<PlayerEntity>();

    /// <summary>
    /// Good source entities followed by evil ones, built in Initialize; FindPlayerByEntity searches
    /// only this list, so lookups return null before Initialize has run.
    /// </summary>
    public List<PlayerEntity> allPlayers = new List<PlayerEntity>();


    /// <summary>
    /// Order matters: index i holds entity number i + 1, index 0 is the front enemy whose stop
    /// halts level movement, and the first three map to the saved position slots 1 to 3.
    /// </summary>
    public List<EnemyEntity> activeEnemies = new List<EnemyEntity>();
    /// <summary>
    /// Spawned clones of purchased heroes on the active side, in source-array order; index 0 is the
    /// primary player used by taps and location starts.
    /// </summary>
    public List<PlayerEntity> activePlayers = new List<PlayerEntity>();

    /// <summary>
    /// Sums GetBonusAmount over every entity in the chosen side's source array; any filtering by
    /// purchase or unlock is left to GetBonusAmount.
    /// </summary>
    public double GetBonus(BonusID newBonusID, bool evil)
    {
        double bonus = 0;
        PlayerEntity[] playerToCheck = goodPlayers;
        if (evil) playerToCheck = evilPlayers;

        bonus = bonus + GetBonusFromPlayerList(playerToCheck, newBonusID);
        return bonus;
    }

    private double GetBonusFromPlayerList(PlayerEntity[] playerToCheck, BonusID newBonusID)
    {
        double bonus = 0;

        for (int i = 0; i < playerToCheck.Length; i++)
        {
            bonus = bonus + playerToCheck[i].GetBonusAmount(newBonusID);
        }
        return bonus;
    }

    /// <summary>
    /// Resets every source entity on both sides and writes starting markers for each side. Since
    /// the next distance is marker plus 100, the first boss comes at 100, the first quest giver at
    /// -75 + 100 = 25 and the first tower at -50 + 100 = 50.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < goodPlayers.Length; i++)
        {
            goodPlayers[i].Reset();
        }
        for (int i = 0; i < evilPlayers.Length; i++)
        {
            evilPlayers[i].Reset();
        }
        GetSaveManager().SaveData("EvilLastBoss", 0);
        GetSaveManager().SaveData("GoodLastBoss", 0);
        GetSaveManager().SaveData("EvilLastQuestGiver", -75);
        GetSaveManager().SaveData("GoodLastQuestGiver", -75);
        GetSaveManager().SaveData("EvilLastTower", -50);
        GetSaveManager().SaveData("GoodLastTower", -50);
    }

    public void CheckAllPlayersForAchievements()
    {
        for (int i = 0; i < activePlayers.Count; i++)
        {
            activePlayers[i].CheckLevelAchievement();
        }
    }

    /// <summary>
    /// Unlocks at most one hero; the core panel is refreshed even when no candidate exists.
    /// </summary>
    public void UnlockNextPlayerCharacter()
    {
        PlayerEntity newPlayer = GetNextPlayerCharacter();
        if(newPlayer!=null)
            newPlayer.Unlock(true);

        GetUIManager().coreUI.UpdatePanel();
    }

    /// <summary>
    /// Returns the first spawned hero, in spawn order, that is purchased but not yet unlocked, or
    /// null when there is none.
    /// </summary>
    public PlayerEntity GetNextPlayerCharacter()
    {
        for (int i = 0; i < activePlayers.Count; i++)
        {
            if(activePlayers[i].IsPlayerPurchased() && !activePlayers[i].IsUnlocked()
                && i<activePlayers.Count)
            {
                return activePlayers[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Each branch writes the scale in both states, so turning a cheat off puts heads and bodies
    /// back to normal size. Per-skeleton cheats run after the head scale is set and before the tiny
    /// pass.
    /// </summary>
    public void ApplyCheats()
    {

        if (GetCheatManager().GetCheatByID(CheatID.CheatBigHead).IsCheatActive())
        {
            for (int i = 0; i < activePlayers.Count; i++)
            {
                activePlayers[i].GetSkeleton().head.transform.localScale = new Vector3(2f, 2f, 2f);
            }
        }
        else
        {
            for (int i = 0; i < activePlayers.Count; i++)
            {
                activePlayers[i].GetSkeleton().head.transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }

        for (int i = 0; i < activePlayers.Count; i++)
        {
            activePlayers[i].GetSkeleton().ApplyCheats();
        }


        if (GetCheatManager().GetCheatByID(CheatID.CheatTiny).IsCheatActive())
        {
            for (int i = 0; i < activePlayers.Count; i++)
            {
                activePlayers[i].SetTiny(true);
                activePlayers[i].SetToShrink();
                activePlayers[i].GetSkeleton().transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            }
        }
        else
        {
            for (int i = 0; i < activePlayers.Count; i++)
            {
                activePlayers[i].SetTiny(false);
                activePlayers[i].SetToShrink();
                activePlayers[i].GetSkeleton().transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
    }

    /// <summary>
    /// Destruction goes through the persistant lists because BattleDie has already removed dead
    /// clones from the live battle lists; all four lists are then emptied.
    /// </summary>
    public void DestroyBattleLists()
    {
        for (int i = 0; i < battleGoodPlayersPersistant.Count; i++)
        {
            Destroy(battleGoodPlayersPersistant[i].gameObject);
        }
        for (int i = 0; i < battleEvilPlayersPersistant.Count; i++)
        {
            Destroy(battleEvilPlayersPersistant[i].gameObject);
        }

        battleGoodPlayersPersistant.Clear();
        battleEvilPlayersPersistant.Clear();

        battleGoodPlayers.Clear();
        battleEvilPlayers.Clear();
    }



    /// <summary>
    /// Every source entity gets a Skeleton component, added and set up when missing, and any
    /// GameEntity on the same object is linked to it. Both spawner coroutines start here and keep
    /// restarting themselves.
    /// </summary>
    private void Awake()
    {
        AddToSkeletonList(goodPlayers);
        AddToSkeletonList(evilPlayers);

        for (int i = 0; i < skeletons.Count; i++)
        {
            if (skeletons[i].GetComponent<Skeleton>() == null)
            {
                skeletons[i].AddComponent<Skeleton>();
                skeletons[i].GetComponent<Skeleton>().SetSkeleton();

            }

            if (skeletons[i].GetComponent<GameEntity>() != null)
            {
                skeletons[i].GetComponent<GameEntity>().skeleton = skeletons[i].GetComponent<Skeleton>();
            }
        }

        StartCoroutine(FlyingCoin());
        StartCoroutine(FlyingBombs());
    }

    /// <summary>
    /// Each cycle waits one second and then, only while the flying-bomb bonus is positive, waits
    /// another 35 to 54 seconds (the integer Random.Range excludes 20). It spawns a bomb only at
    /// the main location, then starts a fresh copy of itself, so without the bonus the check
    /// repeats about once a second.
    /// </summary>
    IEnumerator FlyingBombs()
    {
        yield return new WaitForSeconds(1f);

        if (GetLevelManager().GetBonus(BonusID.BonusFlyingBomb) > 0)
        {
            yield return new WaitForSeconds(35 + UnityEngine.Random.Range(0, 20));

            if (IsMainLocation())
            {
                // The good side spawns at x = 4 facing forward; villain mode spawns at x = -6
                // turned 180 degrees about Y so the bomb faces the other way.
                float xModifier = 4f;
                if (InVillainMode()) xModifier = -6f;

                var newBomb = Instantiate(flyingBomb.transform, new Vector3(xModifier, 1.5f, 0), Quaternion.identity);
                newBomb.eulerAngles=new Vector3(0, 0, 0);
                if (InVillainMode()) newBomb.eulerAngles = new Vector3(0, 180, 0);
            }
        }

        StartCoroutine(FlyingBombs());
    }
        /// <summary>
        /// Unlike bombs, coins always come: after the one-second wait, the delay is 23 to 37
        /// seconds with the flying-coin bonus and 45 to 74 seconds without it. A coin is then
        /// spawned at the main location and the coroutine restarts itself.
        /// </summary>
        IEnumerator FlyingCoin()
    {
        yield return new WaitForSeconds(1f);

        if (GetLevelManager().GetBonus(BonusID.BonusFlyingCoins) > 0)
        {
            yield return new WaitForSeconds(23 + UnityEngine.Random.Range(0, 15));
        }
        else
        {
            yield return new WaitForSeconds(45 + UnityEngine.Random.Range(0, 30));
        }

        if (IsMainLocation())
        {
            float xModifier = 4f;
            if (InVillainMode()) xModifier = -6f;

            Transform newCoin = Instantiate(flyingCoin.transform, new Vector3(xModifier, 1.5f, 0), Quaternion.identity);
            newCoin.eulerAngles=new Vector3(0, 0, 0);
            if (InVillainMode()) newCoin.eulerAngles = new Vector3(0, 180, 0);
        }
        
        StartCoroutine(FlyingCoin());
    }


    /// <summary>
    /// Counts DPS of source entities that are unlocked and have the purchased field set; it differs
    /// from GetTotalDPS only in reading that field directly instead of calling IsPlayerPurchased.
    /// </summary>
    public double GetTotalDPSWithoutPurchase(bool evil)
    {
        PlayerEntity[] playerToCheck = goodPlayers;
        if (evil) playerToCheck = evilPlayers;
        double totalDPS = 0;
        for (int i = 0; i < playerToCheck.Length; i++)
        {
            if (playerToCheck[i].purchased && playerToCheck[i].IsUnlocked())
                totalDPS = totalDPS + playerToCheck[i].GetDPS();
        }
        return totalDPS;
    }
    /// <summary>
    /// Sums DPS over the chosen side's source entities that are both purchased and unlocked;
    /// spawned clones are not consulted.
    /// </summary>
    public double GetTotalDPS(bool evil)
    {
        PlayerEntity[] playerToCheck = goodPlayers;
        if (evil) playerToCheck = evilPlayers;
        double totalDPS = 0;
        for (int i = 0; i < playerToCheck.Length; i++)
        {
            if (playerToCheck[i].IsPlayerPurchased() && playerToCheck[i].IsUnlocked())
                totalDPS = totalDPS + playerToCheck[i].GetDPS();
        }
        return totalDPS;
    }
    
    private void AddToSkeletonList(GameEntity[] entityToAdd)
    {
        for (int i = 0; i < entityToAdd.Length; i++)
        {
            skeletons.Add(entityToAdd[i].gameObject);
        }
    }

    /// <summary>
    /// Each side has one fixed purchasable hero; the result is null if that entity is missing from
    /// allPlayers, for example before Initialize.
    /// </summary>
    public PlayerEntity GetPurchasableCharacter()
    {
        PlayerEntity entityToReturn = FindPlayerByEntity(EntityID.GoodNinja);
        if(InVillainMode()) entityToReturn = FindPlayerByEntity(EntityID.EvilMinotaur);

        return entityToReturn;
    }

    public PlayerEntity GetMTXCharacter(bool evil)
    {
        PlayerEntity newCharacter = FindPlayerByEntity(EntityID.GoodMerchant);
        if (evil) newCharacter = FindPlayerByEntity(EntityID.EvilBanshee);

        return newCharacter;
    }

    /// <summary>
    /// The 500-gem check comes before the character is looked up, and gems are only deducted when
    /// the hero is not already purchased. The unlock key is the entity ID followed by "Unlocked",
    /// the same format UnlockPrimaryCharacter writes. The panel is refreshed whenever the gem check
    /// passes, even if nothing was bought.
    /// </summary>
    public void PurchaseEntity()
    {
        if (GetGameManager().GetGems() >= 500)
        {
            PlayerEntity newEntity = GetPurchasableCharacter();
            if (newEntity != null)
            {
                if (!newEntity.IsPlayerPurchased())
                {
                    GetGameManager().AddGems(-500);

                    GetFlurryManager().LogGem("PermUnlock" + newEntity.entityName);


                    newEntity.PurchasePlayer();
                    GetSaveManager().SaveData(newEntity.entityID + "Unlocked", 1);
                }
            }
            GetUIManager().coreUI.UpdatePanel();
        }
        else
        {
            GetUIManager().ShowNotification(NotificationUI.notEnoughGems, 0, false);
        }
    }

    /// <summary>
    /// Linear search that returns the first source entity with a matching ID, or null.
    /// </summary>
    public PlayerEntity FindPlayerByEntity(EntityID id)
    {
        for (int i = 0; i < allPlayers.Count; i++)
        {
            if (allPlayers[i].entityID == id) return allPlayers[i];
        }
        return null;
    }

    public bool IsPlayerPurchasedByEntityID(EntityID id)
    {
        PlayerEntity player = FindPlayerByEntity(id);
        if (player != null) if (player.IsPlayerPurchased()) return true;

        return false;
    }

    /// <summary>
    /// The boss marker is kept per side; GetNextBossDistance adds 100 to it, so saving 300 makes
    /// the next boss due at 400.
    /// </summary>
    public void SaveLastBoss(int amount)
    {
        if (InVillainMode())
        {
            GetSaveManager().SaveData("EvilLastBoss", amount);
        }
        else
        {
            GetSaveManager().SaveData("GoodLastBoss", amount);
        }
    }

    public int GetNextBossDistance()
    {
        if (InVillainMode())
        {
            return GetSaveManager().GetSaveData("EvilLastBoss") + 100;
        }
        else
        {
            return GetSaveManager().GetSaveData("GoodLastBoss") + 100;
        }
    }
    public void SaveLastQuestGiver(int amount)
    {
        if (InVillainMode())
        {
            GetSaveManager().SaveData("EvilLastQuestGiver", amount);
        }
        else
        {
            GetSaveManager().SaveData("GoodLastQuestGiver", amount);
        }
    }

    /// <summary>
    /// Same rule as bosses: a saved quest-giver marker of -75 puts the next quest giver at 25.
    /// </summary>
    public int GetNextQuestGiverDistance()
    {
        if (InVillainMode())
        {
            return GetSaveManager().GetSaveData("EvilLastQuestGiver") + 100;
        }
        else
        {
            return GetSaveManager().GetSaveData("GoodLastQuestGiver") + 100;
        }
    }

    public void SaveLastTower(int amount)
    {
        if (InVillainMode())
        {
            GetSaveManager().SaveData("EvilLastTower", amount);
        }
        else
        {
            GetSaveManager().SaveData("GoodLastTower", amount);
        }
    }

    public int GetNextTowerDistance()
    {
        if (InVillainMode())
        {
            return GetSaveManager().GetSaveData("EvilLastTower") + 100;
        }
        else
        {
            return GetSaveManager().GetSaveData("GoodLastTower") + 100;
        }
    }

    /// <summary>
    /// Distance is truncated to int, and an event fires once it is within 4 units or already
    /// passed. Bosses take priority and return at once. A quest giver is skipped while a quest is
    /// active, and then only its marker moves forward. The tower check runs whenever neither
    /// spawned, and towers need more than one perk. The method returns true only when something was
    /// spawned.
    /// </summary>
    public bool CheckForEvent()
    {
        int distance = (int)GetGameManager().GetDistance();

        int bossDistance = GetNextBossDistance();
        int questGiverDistance = GetNextQuestGiverDistance();
        int towerDistance = GetNextTowerDistance();

        if (bossDistance - distance <= 4)
        {
            GetGameManager().SetBossMode();
            // The spawn x is twice the remaining gap, mirrored in villain mode. With the boss at
            // 400 and distance 397, the gap is 3, so x = 6 (or -6). The boss marker is not
            // advanced here; RemoveEnemyEntity does that once the boss dies.
            float evilModifier = (bossDistance - distance) * 2;
            if (InVillainMode()) evilModifier = evilModifier * -1;
            AddBoss(new Vector3(evilModifier, 0f, 0f), bossDistance);
            GetUIManager().coreUI.UpdateModeText();
            GetUIManager().coreUI.UpdateMenuButtons();
            return true;
        }
        else if (questGiverDistance - distance <= 4)
        {
            if (!GetQuestManager().IsQuestActive())
            {
                float evilModifier = (questGiverDistance - distance) * 2;
                if (InVillainMode()) evilModifier = evilModifier * -1;
                AddQuestGiver(new Vector3(evilModifier, 0f, 0f));
                // Saving the current next distance as the marker moves the following quest giver
                // 100 units further on.
                SaveLastQuestGiver(GetNextQuestGiverDistance());
                return true;
            }
            else
            {
                SaveLastQuestGiver(GetNextQuestGiverDistance());
            }
        }
        if (towerDistance - distance <= 4)
        {
            float evilModifier = (towerDistance - distance) * 2;
            if (InVillainMode()) evilModifier = evilModifier * -1;
            
            if (GetPerkManager().GetPerkCount() > 1)
            {
                AddTower(new Vector3(evilModifier, 0f, 0f));
                SaveLastTower(GetNextTowerDistance());
                return true;
            }
            else
            {
                SaveLastTower(GetNextTowerDistance());
            }
        }

        return false;
    }

    /// <summary>
    /// The entity number is count + 1, taken before the enemy is added, so it matches the enemy's
    /// index + 1; its type is then saved under that slot number for RestoreEnemy.
    /// </summary>
    public void AddQuestGiver(Vector3 newPosition)
    {
        var newEntity = Instantiate(questGiverBase.transform, newPosition, Quaternion.identity);
        EnemyEntity enemy = newEntity.GetComponent<EnemyEntity>();
        enemy.Initialize(activeEnemies.Count + 1, false, 0);
        activeEnemies.Add(enemy);

        SaveEnemyType(activeEnemies.Count, (int)enemy.enemyID);
    }
    /// <summary>
    /// Picks the tower of the active side and registers it as an ordinary enemy through its
    /// EnemyEntity component, with the same numbering and type saving as AddQuestGiver.
    /// </summary>
    public void AddTower(Vector3 newPosition)
    {
        TowerEntity towerBase = goodTower;
        if (InVillainMode()) towerBase = evilTower;

        var newEntity = Instantiate(towerBase.transform, newPosition, Quaternion.identity);
        EnemyEntity enemy = newEntity.GetComponent<EnemyEntity>();
        enemy.Initialize(activeEnemies.Count + 1, false, 0);
        activeEnemies.Add(enemy);

        SaveEnemyType(activeEnemies.Count, (int)enemy.enemyID);
    }



    /// <summary>
    /// Reads from the source arrays, not from spawned clones.
    /// </summary>
    public Skeleton GetFirstPlayerSkeleton(bool evil)
    {
        if (evil) return evilPlayers[0].GetSkeleton();
        else return goodPlayers[0].GetSkeleton();
    }


    /// <summary>
    /// The evil side is created before the good side; every clone is also copied into the
    /// persistant lists so it can still be destroyed after BattleDie removes it.
    /// </summary>
    public void CreateBattleEntities()
    {
        CreateSide(ref battleEvilPlayers, true);
        CreateSide(ref battleGoodPlayers, false);
        for (int i = 0; i < battleEvilPlayers.Count; i++)
        {
            battleEvilPlayersPersistant.Add(battleEvilPlayers[i]);
        }
        for (int i = 0; i < battleGoodPlayers.Count; i++)
        {
            battleGoodPlayersPersistant.Add(battleGoodPlayers[i]);
        }
    }

    /// <summary>
    /// Clones each unlocked source entity of the side. Slot n sits at x = xOffset + multiplier * n
    /// and y = -(n % 3), so rows repeat every three heroes. For evil, n = 2 gives x = 4 + 0.8 = 4.8
    /// and y = -2; for good, n = 3 gives x = -1.2 and y = 0.
    /// </summary>
    private void CreateSide(ref List<PlayerEntity> list, bool evil)
    {
        PlayerEntity[] playerToCheck = goodPlayers;
        float multiplier = -0.4f;
        float xOffset = 0;
        if (evil)
        {
            multiplier = 0.4f;
            xOffset = 4;
            playerToCheck = evilPlayers;
        }


        int unlockedPlayers = 0;
        float yPosition = 0;
        for (int i = 0; i < playerToCheck.Length; i++)
        {
            if (playerToCheck[i].IsUnlocked())
            {
                yPosition = (unlockedPlayers % 3) * -1;

                Vector3 pos = new Vector3(xOffset + (multiplier * unlockedPlayers), yPosition, 0);
                Transform newEntity = Instantiate(playerToCheck[i].transform, pos, Quaternion.identity);
                PlayerEntity player = newEntity.GetComponent<PlayerEntity>();
                player.InitializeForBattle(unlockedPlayers);
                list.Add(player);
                unlockedPlayers++;
            }
        }
    }

    /// <summary>
    /// Starts at index 1, which leaves out the side's primary character. The two listed IDs are
    /// always included, and the others only when unlocked.
    /// </summary>
    public List<PlayerEntity> GetListOfUnlockedHeroes(bool evil)
    {
        PlayerEntity[] playerToCheck = goodPlayers;
        if (evil) playerToCheck = evilPlayers;
        List<PlayerEntity> list = new List<PlayerEntity>();
        for (int i = 1; i < playerToCheck.Length; i++)
        {
            if (playerToCheck[i].entityID == EntityID.EvilCyclops || playerToCheck[i].entityID == EntityID.GoodAdventurer)
            {
                //Always unlocked
                list.Add(playerToCheck[i]);
            }
            else if (playerToCheck[i].IsUnlocked())
            {
                list.Add(playerToCheck[i]);
            }
        }
        return list;
    }

    public void StopBattleMovement()
    {
        for (int i = 0; i < battleGoodPlayers.Count; i++)
        {
            battleGoodPlayers[i].StopCharge();
        }
        for (int i = 0; i < battleEvilPlayers.Count; i++)
        {
            battleEvilPlayers[i].StopCharge();
        }
    }

    /// <summary>
    /// Removes one random living clone of the side and calls its BattleDie. The last clone is kept
    /// on the side that EvilVictory reports as the winner. It returns true when that side's list is
    /// empty afterwards, including when it was already empty. For example, with one evil clone left
    /// and EvilVictory true, nothing is removed and false is returned.
    /// </summary>
    public bool BattleDie(bool evil)
    {
        if (evil)
        {
            if (battleEvilPlayers.Count > 0)
            {
                if (GetLevelManager().EvilVictory() && battleEvilPlayers.Count == 1)
                {
                    //Leave last one
                }
                else
                {
                    PlayerEntity player = battleEvilPlayers[UnityEngine.Random.Range(0, battleEvilPlayers.Count)];
                    player.BattleDie();
                    battleEvilPlayers.Remove(player);
                }
            }
        }
        else
        {
            if (battleGoodPlayers.Count > 0)
            {
                if (!GetLevelManager().EvilVictory() && battleGoodPlayers.Count == 1)
                {
                    //Leave last one
                }
                else
                {
                    PlayerEntity player = battleGoodPlayers[UnityEngine.Random.Range(0, battleGoodPlayers.Count)];
                    player.BattleDie();
                    battleGoodPlayers.Remove(player);
                }
            }
        }
        if (evil)
        {
            if (battleEvilPlayers.Count == 0)
            {
                return true;
            }
        }
        else
        {
            if (battleGoodPlayers.Count == 0)
            {
                return true;
            }
        }

        return false;

    }


    /// <summary>
    /// Clones every purchased source entity of the active side (unlock is not checked here) with
    /// the same three-row layout as CreateSide, and gives each a 1-based number. It appends without
    /// clearing, so RefreshGame calls DestroyPlayers first. The mascot, cheats and camera are then
    /// updated against the new clones.
    /// </summary>
    public void CreatePlayerEntities()
    {
        PlayerEntity[] playerToCheck = goodPlayers;
        float multiplier = -0.4f;

        if (InVillainMode())
        {
            multiplier = 0.4f;
            playerToCheck = evilPlayers;
        }


        int unlockedPlayers = 0;
        float yPosition = 0;
        for (int i = 0; i < playerToCheck.Length; i++)
        {
            if (playerToCheck[i].IsPlayerPurchased())
            {
                yPosition = (unlockedPlayers % 3) * -1;

                Vector3 pos = new Vector3(multiplier * unlockedPlayers, yPosition, 0);
                Transform newEntity = Instantiate(playerToCheck[i].transform, pos, Quaternion.identity);
                PlayerEntity player = newEntity.GetComponent<PlayerEntity>();
                player.Initialize(unlockedPlayers + 1);
                activePlayers.Add(player);
                unlockedPlayers++;
            }
        }

        if (IsMainLocation())
        {
            PositionMascot(InVillainMode());
        }


        ApplyCheats();
        PlayersUpdated();
    }

    /// <summary>
    /// The old mascot is removed before the bonus check, so a zero mascot bonus leaves no mascot at
    /// all. The mascot takes the slot after all purchased-and-unlocked heroes. With four such
    /// heroes, it sits at x = ±1.6 and y = -(4 % 3) = -1.
    /// </summary>
    public void PositionMascot(bool evil)
    {
        if (activeMascot != null)
        {
            Destroy(activeMascot.gameObject);
            activeMascot = null;
        }

        if (GetLevelManager().GetBonus(BonusID.BonusMascot) == 0) return;

        Mascot mascotBase = goodMascot;
        PlayerEntity[] playerToCheck = goodPlayers;
        float multiplier = -0.4f;

        if (evil)
        {
            multiplier = 0.4f;
            mascotBase = evilMascot;
            playerToCheck = evilPlayers;
        }

        int unlockedPlayers = 0;
        float yPosition = 0;
        for (int i = 0; i < playerToCheck.Length; i++)
        {
            if (playerToCheck[i].IsPlayerPurchased() && playerToCheck[i].IsUnlocked())
            {
                yPosition = (unlockedPlayers % 3) * -1;
                unlockedPlayers++;
            }
        }
        yPosition = (unlockedPlayers % 3) * -1;


        Vector3 pos = new Vector3(multiplier * unlockedPlayers, yPosition, 0);
        Transform newEntity = Instantiate(mascotBase.transform, pos, Quaternion.identity);
        activeMascot = newEntity.GetComponent<Mascot>();
        activeMascot.Initialize();

    }

    /// <summary>
    /// Sets the boss name and icon in the UI and links the boss to the level location at the event
    /// distance for the active side, plus that location's second location when one exists.
    /// </summary>
    public void AddBoss(Vector3 newPosition, int nextEventDistance)
    {
        var newEntity = Instantiate(bossBase.transform, newPosition, Quaternion.identity);
        BossEntity enemy = newEntity.GetComponent<BossEntity>();

        enemy.Initialize(activeEnemies.Count + 1, false, 0);

        GetUIManager().coreUI.SetBossNameText(enemy.entityName);
        GetUIManager().coreUI.SetBossIcon(enemy.GetSkeleton());
        enemy.linkedLocation = GetLevelManager().GetLocationByDistance(nextEventDistance, InVillainMode());
        if (enemy.linkedLocation != null)
        {
            if (enemy.linkedLocation.secondLocation != null)
            {
                enemy.linkedLocation2 = enemy.linkedLocation.secondLocation;
            }
        }

        activeEnemies.Add(enemy);
    }



    /// <summary>
    /// Removes the RefreshGame handler; OnEnable and Initialize add it back.
    /// </summary>
    private void OnDisable()
    {
        GetGameManager().refreshGame -= new GameManager.RefreshGameNow(RefreshGame);
    }
    /// <summary>
    /// Order matters: enemies, players and battle clones are destroyed before players are rebuilt.
    /// UnFreezeEnemies then only clears the flag, since the enemy list is empty. RestoreEnemies
    /// must run in this same call, before the next LateUpdate writes zeros into the empty position
    /// slots. Outside the main location, the primary player is moved to the location start, so at
    /// least one hero must be purchased.
    /// </summary>
    private void RefreshGame()
    {
        frozen = false;
        DestroyEnemies();
        DestroyPlayers();
        DestroyBattleLists();
        CreatePlayerEntities();
        UnFreezeEnemies();
        GetLevelManager().ExitDoubleMode();
        GetLevelManager().RefreshLocationList();

        if (IsMainLocation())
        {
            RestoreEnemies();
        }
        else
        {
            if (IsBattleLocation())
            {
                CreateBattleEntities();
            }
            GetPrimaryPlayer().transform.position = GetLevelManager().activeLocation.startPosition;

        }

        // A next distance of 100 means the marker is 0, as after a zero save, so it is reset to
        // the starting offsets -75 and -50.
        if (GetNextQuestGiverDistance() == 100)
        {
            SaveLastQuestGiver(-75);
        }
        if (GetNextTowerDistance() == 100)
        {
            SaveLastTower(-50);
        }
        // Advances the quest-giver marker in 100-unit steps until the next one lies ahead. With
        // marker -75 and distance 260, it saves 25, 125 and 225, which leaves the next quest giver
        // at 325.
        while (GetNextQuestGiverDistance() < GetGameManager().GetDistance())
        {
            SaveLastQuestGiver(GetNextQuestGiverDistance());
        }

        GetLevelManager().StartMoving();

    }

    public void FreezeEnemies()
    {
        frozen = true;
        for (int i = 0; i < activeEnemies.Count; i++)
        {
            activeEnemies[i].SetFrozen(true);
        }
    }

    public void UnFreezeEnemies()
    {
        frozen = false;
        for (int i = 0; i < activeEnemies.Count; i++)
        {
            activeEnemies[i].SetNotFrozen();
        }
    }

    /// <summary>
    /// Destroys every enemy object and empties the list; the saved type and position slots are left
    /// untouched.
    /// </summary>
    private void DestroyEnemies()
    {
        for (int i = 0; i < activeEnemies.Count; i++)
        {
            Destroy(activeEnemies[i].gameObject);
        }
        activeEnemies.Clear();
    }

    private void DestroyPlayers()
    {
        for (int i = 0; i < activePlayers.Count; i++)
        {
            Destroy(activePlayers[i].gameObject);
        }
        if (activeMascot != null)
        {
            Destroy(activeMascot.gameObject);
            activeMascot = null;
        }
        activePlayers.Clear();
    }

    /// <summary>
    /// Throws if no hero has been spawned, because the list is indexed directly.
    /// </summary>
    public PlayerEntity GetPrimaryPlayer()
    {
        return activePlayers[0];
    }

    /// <summary>
    /// Zero-based index into the spawned heroes; out-of-range or destroyed entries give null.
    /// </summary>
    public PlayerEntity GetPlayerEntityByOrder(int number)
    {
        if (number >= 0 && number < activePlayers.Count && activePlayers[number] != null)
        {
            return activePlayers[number];
        }
        else
        {
            return null;
        }
    }

    public void MainPlayerTap()
    {
        GetPrimaryPlayer().AttackEnemy();
    }

    /// <summary>
    /// Marks both sides' primary characters unlocked by writing the entity ID plus "Unlocked".
    /// </summary>
    public void UnlockPrimaryCharacter()
    {
        GetSaveManager().SaveData(evilPlayers[0].entityID + "Unlocked", 1);
        GetSaveManager().SaveData(goodPlayers[0].entityID + "Unlocked", 1);
    }

    /// <summary>
    /// Subscribes through the static GameManager.gameManager, and only when GetGameManager returns
    /// a non-null value.
    /// </summary>
    void OnEnable()
    {

        if (GetGameManager() != null)
        {
            GameManager.gameManager.refreshGame += new GameManager.RefreshGameNow(RefreshGame);
        }
    }

    /// <summary>
    /// Removing the handler before adding it keeps repeated calls, or a subscription already made
    /// in OnEnable, from registering RefreshGame twice. The boss marker is moved forward in steps
    /// of 100 until the next boss lies ahead: with marker 0 and distance 350, it saves 100, 200 and
    /// 300, leaving the next boss at 400. Unlock keys are written before the heroes are spawned.
    /// </summary>
    public void Initialize()
    {
        GetGameManager().refreshGame -= new GameManager.RefreshGameNow(RefreshGame);
        GetGameManager().refreshGame += new GameManager.RefreshGameNow(RefreshGame);

        while (GetNextBossDistance() < GetGameManager().GetDistance())
        {
            SaveLastBoss(GetNextBossDistance());
        }
        allPlayers.Clear();
        for (int i = 0; i < goodPlayers.Length; i++)
        {
            allPlayers.Add(goodPlayers[i]);
        }
        for (int i = 0; i < evilPlayers.Length; i++)
        {
            allPlayers.Add(evilPlayers[i]);
        }
        UnlockPrimaryCharacter();
        CreatePlayerEntities();
        GetUIManager().coreUI.SetButtons();
    }

    /// <summary>
    /// Numbering and type saving follow AddQuestGiver; newEnemyID is passed to Initialize as the
    /// enemy type, and a spawn during a freeze is frozen at once.
    /// </summary>
    public void AddEnemy(Vector3 newPosition, bool start, int newEnemyID)
    {
        var newEntity = Instantiate(enemyBase.transform, newPosition, Quaternion.identity);
        EnemyEntity enemy = newEntity.GetComponent<EnemyEntity>();
        enemy.Initialize(activeEnemies.Count + 1, false, newEnemyID);
        activeEnemies.Add(enemy);
        if (frozen) enemy.SetFrozen(true);

        SaveEnemyType(activeEnemies.Count, (int)enemy.enemyID);
    }

    /// <summary>
    /// The key is a side prefix plus the 1-based slot number, such as "GoodEnemyType2".
    /// </summary>
    public void SaveEnemyType(int enemyNo, int enemyType)
    {
        if (InVillainMode())
        {
            GetSaveManager().SaveData("EvilEnemyType" + enemyNo, enemyType);
        }
        else
        {
            GetSaveManager().SaveData("GoodEnemyType" + enemyNo, enemyType);
        }
    }

    public int GetEnemyType(int enemyNo)
    {
        if (InVillainMode())
        {
            return GetSaveManager().GetSaveData("EvilEnemyType" + enemyNo);
        }
        else
        {
            return GetSaveManager().GetSaveData("GoodEnemyType" + enemyNo);
        }
    }

    /// <summary>
    /// Only the front enemy (number 1) stops level movement.
    /// </summary>
    public void EnemyStopped(int newEnemyNumber)
    {
        if (newEnemyNumber == 1)
        {
            GetLevelManager().StopMoving();
        }
    }

    public float GetEnemyPosition(int enemyNo)
    {
        if (InVillainMode())
        {
            return GetSaveManager().GetSaveDataFloat("EvilEnemy" + enemyNo);
        }
        else
        {
            return GetSaveManager().GetSaveDataFloat("GoodEnemy" + enemyNo);
        }
    }

    /// <summary>
    /// Restores slots 1 to 3 in order, so restored enemies are renumbered by position in the list.
    /// If no slot held an enemy, a new random group is spawned instead.
    /// </summary>
    public void RestoreEnemies()
    {
        RestoreEnemy(1);
        RestoreEnemy(2);
        RestoreEnemy(3);
        if (activeEnemies.Count == 0)
        {
            CreateRandomGroup();
        }
    }

    /// <summary>
    /// A saved x of exactly 0 counts as an empty slot. A saved quest giver comes back as a plain
    /// enemy of type 0 while a quest is active. A saved tower comes back as a plain enemy with the
    /// tower type unless the player has more than one perk.
    /// </summary>
    public void RestoreEnemy(int number)
    {
        int enemyType = GetEnemyType(number);
        float xPosition = GetEnemyPosition(number);

        if (xPosition != 0)
        {
            if (enemyType == (int)EnemyID.QuestGiver)
            {
                if (GetQuestManager().IsQuestActive())
                {
                    AddEnemy(new Vector3(xPosition, 0f, 0f), true, 0);
                }
                else
                {
                    AddQuestGiver(new Vector3(xPosition, 0f, 0f));
                }

            }
            else if (enemyType == (int)EnemyID.Tower)
            {
                if (GetPerkManager().GetPerkCount() > 1)
                {
                    AddTower(new Vector3(xPosition, 0f, 0f));
                }
                else
                {
                    AddEnemy(new Vector3(xPosition, 0f, 0f), true, enemyType);
                }
            }
            else
            {
                AddEnemy(new Vector3(xPosition, 0f, 0f), true, enemyType);
            }
        }


    }

    /// <summary>
    /// The integer Random.Range(1, 4) gives 1 to 3 enemies at x = 5, 6 and 7, mirrored in villain
    /// mode; the first spawn always happens.
    /// </summary>
    public void CreateRandomGroup()
    {
        int randomGroup = UnityEngine.Random.Range(1, 4);

        int evilModifier = 1;
        if (InVillainMode()) evilModifier = -1;

        if (randomGroup > 0)
            AddEnemy(new Vector3(evilModifier * 5, 0f, 0f), false, 0);
        if (randomGroup > 1)
            AddEnemy(new Vector3(evilModifier * 6, 0f, 0f), false, 0);
        if (randomGroup > 2)
            AddEnemy(new Vector3(evilModifier * 7, 0f, 0f), false, 0);
    }

    /// <summary>
    /// Takes a 1-based entity number and acts only at the main location. For a boss, the reward
    /// checks run before the marker advances, so they see the killed boss's own distance. A boss at
    /// 600 gives 600 / 100 - 1 = 5, which grants boss points. At most one reward applies per kill.
    /// An empty list then triggers CheckForEvent or a random group. Numbers are refreshed, and
    /// movement resumes unless a tower was killed.
    /// </summary>
    public void RemoveEnemyEntity(int number)
    {
        if (IsMainLocation())
        {
            EnemyEntity killedEnemy = activeEnemies[number - 1];
            if (killedEnemy.GetComponent<BossEntity>() != null)
            {
                GetGameManager().FinishBossMode();

                if (CheckBossKill(5))
                {
                    GetGameManager().AddUnearnedBossPoints(25, InVillainMode());
                }
                else if (CheckBossKill(9))
                {
                    GetGameManager().AddGems(10);
                }
                else if (CheckBossKill(12))
                {
                    GetItemManager().GetBossKillItem().AddItemQuantity(1, InVillainMode());
                }

                SaveLastBoss(GetNextBossDistance());
            }
            activeEnemies.RemoveAt(number - 1);
            if (activeEnemies.Count == 0)
            {
                if (!CheckForEvent())
                {
                    CreateRandomGroup();
                }
            }

            RefreshEntityNumbers();

            if (killedEnemy.GetComponent<TowerEntity>() == null) GetLevelManager().StartMoving();
        }
    }

    /// <summary>
    /// Brings entity numbers back to index + 1 after a removal shifts the list.
    /// </summary>
    public void RefreshEntityNumbers()
    {
        for (int i = 0; i < activeEnemies.Count; i++)
        {
            activeEnemies[i].SetEntityNumber(i + 1);
        }
    }

    public EnemyEntity GetFirstActiveEnemy()
    {
        if (activeEnemies.Count > 0)
        {
            return activeEnemies[0];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Counts unlocked heroes among the spawned clones, which are all purchased.
    /// </summary>
    public int GetActiveHeroNumber()
    {
        int unlockedPlayers = 0;
        for (int i = 0; i < activePlayers.Count; i++)
        {
            if (activePlayers[i].IsUnlocked()) unlockedPlayers++;
        }
        return unlockedPlayers;
    }

    public void SaveEnemyPosition(int enemyNo, float xPosition)
    {
        if (InVillainMode())
        {
            GetSaveManager().SaveDataFloat("EvilEnemy" + enemyNo, xPosition);
        }
        else
        {
            GetSaveManager().SaveDataFloat("GoodEnemy" + enemyNo, xPosition);
        }
    }

    /// <summary>
    /// Runs every frame at the main location and writes the x of the first three enemies into slots
    /// 1 to 3, or 0 for a slot with no enemy, which RestoreEnemy reads as empty.
    /// </summary>
    void LateUpdate()
    {
        if (!IsMainLocation()) return;

        if (activeEnemies.Count > 0)
        {
            SaveEnemyPosition(1, activeEnemies[0].transform.position.x);
        }
        else
        {
            SaveEnemyPosition(1, 0);
        }
        if (activeEnemies.Count > 1)
        {
            SaveEnemyPosition(2, activeEnemies[1].transform.position.x);
        }
        else
        {
            SaveEnemyPosition(2, 0);
        }
        if (activeEnemies.Count > 2)
        {
            SaveEnemyPosition(3, activeEnemies[2].transform.position.x);
        }
        else
        {
            SaveEnemyPosition(3, 0);
        }
    }

    public void PlayersUpdated()
    {
        GetCameraManager().UpdateCamera();
    }

    public void UpdatePlayers()
    {
        for (int i = 0; i < activePlayers.Count; i++)
        {
            activePlayers[i].UpdatePlayer();
        }
    }

    /// <summary>
    /// Unlike FindPlayerByEntity, this searches the spawned clones, so it returns null for heroes
    /// that are not purchased.
    /// </summary>
    public PlayerEntity FindActivePlayerEntityByID(EntityID entityIDToCheck)
    {
        for (int i = 0; i < activePlayers.Count; i++)
        {
            if (activePlayers[i].entityID == entityIDToCheck)
            {
                return activePlayers[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Uses integer division on the next boss distance taken from GetEntityManager(): 500 gives 500
    /// / 100 - 1 = 4, so only numberToCheck 4 matches.
    /// </summary>
    public bool CheckBossKill(int numberToCheck)
    {
        if (GetEntityManager().GetNextBossDistance() / 100 - 1 == numberToCheck)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Same count as CheckBossKill, but it matches any numberToCheck at or below that count.
    /// </summary>
    public bool CheckGreaterBossKill(int numberToCheck)
    {
        if (GetEntityManager().GetNextBossDistance() / 100 - 1 >= numberToCheck)
        {
            return true;
        }
        else
        {
            return false;
        }
    }


}
