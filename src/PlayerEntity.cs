/*
 * Drives a single hero: its saved level, rank, unlock and purchase state, its damage and costs,
 * its timed attacks, and its scaling and movement animation. Saved values live in the save manager
 * under keys that begin with the entity ID's name, followed by Level, Rank, Unlocked or Purchased.
 * Once enabled, a coroutine loop attacks every attackSpeed seconds, either as a battle swing or as
 * a hit on the first active enemy. That hit is scaled by level, prestige, perk and research
 * bonuses, critical hits and enemy type. Initialize must run before rank data is trusted, since it
 * fills the rank cache and sets which hero is the main one.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Xml.Serialization;

public enum EntityID { HumanFighter, Rogue, Hyena,Wolfman,Inquisitor,Warlock,Assistant,AssistantComrade,CarriagePerson2,Fisherman, ThisIsATestEntity, HumanFighterComrade, HumanFighter2, HumanFighter2Comrade, HumanCleric, HumanClericComrade, HumanTank, HumanTankComrade, HumanWitch, HumanWitchComrade, LizardmanWitch, LizardmanWitchComrade, LizardmanTank, LizardmanTankComrade, LizardmanFighter, LizardmanFighterComrade, Knight, KnightComrade, BuffMascot, HolyKnight, HolyKnight2, HolyKnight3, HolyKnightGirl, HolyKnightBoy, MountaineerGirl, MountaineerBoy, ElfGirl, CarriagePerson, SkeletonMage, SkeletonMageComrade, HumanLongbow, HumanLongbowComrade, BuffMascot2, Miner, MinerComrade, AdventurerGirl, AdventurerBoy, Tanner, GuardLeader, FatGuard, MaleGuard, FemaleGuard, WarriorMage, WarriorMageComrade, Monk, MonkComrade, LizardmanMace, LizardmanMaceComrade, Paladin, HumanButler, HumanButlerComrade, BabySaver, DualWieldRogue, Mercenary, HumanAngel, HumanAngelComrade, SkeletonBarbarian, SkeletonBarbarianComrade, NecromancerGirl, NecromancerBoy, Retriever, Watchman, Doctor, DoctorComrade, ArcaneArcher, ArcaneArcherComrade, Herald, FarmBoy, FarmGirl, CarriageBoy, BlackMage, BlackMageComrade, DarkMagician, HumanArcher, HumanArcherComrade, HumanCommoner, HumanCommonerComrade, Cultist, Apothecary, Minotaur, Pig, Chicken, BuffMascot3, Dwarf, DwarfComrade, Cow, DwarfHammer, DwarfHammerComrade, HumanClericGrumpy, EldritchKnight, EvilHyena, EvilWolfman, Sniper, EvilBonusGold, EvilBonusHalf, EvilBonusSkeletonCost, EvilBonusFoodCost, EvilBonusResurrection, EvilBonusLessPoison, EvilBonusLessFlame, EvilBonusZombies, EvilBonusChance, Banker, BankerComrade, Salesman, OrcCommander, OrcCommanderComrade, BonusSkeletonLimit, BonusFoodLimit, BonusFoodAmount, EvilBonusSkeletonLimit, EvilBonusFoodLimit, EvilBonusFoodAmount, Dairyman, Butcher, BonusKnightHealth, BonusGoldAmount, EvilBonusKnightHealth, EvilBonusGoldAmount, BonusHealingAmount, BonusAnimalLimit, BonusAnimalAmount, EvilBonusHealingAmount, EvilBonusAnimalLimit, EvilBonusAnimalAmount, BonusResurrectCost, BonusResurrectAmount, EvilBonusResurrectCost, EvilBonusResurrectAmount, EmperorElement, SiblingElement, Hunter, BonusTimeDelay, EvilBonusTimeDelay, AngryBoy, Knight12, Knight13,Knight14, BonusAdvertBuff, EvilBonusAdvertBuff, Undertaker, BigSkeleton, DwarfMascot,EvilQueen,CouncilMember,Scarecrow,Octopus,EvilKing,EvilPrincess,Creeper,JellyCube,SkinPill,Kitty,Puppy,Avatar,SpellWarrior,SpellWarrior2,SpellWarrior3,SpellWarrior4,SpellWarrior5,MerchantQuest,FarmerQuest,Lumbermill,DomainSage1,DomainSage2, DomainSage3, DomainSage4,TrueGoblin,SpellWarrior6,SpellWarrior7,Miner2,Miner3,Miner4, Miner5, Miner6, Miner7, Miner8, Miner9, Codsworth, SpellWarrior8, SpellWarrior9, SpellWarrior10,Librarian,HumanButler2,HumanButler2Comrade,WeiboVee, TheEye, Gingerbread, Venite,Nun,NunSister,Kimono,MuscleWizard,Ponderer,Hitter,Volver,BonIver,IceQueen,IceQueenMage,GrandMaster,IceBeard,Lassie,Shadowcrag,Mission,Utena,RocketRanger,Ravager,Shredder,Overseer,Agent12,Beetlejuice,Lydia,BeetleJuiceHost,MaxMaximus,MathManiac,Lumberjack,SnowVillager,Wizard,BlackWizard,Bard,BardComrade,Blacksmith,Greatkin,Sung,Nasu,RollingGrub,Minister,Mummy,Sheephead,Shepard,ShepardComrade,EvilSheepX,BJCorpse,Neku,Copycat,CopycatComrade,CopycatBreakdance,EchoSharp,Voyd,Zenzele,EvilDiplomatF,EvilDiplomatM,EvilRevolutionF,EvilRevolutionM,EvilLibrarianF,EvilLibrarianM,Juicer,IceKnight,WolfMan,Engineer,EngineerComrade,Valkyrie,ValkyrieComrade,DivineElemental,DivineElementalComrade, GoodNinja, EvilMinotaur, GoodMerchant, EvilBanshee, EvilCyclops, GoodAdventurer}; 

public class PlayerEntity : GameEntity
{
    public EntityID entityID;
    /// <summary>
    /// Set by Initialize. The value 1 marks the main hero, which the attack timer skips and whose
    /// damage and upgrade cost follow separate formulas.
    /// </summary>
    private int entityNumber = 0;
    public double baseDamage;
    public double baseUnlockCost;
    public string playerClass;
    public string desc;
    public string unlockMessage1;
    public string unlockMessage2;
    public int gemCost;
    public ParticleSystem weaponEmitter;
    public Conversation unlockConversation;
    public Conversation bossConversation;
    public bool battler = false;
    /// <summary>
    /// Parallel arrays indexed by rank number: rank i grants ranksBonusAmount[i] of bonus ranks[i],
    /// costs ranksGoldCost[i] gold and needs level ranksLevel[i]. Index 0 is the starting rank.
    /// </summary>
    public BonusID[] ranks;
    public double[] ranksBonusAmount;
    public double[] ranksGoldCost;
    public int[] ranksLevel;
    public string[] ranksDescription;

    /// <summary>
    /// Seconds between timed attacks. GetDPS divides damage by it, so damage 100 with attackSpeed 2
    /// gives 50 DPS.
    /// </summary>
    public float attackSpeed = 1.0f;
    /// <summary>
    /// False marks a premium hero: its purchase is saved separately, its damage comes from team
    /// DPS, and Reset leaves it unlocked.
    /// </summary>
    public bool purchased = true;
    private Vector3 growSize = new Vector3(1, 1, 1);
    private Vector3 battlePosition = new Vector3(0, 0, 0);
    /// <summary>
    /// Zeroed by SetToGrow and SetToShrink, so the first frame after either call leaves the scale
    /// unchanged.
    /// </summary>
    private float growTime;
    private bool battleDie;
    private bool battleFade;
    /// <summary>
    /// Rank read from the save in Initialize and kept in step by SetRankNumber; it reads 0 until
    /// Initialize runs.
    /// </summary>
    private int cachedRankNumber;
    private bool tiny;
    public AchievementID levelAchievement;

    public double GetRankGoldCost(int rank)
    {
        return ranksGoldCost[rank];
    }

    public int GetRankLevelRequirement(int rank)
    {
        return ranksLevel[rank];
    }

    public double GetBonusAmount(BonusID newBonusID)
    {
        return GetRankBonusAmount(newBonusID);
    }

    /// <summary>
    /// Sums the amounts of every rank up to and including the saved rank whose bonus kind matches.
    /// With a saved rank of 2, ranks [A, B, A] and amounts [5, 10, 20], bonus A gives 25 and B
    /// gives 10.
    /// </summary>
    public double GetRankBonusAmount(BonusID newBonusID)
    {
        double amount = 0;

        for (int Loop = 0; Loop < ranks.Length; Loop++)
        {
            // Rank 0 is always included, so a bonus in ranks[0] applies from the start. The saved
            // rank is read, since the bonus is asked of the hero list whose rank cache is never loaded.
            if(GetSaveManager().GetSaveData(entityID.ToString() + "Rank") >= Loop)
            {
                if(ranks[Loop] == newBonusID)
                {
                    amount += ranksBonusAmount[Loop];
                }
            }
        }

        return amount;
    }

    public bool CanRankUp()
    {
        // Three checks in order: a next rank exists, level + 1 reaches its level requirement, and
        // gold covers its cost. Saved level 9 meets a requirement of 10, using the same plus one
        // that CheckLevelAchievement and GetDamage apply to the saved level.
        if ((GetRankNumber() + 1) < ranks.Length)
        {
            if ((GetLevel() + 1) >= GetRankLevelRequirement(GetRankNumber() + 1))
            {
                if (GetGameManager().GetGold() >= GetRankGoldCost(GetRankNumber() + 1))
                {
                    return true;
                }
            }
        }

        return false;
    }

    public string GetAllRankDescription()
    {
        string description = string.Empty;
        int rankNumber = GetRankNumber();

        // The loop starts at 1, so the starting rank's text is never listed. Ranks already reached
        // are wrapped in a green rich-text color tag, and a newline separates entries, with none
        // after the last.
        for (int Loop = 1; Loop < ranksDescription.Length; Loop++)
        {
            if(Loop <= rankNumber)
            {
                description += "<color=#3BFF85FF>"; // green if rank is unlocked
                description += ranksDescription[Loop];
                description += "</color>";
            }
            else
            description += ranksDescription[Loop];

            if((Loop + 1) != ranksDescription.Length)
            {
                description += "\n";
            }
        }

        return description;
    }

    public string GetRankDescription(int rankOffset)
    {
        // An offset from the current rank, e.g. 1 for the next rank's description.
        return ranksDescription[GetRankNumber()+rankOffset];
    }

    public void SetRankNumber(int amount)
    {
        // Save and cache are written together, so GetRankNumber agrees with the saved rank that
        // GetRankBonusAmount reads.
        GetSaveManager().SaveData(entityID.ToString() + "Rank", amount);
        cachedRankNumber = amount;
    }

    public int GetRankNumber()
    {
        return cachedRankNumber;
    }

    public string GetPlayerDesc()
    {
        return desc;
    }

    public string GetPlayerClass()
    {
        return playerClass;
    }

    public void Reset()
    {
        // Level returns to 0 for every hero, but only regular heroes lose their unlock; premium
        // heroes stay unlocked.
        SetLevel(0);

        if (purchased == true)
        {
            GetSaveManager().SaveData(entityID.ToString() + "Unlocked", 0);
        }
    }

    public void TurnOnWeaponEmitters()
    {
        if (weaponEmitter != null)
        {
            weaponEmitter.Play();
        }
    }

    public void TurnOffWeaponEmitters()
    {
        if (weaponEmitter != null)
        {
            weaponEmitter.Stop();
        }
    }

    public IEnumerator StartAttackIEnumerator()
    {
        // A random delay of 0 to 1 seconds staggers the first attack, so the heroes do not all
        // swing in step.
        yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 1f));
        StartCoroutine(AttackIEnumerator());
    }

    public IEnumerator AttackIEnumerator()
    {
        // Every pass waits attackSpeed. In a battle the hero swings only while the battle is not
        // over; outside a battle only heroes that are neither main nor battlers hit the enemy. The
        // loop restarts itself as a new coroutine and runs until coroutines are stopped, as
        // OnDisable does.
        yield return new WaitForSeconds(attackSpeed);

        if(GetLevelManager().Battling() == true)
        {
            if(GetLevelManager().IsBattleOver() == false)
            {
                BattleAttack();
            }
        }
        else if(IsMain() == false & battler == false)
        {
            AttackEnemy();
        }

        StartCoroutine(AttackIEnumerator());
    }

    public void PurchasePlayer()
    {
        // Only premium heroes record a purchase; regular ones always count as purchased in
        // IsPlayerPurchased.
        if(purchased == false)
        {
            GetSaveManager().SaveData(entityID.ToString() + "Purchased", 1);
        }
    }

    public bool IsPlayerPurchased()
    {
        if(purchased == false)
        {
            if(GetSaveManager().GetSaveData(entityID.ToString() + "Purchased") == 0)
            {
                return false;
            }
        }

        return true;
    }

    public double GetDPS()
    {
        return GetDamage() / attackSpeed;
    }

    public int GetEntityNumber()
    {
        return entityNumber;
    }

    public bool IsMain()
    {
        if(entityNumber == 1)
        {
            return true;
        }

        return false;
    }

    public void AttackEnemy()
    {
        // Heroes away from the main location never deal damage here.
        if (IsMainLocation() == false)
        {
            return;
        }

        // Indestructible bosses and game events cannot be attacked; with no enemy the swing still
        // plays.
        if (GetEntityManager().GetFirstActiveEnemy() != null && GetEntityManager().GetFirstActiveEnemy().indestructable == true)
        {
            if (GetEntityManager().GetFirstActiveEnemy().IsBoss() == true)
            {
                return;
            }

            if (GetEntityManager().GetFirstActiveEnemy().IsGameEvent() == true)
            {
                return;
            }
        }

        if (IsMain() == true)
        {
            GetSoundManager().PlayTapSound();
            GetLevelManager().RegisterATap();

            // Each attack by the main hero raises the tutorial value by one until it reaches 5;
            // after that it is left alone.
            if (GetSaveManager().GetSaveData("Tutorial") < 5)
            {
                GetSaveManager().SaveData("Tutorial", GetSaveManager().GetSaveData("Tutorial") + 1);
            }

            if (InVillainMode() == true)
            {
                Research sheep = GetResearchManager().FindResearchByID(ResearchID.EvilCursesSheep);

                if (GetEntityManager().GetFirstActiveEnemy() != null && GetEntityManager().GetFirstActiveEnemy().IsBoss() == false)
                {
                    if (sheep.IsUnlocked() == true)
                    {
                        // The curse chance is in percent, raised by the curse and sheep bonuses
                        // read as fractions. Effect 10 with bonuses 50 and 20 gives 10 × 1.7 = 17,
                        // and Random.Range over the ints 0 to 99 makes that a 17% chance. Bosses
                        // are never turned into sheep.
                        if (UnityEngine.Random.Range(0, 100) < sheep.GetEffectValue(false) * (1 + (GetLevelManager().GetBonus(BonusID.BonusChanceOfCurses) / 100) + (GetLevelManager().GetBonus(BonusID.BonusChanceOfSheep) / 100)))
                        {
                            GetEntityManager().GetFirstActiveEnemy().BecomeSheep();
                        }
                    }
                }

                Research poison = GetResearchManager().FindResearchByID(ResearchID.EvilCursesPoison);

                if (poison.IsUnlocked() == true && GetEntityManager().GetFirstActiveEnemy() != null)
                {
                    if (UnityEngine.Random.Range(0, 100) < poison.GetEffectValue(false) * (1 + (GetLevelManager().GetBonus(BonusID.BonusChanceOfCurses) / 100)))
                    {
                        // Poison damage is twice the total DPS for the villain side, raised by the
                        // poison damage bonus in percent.
                        GetEntityManager().GetFirstActiveEnemy().PoisonEnemy(6, GetEntityManager().GetTotalDPS(true) * 2 * (1 + (GetLevelManager().GetBonus(BonusID.BonusPoisonDamage) / 100)));
                    }
                }

                Research freeze = GetResearchManager().FindResearchByID(ResearchID.EvilCursesFreeze);

                if (freeze.IsUnlocked() == true && GetEntityManager().GetFirstActiveEnemy() != null)
                {
                    if (UnityEngine.Random.Range(0, 100) < freeze.GetEffectValue(false) * (1 + (GetLevelManager().GetBonus(BonusID.BonusChanceOfCurses) / 100)))
                    {
                        GetEntityManager().GetFirstActiveEnemy().SetFrozen(false);
                    }
                }
            }
        }
        else
        {
            GetSoundManager().PlayAttackSound(weaponType);
        }

        animator.SetTrigger("TriggerCombatAction");
        double damage = GetDamage();
        
        // The single & evaluates both checks. The quick attack animation plays only for the main
        // hero while the auto tap spell is active.
        if(GetSpellManager().IsSpellActive(ResearchID.EvilSpellAutoTap) == true & IsMain() == true)
        {
            animator.SetTrigger("TriggerQuickAttack");
        }
        else
        animator.SetTrigger("TriggerAttack");
        
        bool criticalHit = IsCriticalHit();

        // A critical hit multiplies damage by 10 before the enemy bonuses below, so the floating
        // text shows the value before boss, orc or farmer bonuses are applied.
        if(criticalHit == true)
        {
            damage *= 10;
            Transform criticalText = Instantiate(GetUIManager().criticalText.transform, transform.position + new Vector3(0, 0.4f, 0), Quaternion.identity);
            criticalText.GetComponent<CriticalText>().Initialize(damage);
        }

        EnemyEntity enemyEntity = GetEntityManager().GetFirstActiveEnemy();

        if (enemyEntity != null)
        {
            if (enemyEntity.IsBoss() == true)
            {
                // Against bosses the main hero stacks the boss tap bonus and the general boss
                // bonus: bonuses of 50 and 20 turn 100 damage into 100 × 1.5 × 1.2 = 180.
                if (IsMain() == true)
                {
                    damage *= 1 + (GetLevelManager().GetBonus(BonusID.BossTapDamage) / 100);
                }

                damage *= 1 + (GetLevelManager().GetBonus(BonusID.BonusBossDamage) / 100);
            }

            if (enemyEntity.race == CreatureRace.Orc)
            {
                damage *= 1 + (GetLevelManager().GetBonus(BonusID.BonusDamageToOrcs) / 100);
            }

            if (enemyEntity.role == CreatureRole.Farmer)
            {
                damage *= 1 + (GetLevelManager().GetBonus(BonusID.BonusDamageToFarmers) / 100);
            }

            enemyEntity.DamageEntity(damage, criticalHit);
        }
    }

    #region Critical Hits
    private bool IsCriticalHit()
    {
        // The base chance is 1 in 100, scaled by the critical bonus in percent. A bonus of 100
        // gives 2, so the roll of 0 to 99 must be below 2.
        if (UnityEngine.Random.Range(0, 100) < 1 * (1 + (GetLevelManager().GetBonus(BonusID.BonusCriticalChance) / 100))) // 1% chance of critical hit.
        {
            return true;
        }

        return false;
    }
    #endregion

    public void InitializeForBattle(int newEntityNumber)
    {
        battler = true;
        animator.SetInteger("WeaponType", (int)weaponType);

        // Facing comes from IsEvil, but the offset direction below comes from the evil field.
        if (IsEvil() == true)
        {
            transform.eulerAngles = new Vector3(0, 180, 0);
        }
        else
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
        }

        float positionValue = 1.7f;

        if(evil == true)
        {
            positionValue = -1.7f;
        }

        // Battlers are spread over three columns 0.4 apart. Good hero 5 gives 5 % 3 = 2 and an
        // offset of 1.7 + 0.8 = 2.5 to the right; evil heroes mirror this to the left.
        float modifyByValue = newEntityNumber % 3;

        if(evil == true)
        {
            positionValue -= (modifyByValue * 0.4f);
        }
        else
        {
            positionValue += (modifyByValue * 0.4f);
        }

        // The target is relative to where the hero stands at this call, and BattleCharge moves the
        // hero toward it.
        battlePosition = transform.position + new Vector3(positionValue, 0, 0);
    }

    void Update()
    {
        // Battlers fade and charge, and every other hero eases its scale toward growSize. growTime
        // is assigned after the lerp, so each frame uses the previous frame's delta time as the
        // factor.
        if(battler == true)
        {
            Fade();
            BattleCharge();
        }
        else
        {
            transform.localScale = Vector3.Lerp(transform.localScale, this.growSize, growTime);
            growTime = Time.deltaTime;
        }
    }

    /// <summary>
    /// Only decides the targets that later SetToGrow and SetToShrink calls pick; it does not
    /// rescale the hero by itself.
    /// </summary>
    public void SetTiny(bool state)
    {
        tiny = state;
    }

    public void SetToGrow()
    {
        // Growing doubles the resting size: tiny heroes go from 0.5 to 1 and others from 1 to 2.
        // SetToShrink returns to the resting size.
        if (tiny == true)
        {
            growSize = new Vector3(1, 1, 1);
        }
        else
        {
            growSize = new Vector3(2, 2, 2);
        }

        growTime = 0;
    }

    public void SetToShrink()
    {
        if (tiny == true)
        {
            growSize = new Vector3(0.5f, 0.5f, 0.5f);
        }
        else
        {
            growSize = new Vector3(1, 1, 1);
        }

        growTime = 0;
    }

    private void Fade()
    {
        // battleFade is set by DeathIEnumerator 3 to 5 seconds after a battle death.
        if (battleFade == true)
        {
            if (GetSkeleton() != null)
            {
                GetSkeleton().Fade();
            }
        }
    }

    private void BattleCharge()
    {
        // While charging and before the battle starts, a living battler closes a delta-time
        // fraction of the gap to battlePosition each frame, so it slows as it nears it.
        if (GetLevelManager().IsCharging() == true)
        {
            if (GetLevelManager().Battling() == false)
            {
                if (battleDie == false)
                {
                    animator.SetFloat("VelocityX", 3);
                    transform.position = Vector3.Lerp(transform.position, this.battlePosition, Time.deltaTime * 1.0f);
                }
            }
        }
    }

    public void StopCharge()
    {
        if (battleDie == false)
        {
            animator.SetFloat("VelocityX", 0);
        }
    }

    public void BattleDie()
    {
        // Health 0 with the hurt trigger plays the death, and battleDie then blocks later
        // charging, stop calls and swings.
        battleDie = true;
        animator.SetInteger("Health", 0);
        animator.SetTrigger("TriggerHurt");
        StartCoroutine(DeathIEnumerator());
    }

    private IEnumerator DeathIEnumerator()
    {
        yield return new WaitForSeconds(3 + UnityEngine.Random.Range(0f, 2f));
        battleFade = true;
    }

    public void BattleAttack()
    {
        if (battleDie == false)
        {
            GetSoundManager().PlayAttackSound(weaponType);
            animator.SetTrigger("TriggerCombatAction");
            animator.SetTrigger("TriggerQuickAttack");
        }
    }

    public void Initialize(int newEntityNumber)
    {
        entityNumber = newEntityNumber;
        animator.SetInteger("WeaponType", (int)weaponType);

        // Heroes face yaw 0 at the main location and 180 elsewhere; villain mode swaps the two.
        if (IsMainLocation() == true)
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            transform.eulerAngles = new Vector3(0, 180, 0);
        }

        if(InVillainMode() == true)
        {
            if (IsMainLocation() == true)
            {
                transform.eulerAngles = new Vector3(0, 180, 0);
            }
            else
            {
                transform.eulerAngles = new Vector3(0, 0, 0);
            }
        }

        // With the tiny cheat active, the starting target scale is 0.5.
        if(GetCheatManager().GetCheatByID(CheatID.CheatTiny).IsCheatActive() == true)
        {
            growSize = new Vector3(0.5f, 0.5f, 0.5f);
        }

        CheckLevelAchievement();

        // Loads the rank cache that GetRankNumber, CanRankUp and the rank descriptions use.
        cachedRankNumber = GetSaveManager().GetSaveData(entityID.ToString() + "Rank");
        UpdatePlayer();
    }

    void OnEnable()
    {
        // Removing the handler before adding it keeps a single Moving subscription however often
        // the hero is enabled. Stopping coroutines first keeps only one attack loop running.
        GameManager.gameManager.levelManager.moving -= Moving;
        GameManager.gameManager.levelManager.moving += Moving;
        StopAllCoroutines();
        StartCoroutine(StartAttackIEnumerator());
    }

    void OnDisable()
    {
        GameManager.gameManager.levelManager.moving -= Moving;
        StopAllCoroutines();
    }

    void OnDestroy()
    {
        StopAllCoroutines();
        GameManager.gameManager.levelManager.moving -= Moving;
    }

    public void UpdatePlayer()
    {
        Moving();

        // Away from the main location only the main hero stays visible; elsewhere visibility
        // follows the saved unlock flag.
        if (IsMainLocation() == false & IsMain() == false)
        {
            if (gameObject.activeSelf == true)
            {
                gameObject.SetActive(false);
            }

            return;
        }

        if (IsUnlocked())
        {
            if(gameObject.activeSelf == false)
            gameObject.SetActive(true);
        }
        else
        {
            if (gameObject.activeSelf == true)
            {
                gameObject.SetActive(false);
            }
        }
    }

    public double GetDPSModifierForPremium()
    {
        // Premium damage is the team DPS without purchases times (50 + level) / 100; at saved
        // level 10 that is 60% of it.
        return GetEntityManager().GetTotalDPSWithoutPurchase(InVillainMode()) * ((50 + GetLevel()) / 100f);
    }

    public override void Moving()
    {
        if (GetLevelManager().IsMoving() == true)
        {
            // Guarded because this runs both from the moving event and from UpdatePlayer, possibly
            // before the animator is ready.
            if (animator != null)
            {
                if (animator.isInitialized == true)
                {
                    animator.SetFloat("VelocityX", 3);
                }
            }
        }
        else
        {
            if (animator != null)
            {
                if (animator.isInitialized == true)
                {
                    animator.SetFloat("VelocityX", 0);
                }
            }
        }
    }

    public bool IsUnlocked()
    {
        if (GetSaveManager().GetSaveData(entityID.ToString() + "Unlocked") == 1)
        {
            return true;
        }

        return false;
    }

    public void Unlock(bool withGems)
    {
        // A gem unlock shows a notice when gems are short, while a gold unlock returns silently
        // when gold is short. Either payment leads to the same post checks.
        if(withGems == true)
        {
            if(GetGameManager().GetGems() >= gemCost)
            {
                GetGameManager().AddGems(gemCost * -1);
                GetFlurryManager().LogGem("TempUnlock" + entityID);
            }
            else
            {
                GetUIManager().ShowNotification(NotificationUI.notEnoughGems, 0, false);
                return;
            }
        }
        else if(GetGameManager().GetGold() >= GetUnlockCost())
        {
            GetGameManager().AddGold(GetUnlockCost() * -1);
        }
        else
        return;

        UnlockPostChecks();

        if (IsMainLocation() == true)
        {
            GetEntityManager().PositionMascot(InVillainMode());
        }
    }

    public void UnlockPostChecks()
    {
        // Public so an unlock can also be granted without payment. It saves the flag, refreshes
        // visibility and the entity list, and at the main location queues both unlock messages and
        // replaces any running conversation with the unlock one.
        GetSaveManager().SaveData(entityID.ToString() + "Unlocked", 1);

        if (purchased == false)
        {
            GetUIManager().coreUI.heroUI.ChangePageNumber(1);
        }

        UpdatePlayer();
        GetEntityManager().PlayersUpdated();

        if (IsMainLocation() == true)
        {
            GetMessageManager().RequestNewMessage(unlockMessage1);
            GetMessageManager().RequestNewMessage(unlockMessage2);
            GetConversationManager().FinishConversation();

            if (unlockConversation != null)
            {
                GetConversationManager().StartUnlockConversation(unlockConversation);
            }
        }

        GetUIManager().coreUI.SetButtons();
    }

    public void Upgrade()
    {
        // Gold must cover the whole cost; otherwise nothing is deducted and the level stays.
        if (GetGameManager().GetGold() >= GetUpgradeCost())
        {
            GetGameManager().AddGold(GetUpgradeCost() * -1);
            SetLevel(GetLevel() + 1);
        }
    }

    public int GetLevel()
    {
        return GetSaveManager().GetSaveData(entityID.ToString() + "Level");
    }

    public void SetLevel(int amount)
    {
        GetSaveManager().SaveData(entityID.ToString() + "Level", amount);
        CheckLevelAchievement();
    }

    public void CheckLevelAchievement()
    {
        // The hero's own achievement gets level + 1, while the team totals sum saved levels
        // without the plus one: good heroes at 4, 0 and 2 give 6.
        GetAchievementManager().CompleteAchievement(levelAchievement, GetLevel() + 1);
        GetAchievementManager().CompleteAchievement(AchievementID.AchievementGoodTotal, GetEntityManager().goodPlayers.Sum(player => player.GetLevel()));
        GetAchievementManager().CompleteAchievement(AchievementID.AchievementEvilTotal, GetEntityManager().evilPlayers.Sum(player => player.GetLevel()));
    }

    public double GetDamage()
    {
        if (purchased == false)
        {
            // Premium heroes return here, skipping the base damage formula and every bonus below.
            return GetDPSModifierForPremium();
        }

        // Damage grows per level with factor 1.23 through GetModifier. The swap and prestige
        // bonuses then add as fractions: 0.1 and 0.4 give a factor of 1.5.
        double damage = baseDamage * GetModifier(GetLevel() + 1, 1.23f) * (1 + (GetGameManager().GetSwapModifier() + GetGameManager().GetPrestigeDPSBonus()));

        if (IsMain() == true)
        {
            double mainPlayerOriginalDamage = GetEntityManager().GetTotalDPS(InVillainMode());
            // The main hero adds 1/25 of team DPS plus 1/2500 of it per level: team DPS 10,000 at
            // saved level 4 adds 400 + 16 = 416.
            damage += mainPlayerOriginalDamage / 25 + ((mainPlayerOriginalDamage / 2500) * GetLevel());
        }

        if (IsMain() == true)
        {
            damage *= (1 + (GetLevelManager().GetBonus(BonusID.BonusTapDamage) / 100));

            if(GetSpellManager().IsSpellActive(ResearchID.EvilSpellGiant) == true)
            {
                // The giant spell adds the team DPS once more after the tap bonus, so that part is
                // not scaled by it.
                damage += (GetEntityManager().GetTotalDPS(InVillainMode()) * 1);
            }
        }
        else
        {
            // The DPS bonus in percent and the quest boost as a fraction add together. Race,
            // gender and class bonuses then multiply one after another, and the video boost
            // multiplies by 1.5 last.
            damage *= 1 + ((GetLevelManager().GetBonus(BonusID.BonusDPS) / 100) + GetQuestManager().GetQuestDPSBoost());

            if (race == CreatureRace.Goblin)
            {
                damage *= (1 + (GetLevelManager().GetBonus(BonusID.BonusGoblinDamage) / 100));
            }

            if (race == CreatureRace.Orc)
            {
                damage *= (1 + (GetLevelManager().GetBonus(BonusID.BonusOrcDamage) / 100));
            }

            if (race == CreatureRace.Undead)
            {
                damage *= (1 + (GetLevelManager().GetBonus(BonusID.BonusUndeadDamage) / 100));
            }

            if (gender == CreatureGender.Female)
            {
                damage *= (1 + (GetLevelManager().GetBonus(BonusID.BonusGirlPower) / 100));
            }

            if (gender == CreatureGender.Male)
            {
                damage *= (1 + (GetLevelManager().GetBonus(BonusID.BonusBoyPower) / 100));
            }

            if (creatureClass == CreatureClass.Melee)
            {
                damage *= (1 + (GetLevelManager().GetBonus(BonusID.BonusMelee) / 100));
            }

            if (creatureClass == CreatureClass.Ranged)
            {
                damage *= (1 + (GetLevelManager().GetBonus(BonusID.BonusRanger) / 100));
            }

            if (creatureClass == CreatureClass.Magic)
            {
                damage *= (1 + (GetLevelManager().GetBonus(BonusID.BonusMagic) / 100));
            }

            if(GetAdvertManager().IsVideoDPSBoostActive() == true)
            {
                damage *= 1.5f;
            }
        }

        return damage;
    }

    public double GetUpgradeCost()
    {
        if (IsMain() == true)
        {
            // The cost is half the unlock cost, grown per level with factor 1.28 for the main hero
            // and 1.30 for the others.
            return (baseUnlockCost / 2) * GetModifier(GetLevel() + 1, 1.28f);
        }
        else
        {
            return (baseUnlockCost / 2) * GetModifier(GetLevel() + 1, 1.30f);
        }
    }

    public double GetUnlockCost()
    {
        return baseUnlockCost;
    }

    public double GetCost()
    {
        // Locked heroes show their unlock cost, and unlocked ones the cost of the next upgrade.
        if (IsUnlocked())
        {
            return GetUpgradeCost();
        }
        else
        {
            return GetUnlockCost();
        }
    }
}
