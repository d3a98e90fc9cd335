/*
 * Controls one enemy in a side-scrolling run. Initialize picks its look (a boss, a tower, a game
 * event or a skin filtered by distance), sets its health and, for ordinary enemies, a health bar
 * on the head. A coroutine that restarts itself plays attack animations every second. DamageEntity
 * scales damage by level modes and freeze state and calls Dead when health reaches zero; Dead
 * updates kill counters and quests and spawns coins and boss points. Freeze, poison and sheep
 * effects set fields that AttackIEnumerator, DamageEntity and LateUpdate read, and LateUpdate
 * moves the enemy each frame toward its slot or, once a dead game event is ghosted, off screen.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 0 means no id: GetEnemySkinBasedOnDistance picks a random skin for it.
/// </summary>
public enum EnemyID { None, Goblin, Orc, Zombie, Farmer, Guard, QuestGiver, Tower }

public class EnemyEntity : GameEntity
{
    /// <summary>
    /// Copied from the chosen skin in Initialize's default branch, and compared as an int with the
    /// quest kill target in CheckToProgressQuest.
    /// </summary>
    public EnemyID enemyID;
    /// <summary>
    /// While true, DamageEntity ignores all damage. Initialize sets it when start is false, and
    /// only ordinary enemies get the 0.75 second cooldown that clears it; this class never clears
    /// it for bosses or game events.
    /// </summary>
    public bool indestructable;
    /// <summary>
    /// DeadIEnumerator waits this long plus 0 to 2 extra whole seconds, then fades for 1 second;
    /// with 5, the object is destroyed 6 to 8 seconds after death.
    /// </summary>
    public float deathTime = 5f;

    /// <summary>
    /// Serves both as the id passed to the entity manager and as the x position where the enemy
    /// stops: x &lt;= entityNumber normally, x &gt;= -entityNumber in villain mode.
    /// </summary>
    private int entityNumber;
    /// <summary>
    /// Zero makes a living enemy move at the level's speed in LateUpdate.
    /// </summary>
    public float moveSpeed;
    public ProgressBar progressBar;
    public double maxHealth;
    /// <summary>
    /// Current health; DamageEntity can push it below zero.
    /// </summary>
    private double tempHealth;
    private bool dead;
    /// <summary>
    /// Set by DeadIEnumerator; LateUpdate then fades the skeleton every frame.
    /// </summary>
    private bool fade;
    private bool boss;
    private bool gameEvent;
    private bool frozen;
    private bool sheep;
    /// <summary>
    /// Set only when a game event dies; Moving keeps its walk animation and LateUpdate scrolls it
    /// away until it is destroyed.
    /// </summary>
    private bool ghosted;
    private bool tower;

    public Transform ice;

    private double poisonDamage;
    /// <summary>
    /// Above zero while a poison is running; PoisonEnemy ignores new poison until this reaches
    /// zero.
    /// </summary>
    private double poisonCount;

    public Expandable poisonMasterHolder;
    public Expandable poisonSubHolder;

    public Conversation bossConversation;

    /// <summary>
    /// Initialize and the skin lookups use goodSkins normally and evilSkins in villain mode.
    /// </summary>
    public EnemySkin[] goodSkins;
    public EnemySkin[] evilSkins;
    private bl_HUDText HUDRoot;

    /// <summary>
    /// Bosses and game events are immune, and a second call does nothing. Remaining positive health
    /// drops by a quarter, so 200 becomes 150.
    /// </summary>
    public void BecomeSheep()
    {
        if (!IsBoss() && !IsGameEvent())
        {
            if (!sheep)
            {
                ShowAboveHeadText("Sheepified", false, Color.magenta);
                sheep = true;

                if (tempHealth > 0)
                {
                    tempHealth = tempHealth * 0.75;
                }

                GetSkeleton().SwapSkeleton(GetEntityManager().sheepSkeleton);
            }
        }
    }

    public double GetTempHealth()
    {
        return tempHealth;
    }

    public bool IsGameEvent()
    {
        return gameEvent;
    }

    public bool IsBoss()
    {
        return boss;
    }

    public bool IsFrozen()
    {
        return frozen;
    }

    /// <summary>
    /// Animator speed is restored only when the enemy was frozen. Moving is called again because it
    /// leaves VelocityX unchanged while frozen, so the parameter has to catch up.
    /// </summary>
    public void SetNotFrozen()
    {
        if (frozen)
        {
            animator.speed = 1.0f;
        }
        frozen = false;
        Moving();
        if (ice != null)
        {
            ice.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A long freeze has no timer and lasts until SetNotFrozen is called elsewhere; a short one
    /// ends after five seconds. Either one cancels an earlier short freeze's timer.
    /// </summary>
    public void SetFrozen(bool longFreeze)
    {
        // Only a coroutine started by its string name can be stopped by name, so the timer below
        // has to be started with the string form as well.
        StopCoroutine("UnFreezeIEnumerator");
        frozen = true;
        animator.speed = 0.0f;
        if (ice != null)
        {
            ice.gameObject.SetActive(true);
        }
        if (!longFreeze)
        {
            StartCoroutine("UnFreezeIEnumerator");
        }
    }

    public IEnumerator UnFreezeIEnumerator()
    {
        yield return new WaitForSeconds(5f);
        SetNotFrozen();
    }

    /// <summary>
    /// Removing the handler before adding it keeps one subscription each, even after OnAwake's
    /// subscription or after repeated enable calls.
    /// </summary>
    void OnEnable()
    {
        GameManager.gameManager.refreshGame -= DestroyIfDead;
        GameManager.gameManager.refreshGame += DestroyIfDead;
        GameManager.gameManager.levelManager.moving -= Moving;
        GameManager.gameManager.levelManager.moving += Moving;
    }

    void OnDisable()
    {
        GameManager.gameManager.refreshGame -= DestroyIfDead;
        GameManager.gameManager.levelManager.moving -= Moving;
    }

    /// <summary>
    /// OnEnable, which follows, removes this refreshGame subscription before adding its own.
    /// </summary>
    public override void OnAwake()
    {
        GetGameManager().refreshGame += DestroyIfDead;

        HUDRoot = bl_UHTUtils.GetHUDText;
        // The random 0 to 1 second delay in StartAttackIEnumerator keeps enemies spawned together
        // from attacking in step.
        StartCoroutine(StartAttackIEnumerator());
    }

    public IEnumerator StartAttackIEnumerator()
    {
        yield return new WaitForSeconds(Random.Range(0f, 1f));
        StartCoroutine(AttackIEnumerator());
    }

    public void PoisonEnemy(int newPoisonCount, double newPoisonDamage)
    {
        if (poisonCount <= 0)
        {
            ShowAboveHeadText("Poisoned", false, Color.cyan);
            poisonCount = newPoisonCount;
            poisonDamage = newPoisonDamage;
            // The master holder stays expanded for the whole poison and shrinks on the last tick
            // or in Dead.
            poisonMasterHolder.Expand();
            StartCoroutine(PoisonIEnumerator());
        }
    }

    /// <summary>
    /// Each tick waits one second and then damages through DamageEntity, so mode and freeze
    /// multipliers apply and indestructable blocks it. A count of 3 deals three ticks over three
    /// seconds.
    /// </summary>
    public IEnumerator PoisonIEnumerator()
    {
        yield return new WaitForSeconds(1f);
        if (poisonCount > 0)
        {
            poisonCount -= 1;
            DamageEntity(poisonDamage, false);
            poisonSubHolder.ExpandAndShrink();
            if (poisonCount > 0)
            {
                StartCoroutine(PoisonIEnumerator());
            }
            else
            {
                poisonMasterHolder.Shrink();
            }
        }
    }

    /// <summary>
    /// Runs once a second for the object's whole life, because it starts itself again whether or
    /// not it attacked; StopAllCoroutines or destroying the object ends it.
    /// </summary>
    public IEnumerator AttackIEnumerator()
    {
        bool boo = true;
        yield return new WaitForSeconds(1f);
        if (!IsGameEvent() && !GetLevelManager().IsMoving() && !IsDead() && !IsFrozen())
        {
            // This test fails only for an entity that is both a boss and indestructable, so such a
            // boss plays no attack animation.
            if (IsBoss() != boo || indestructable != boo)
            {
                animator.SetTrigger("TriggerCombatAction");
                animator.SetTrigger("TriggerQuickAttack");
            }
        }
        StartCoroutine(AttackIEnumerator());
    }

    public void SetEntityNumber(int newEntityNumber)
    {
        entityNumber = newEntityNumber;
    }

    void OnDestroy()
    {
        GameManager.gameManager.levelManager.moving -= Moving;
        GetGameManager().refreshGame -= DestroyIfDead;
    }

    /// <summary>
    /// Runs on each refreshGame event, so dead enemies are removed at once instead of waiting for
    /// DeadIEnumerator.
    /// </summary>
    void DestroyIfDead()
    {
        if (IsDead())
        {
            StopAllCoroutines();
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// While frozen, VelocityX stays as it was because the animator is paused. A ghosted entity
    /// always walks; any other entity walks only while the level moves.
    /// </summary>
    public override void Moving()
    {
        if (IsFrozen())
        {

        }
        else if (ghosted)
        {
            animator.SetFloat("VelocityX", 3f);
        }
        else if (GetLevelManager().IsMoving())
        {
            animator.SetFloat("VelocityX", 3f);
        }
        else
        {
            animator.SetFloat("VelocityX", 0.0f);
        }
    }

    public virtual void SetMaxHealth()
    {
        maxHealth = GetGameManager().GenerateEnemyMaxHealth();
    }

    public double GetMaxHealth()
    {
        return maxHealth;
    }

    /// <summary>
    /// Returns the first skin in the current mode's array with a matching id, or null if none
    /// matches.
    /// </summary>
    public EnemySkin GetEnemySkinBasedOnID(EnemyID enemyID)
    {
        EnemySkin[] enemySkinsToUse = goodSkins;
        if (InVillainMode())
        {
            enemySkinsToUse = evilSkins;
        }

        for (int i = 0; i < enemySkinsToUse.Length; i++)
        {
            if (enemyID == enemySkinsToUse[i].enemyID)
            {
                return enemySkinsToUse[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Keeps the skins whose skeleton minDistance is at or below the current distance. A nonzero id
    /// returns the matching kept skin, and anything else gives a random kept skin. With distance
    /// 150 and minimum distances of 0, 100 and 300, asking for the third skin returns one of the
    /// first two at random. At least one skin has to qualify for the random pick to have an
    /// element.
    /// </summary>
    public EnemySkin GetEnemySkinBasedOnDistance(int newEnemyID)
    {
        System.Collections.Generic.List<EnemySkin> possibleEnemySkins = new System.Collections.Generic.List<EnemySkin>();
        double distance = GetGameManager().GetDistance();

        EnemySkin[] enemySkinsToUse = goodSkins;
        if (InVillainMode())
        {
            enemySkinsToUse = evilSkins;
        }

        for (int i = 0; i < enemySkinsToUse.Length; i++)
        {
            if (distance >= enemySkinsToUse[i].GetSkeleton().minDistance)
            {
                possibleEnemySkins.Add(enemySkinsToUse[i]);
            }
        }

        if (newEnemyID != 0)
        {
            for (int i = 0; i < possibleEnemySkins.Count; i++)
            {
                if ((int)possibleEnemySkins[i].enemyID == newEnemyID)
                {
                    return possibleEnemySkins[i];
                }
            }
        }

        return possibleEnemySkins[Random.Range(0, possibleEnemySkins.Count)];
    }

    /// <summary>
    /// The skeleton is swapped before the health bar is made because the bar is parented to its
    /// head, and SetMaxHealth has to run before tempHealth copies it.
    /// </summary>
    public void Initialize(int newEntityNumber, bool start, int newEnemyID)
    {
        SetEntityNumber(newEntityNumber);

        // Turned 180 degrees, local right points toward lower x, so LateUpdate moves normal
        // enemies left; in villain mode they are not turned and move toward higher x.
        transform.eulerAngles = new Vector3(0f, 180f, 0f);
        if (InVillainMode())
        {
            transform.eulerAngles = new Vector3(0f, 0f, 0f);
        }

        // The boss index is (next boss distance - 1) / 100 in integer math: 250 gives index 2.
        // Past the end of the array the random boss is kept, and bossConversation is left unset.
        if (GetComponent<BossEntity>() != null)
        {
            boss = true;
            PlayerEntity[] possibleBosses = GetEntityManager().goodBosses;
            if (InVillainMode())
            {
                possibleBosses = GetEntityManager().evilBosses;
            }
            PlayerEntity bossToUse = possibleBosses[Random.Range(0, possibleBosses.Length)];
            if ((GetEntityManager().GetNextBossDistance() - 1) / 100 < possibleBosses.Length)
            {
                bossToUse = possibleBosses[(GetEntityManager().GetNextBossDistance() - 1) / 100];
                bossConversation = bossToUse.bossConversation;
            }
            entityName = bossToUse.entityName;
            GetSkeleton().SwapSkeleton(bossToUse.GetSkeleton());
        }
        else if (GetComponent<TowerEntity>() != null)
        {
            // A tower counts as a game event, but it keeps its own skeleton and leaves enemyID
            // unset.
            gameEvent = true;
            tower = true;
        }
        else if (GetComponent<GameEvent>() != null)
        {
            gameEvent = true;
            GetSkeleton().SwapSkeleton(GetEnemySkinBasedOnDistance(newEnemyID).GetSkeleton());
        }
        else
        {
            EnemySkin enemyToUse = GetEnemySkinBasedOnDistance(newEnemyID);
            GetSkeleton().SwapSkeleton(enemyToUse.GetSkeleton());
            enemyID = enemyToUse.enemyID;
            gender = enemyToUse.gender;
            role = enemyToUse.role;
            race = enemyToUse.race;
        }

        if (GetSkeleton() != null)
        {
            if (GetSkeleton().head.transform != null)
            {
                if (!IsBoss() && !IsGameEvent())
                {
                    // Only ordinary enemies get a bar. It is placed 0.8 units above the enemy and
                    // parented to the head so it follows the animation.
                    Transform healthBarInstance = Instantiate(GetEntityManager().enemyHealthBar.transform, transform.position + new Vector3(0f, 0.8f, 0f), Quaternion.identity);
                    healthBarInstance.SetParent(GetSkeleton().head.transform);
                    progressBar = healthBarInstance.GetComponent<ProgressBar>();
                }
            }
        }

        Moving();

        SetMaxHealth();
        tempHealth = GetMaxHealth();

        SetNotFrozen();

        if (progressBar != null)
        {
            progressBar.UpdateProgressBar((float)tempHealth, (float)GetMaxHealth());
        }

        // When start is false the enemy spawns indestructable; see the indestructable field.
        if (!start)
        {
            indestructable = true;
            if (!IsBoss() && !IsGameEvent())
            {
                StartCoroutine(InvunerabilityCooldown());
            }
        }
    }

    IEnumerator InvunerabilityCooldown()
    {
        yield return new WaitForSeconds(0.75f);
        indestructable = false;
    }

    public float GetMoveSpeed()
    {
        return moveSpeed;
    }

    public bool IsDead()
    {
        return dead;
    }

    public virtual void OnDamage() { }

    /// <summary>
    /// OnDamage runs even when the hit is ignored. Multipliers stack: triple mode x3 or else double
    /// mode x2, frozen x2 or x3 with the freeze power bonus, and doom mode x25. A hit of 10 in
    /// double mode on an enemy frozen with the bonus becomes 10 x 2 x 3 = 60. The floating text
    /// shows the scaled value, and it appears after Dead has run.
    /// </summary>
    public void DamageEntity(double newDamage, bool critical)
    {
        OnDamage();

        if (!indestructable)
        {
            if (!IsDead())
            {
                if (GetLevelManager().IsInTripleMode())
                {
                    newDamage *= 3f;
                }
                else if (GetLevelManager().IsInDoubleMode())
                {
                    newDamage *= 2f;
                }

                if (IsFrozen())
                {
                    if (GetLevelManager().GetBonus(BonusID.BonusFreezePower) > 0)
                    {
                        newDamage *= 3f;
                    }
                    else
                    {
                        newDamage *= 2f;
                    }
                }

                if (GetLevelManager().DoomMode())
                {
                    newDamage *= 25f;
                }

                tempHealth -= newDamage;
                if (progressBar != null)
                {
                    progressBar.UpdateProgressBar((float)tempHealth, (float)GetMaxHealth());
                }
                if (tempHealth <= 0)
                {
                    Dead();
                }
                ShowAboveHeadText("-" + ConvertNumberToNiceNumber(newDamage), critical, Color.red);
            }
        }
    }

    /// <summary>
    /// The int overload of Random.Range excludes its maximum, so large text is 60 to 74 and normal
    /// text 35 to 39; the side also alternates at random.
    /// </summary>
    public void ShowAboveHeadText(string textToShow, bool makeItLarge, Color newColor)
    {
        HUDTextInfo newHUDTextBox = new HUDTextInfo(transform, textToShow);
        newHUDTextBox.Color = newColor;
        if (makeItLarge)
        {
            newHUDTextBox.Size = Random.Range(60, 75);
        }
        else
        {
            newHUDTextBox.Size = Random.Range(35, 40);
        }
        newHUDTextBox.Speed = 1000;
        newHUDTextBox.VerticalAceleration = Random.Range(-1.5f, -1f);
        newHUDTextBox.VerticalPositionOffset = Random.Range(0.35f, 0.45f);
        newHUDTextBox.VerticalFactorScale = Random.Range(1.2f, 10f);
        newHUDTextBox.Side = Random.Range(0, 2) == 1 ? bl_Guidance.Left : bl_Guidance.Right;
        newHUDTextBox.ExtraDelayTime = 0f;
        newHUDTextBox.AnimationType = bl_HUDText.TextAnimationType.PingPong;
        newHUDTextBox.FadeSpeed = 150;
        newHUDTextBox.ExtraFloatSpeed = -11;
        HUDRoot.NewText(newHUDTextBox);
    }

    public bool IsGhosted()
    {
        return ghosted;
    }

    /// <summary>
    /// Removes this entity's number from the entity manager. A game event also becomes ghosted,
    /// which makes LateUpdate scroll it away.
    /// </summary>
    public void SetDead()
    {
        dead = true;
        GetEntityManager().RemoveEnemyEntity(entityNumber);
        if (IsGameEvent())
        {
            ghosted = true;
        }
    }

    public virtual void OnDead() { }

    public void CheckToProgressQuest()
    {
        if (GetQuestManager().IsQuestActive())
        {
            if (GetQuestManager().GetQuestType() == QuestManager.killQuest)
            {
                if (GetQuestManager().GetQuestKillTarget() == (int)enemyID)
                {
                    GetQuestManager().ProgressQuest();
                }
            }
        }
    }

    /// <summary>
    /// Base gold is read before the entity is marked dead. Every enemy spawns one coin from the
    /// final loop, and a boss spawns 10 more first, so it spawns 11 coins in all at the boosted
    /// value.
    /// </summary>
    void Dead()
    {
        double baseGoldPerEnemy = GetGameManager().CalculateBaseGoldPerEnemy();
        SetDead();
        OnDead();
        if (progressBar != null)
        {
            Destroy(progressBar.gameObject);
        }
        SetNotFrozen();
        if (poisonMasterHolder != null)
        {
            poisonMasterHolder.Shrink();
        }
        animator.SetInteger("Health", 0);
        animator.SetTrigger("TriggerHurt");
        GetGameManager().SetKillCount(GetGameManager().GetKillCount() + 1);
        GetLevelManager().TrackEnemyKill();
        CheckToProgressQuest();
        if (IsBoss())
        {
            GetLevelManager().TrackBossKill();
        }
        StartCoroutine(DeadIEnumerator());
        int amountOfCoinsToSpawn = 1;
        if (IsBoss())
        {
            // The boss gold bonus is a percentage: a bonus of 50 multiplies gold by 1.5.
            baseGoldPerEnemy *= 1f + (float)(GetLevelManager().GetBonus(BonusID.BonusBossGold) / 100d);
            int offset = 0;
            // With a next boss distance of 400, offset is 2 and the 2 * offset term adds 4, before
            // the GetModifier term and the static bonus.
            offset = (GetEntityManager().GetNextBossDistance() - 200) / 100;
            int amountOfBossPointsToSpawn = (int)((1 * GetModifier(offset, 1.2f)) + (2 * offset));
            amountOfBossPointsToSpawn += (int)(GetLevelManager().GetBonus(BonusID.BonusStaticBossPoints));
            if (amountOfBossPointsToSpawn > 0)
            {
                GetLevelManager().InstantiateBossPoint(new Vector3(transform.position.x, transform.position.y + 0.5f, 0f), amountOfBossPointsToSpawn);
            }
            baseGoldPerEnemy *= 1.0f;
            for (int i = 0; i < 10; i++)
            {
                GetLevelManager().InstantiateCoin(new Vector3(transform.position.x, transform.position.y + 0.5f, 0f), baseGoldPerEnemy);
            }
        }
        else if (baseGoldPerEnemy > 10000000000000d)
        {
            baseGoldPerEnemy /= 4f;
            amountOfCoinsToSpawn = 4;
        }
        else if (baseGoldPerEnemy > 10000000)
        {
            baseGoldPerEnemy /= 3f;
            amountOfCoinsToSpawn = 3;
        }
        else if (baseGoldPerEnemy > 100)
        {
            baseGoldPerEnemy /= 2f;
            amountOfCoinsToSpawn = 2;
        }
        for (int i = 0; i < amountOfCoinsToSpawn; i++)
        {
            GetLevelManager().InstantiateCoin(new Vector3(transform.position.x, transform.position.y + 0.5f, 0f), baseGoldPerEnemy);
        }
    }

    /// <summary>
    /// The fade flag is read by LateUpdate; after one more second the object is destroyed whatever
    /// the fade has reached.
    /// </summary>
    IEnumerator DeadIEnumerator()
    {
        yield return new WaitForSeconds(deathTime + Random.Range(0, 3));
        fade = true;
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
    }

    public void Stopped()
    {
        GetEntityManager().EnemyStopped(entityNumber);
    }

    /// <summary>
    /// By default it only reports to the entity manager that this slot has stopped; subclasses can
    /// override it.
    /// </summary>
    public virtual void InRange()
    {
        Stopped();
    }

    /// <summary>
    /// A ghosted entity is destroyed past x = 15 in villain mode or x = -25 otherwise. Towers
    /// scroll only while the level moves, and other ghosted entities scroll at level speed every
    /// frame.
    /// </summary>
    void LateUpdate()
    {
        if (fade)
        {
            if (GetSkeleton() != null)
            {
                GetSkeleton().Fade();
            }
        }
        if (IsGhosted())
        {
            if (InVillainMode())
            {
                if (transform.position.x > 15f)
                {
                    Destroy(gameObject);
                }
            }
            else
            {
                if (transform.position.x < -25f)
                {
                    Destroy(gameObject);
                }
            }
            if (tower)
            {
                if (!GetLevelManager().IsMoving())
                {
                    return;
                }
            }
            transform.Translate(Vector3.right * Time.deltaTime * GetLevelManager().GetMoveSpeed());
        }
        else if (GetLevelManager().IsMoving())
        {
            // Frozen and dead enemies drift at the level's speed. A frozen one still checks its
            // slot after moving, but a dead one never calls InRange.
            if (IsFrozen())
            {
                transform.Translate(Vector3.right * Time.deltaTime * GetLevelManager().GetMoveSpeed());
                if (InVillainMode())
                {
                    if (transform.position.x >= entityNumber * -1)
                    {
                        InRange();
                        return;
                    }
                }
                else
                {
                    if (transform.position.x <= entityNumber)
                    {
                        InRange();
                        return;
                    }
                }
            }
            else if (!IsDead())
            {
                // A living enemy that reaches its slot calls InRange and does not move that frame.
                if (InVillainMode())
                {
                    if (transform.position.x >= entityNumber * -1)
                    {
                        InRange();
                        return;
                    }
                }
                else
                {
                    if (transform.position.x <= entityNumber)
                    {
                        InRange();
                        return;
                    }
                }
                // A nonzero own speed gets +2 in dash mode; a zero one falls back to the level's
                // speed.
                if (moveSpeed != 0)
                {
                    float moveSpeed = GetMoveSpeed();
                    if (GetLevelManager().DashMode())
                    {
                        moveSpeed += 2f;
                    }
                    transform.Translate(Vector3.right * Time.deltaTime * moveSpeed);
                }
                else
                {
                    transform.Translate(Vector3.right * Time.deltaTime * GetLevelManager().GetMoveSpeed());
                }
            }
            else
            {
                transform.Translate(Vector3.right * Time.deltaTime * GetLevelManager().GetMoveSpeed());
            }
        }
    }
}
