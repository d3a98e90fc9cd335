/*
 * Holds the research arrays for each location and side, merges them into allResearch, and runs the
 * game's one-second timers. Initialize has to run first. It fills allResearch, which
 * FindResearchByID, the offline adjustment and the research tick read. It also starts coroutines
 * that each restart themselves after their wait: research timers, mine countdowns persisted
 * through SaveManager, and archer, potion, catapult and cannon attacks that spawn projectiles at
 * the first active enemy. Page lookups pick the good or evil array of a location pair by villain
 * mode, while bonuses sum over all six arrays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResearchManager : GameClass {
    
    public delegate void UpgradeResearchOrSpellNow();
    /// <summary>
    /// Raised through UpgradeResearchOrSpell; ResearchCharacterController subscribes to redraw its
    /// characters.
    /// </summary>
    public event UpgradeResearchOrSpellNow upgradeResearchOrSpell;

    /// <summary>
    /// Paired by location (home, barracks/curses, lab/pits), with the good array passed first and
    /// the evil one second in every lookup.
    /// </summary>
    public Research[] homeGood, homeEvil, armyGood, cursesEvil, labGood, pitsEvil;
    public List<Research> allResearch = new List<Research>();

    public Projectile fireArrows, arrows, rocks, potion, cannonball;

    /// <summary>
    /// One gem plus one per whole 180 seconds of remaining time, after taking a second off. With
    /// 600 s left, (600-1)/180 = 3.33 truncates to 3, giving 4 gems. 180 s gives 179/180 = 0, so 1
    /// gem, and 181 s gives 2 gems. The floor of 1 also covers zero or negative time.
    /// </summary>
    public int CalculateGemCost(Research researchToCheck)
    {
        int gemPrice = 1;

        double timeToFinish = researchToCheck.GetCurrentResearchTime() - 1;
        timeToFinish /= 180;
        gemPrice += (int)timeToFinish;

        if (gemPrice < 1) gemPrice = 1;

        return gemPrice;
    }

    /// <summary>
    /// Acts only on a running timed research. The cost is charged, logged, and the timer is cut by
    /// its whole remaining time so it finishes at once. The core UI is shown only when
    /// TryToShowMessage returns false. Without enough gems a notification is shown and nothing
    /// changes.
    /// </summary>
    public void SpeedResearch(Research researchToCheck)
    {
        if (!researchToCheck.researchInstantly && researchToCheck.IsResearching())
        {
            if (GetGameManager().GetGems() >= CalculateGemCost(researchToCheck))
            {
                GetGameManager().AddGems(CalculateGemCost(researchToCheck) * -1);
                GetFlurryManager().LogGem("Speed" + researchToCheck.researchName);
                researchToCheck.ReduceResearchTimer(researchToCheck.GetCurrentResearchTime());
                if (!GetGameManager().TryToShowMessage())
                {
                    GetUIManager().ShowCoreUI();
                }
            }
            else
            {
                GetUIManager().ShowNotification(NotificationUI.notEnoughGems, 0f, false);
            }
        }
    }

    /// <summary>
    /// Elapsed seconds are truncated to int and taken off both mine timers, every research timer
    /// and the spell manager. Mine timers can drop below zero here; the collect methods and the
    /// mine loop treat any value at or below zero as ready.
    /// </summary>
    public void AdjustForOfflineTime(double newTime)
    {
        SaveGoldMineTime(GetGoldMineTime() - (int)newTime);
        SaveGemMineTime(GetGemMineTime() - (int)newTime);
        GetSpellManager().AdjustForOfflineTime(newTime);

        for (int i = 0; i < allResearch.Count; i++)
        {
            allResearch[i].ReduceResearchTimer((int)newTime);
        }
    }

    public void UpgradeResearchOrSpell()
    {
        // Guard so raising the event with no subscribers does not throw.
        if (upgradeResearchOrSpell != null)
        {
            upgradeResearchOrSpell();
        }
    }

    /// <summary>
    /// Sums over every array, good and evil alike, whatever the mode; the evil flag is only passed
    /// on to each research's GetBonusAmount.
    /// </summary>
    public double GetBonus(BonusID newBonusID, bool evil)
    {
        double bonusAmount = 0;

        bonusAmount += GetBonusFromResearchList(homeGood, newBonusID, evil);
        bonusAmount += GetBonusFromResearchList(homeEvil, newBonusID, evil);

        bonusAmount += GetBonusFromResearchList(armyGood, newBonusID, evil);
        bonusAmount += GetBonusFromResearchList(cursesEvil, newBonusID, evil);

        bonusAmount += GetBonusFromResearchList(labGood, newBonusID, evil);
        bonusAmount += GetBonusFromResearchList(pitsEvil, newBonusID, evil);

        return bonusAmount;
    }

    double GetBonusFromResearchList(Research[] researchToCheck, BonusID newBonusID, bool evil)
    {
        double bonusAmount = 0;

        for(int i = 0; i < researchToCheck.Length; i++)
        {
            bonusAmount += researchToCheck[i].GetBonusAmount(newBonusID, evil);
        }

        return bonusAmount;
    }

	public void Initialize () {
        AddToAllResearchList(homeGood);
        AddToAllResearchList(homeEvil);

        AddToAllResearchList(armyGood);
        AddToAllResearchList(cursesEvil);

        AddToAllResearchList(labGood);
        AddToAllResearchList(pitsEvil);

        StartCoroutine(ArrowIEnumerator());
        StartCoroutine(PotionIEnumerator());
        StartCoroutine(CatapultIEnumerator());
        StartCoroutine(MineIEnumerator());
        StartCoroutine(ResearchIEnumerator());
        StartCoroutine(CannonIEnumerator());
    }

    /// <summary>
    /// Each second, one second is taken off every research timer and the core UI time is redrawn. A
    /// fresh copy is then started instead of looping, so the tick keeps going while this component
    /// runs coroutines.
    /// </summary>
    IEnumerator ResearchIEnumerator()
    {

        yield return new WaitForSeconds(1f);

        for (int i = 0; i < allResearch.Count; i++)
        {
            allResearch[i].ReduceResearchTimer(1);
        }

        GetUIManager().coreUI.UpdateTime();
        StartCoroutine(ResearchIEnumerator());
    }

    /// <summary>
    /// Only claimable once the countdown is at or below zero. It resets to 12 h (43200 s) when the
    /// mine-length bonus is active, else 24 h (86400 s), and pays 10 gems.
    /// </summary>
    public void CollectGemMine()
    {
        if (GetGemMineTime() <= 0)
        {
            if (GetLevelManager().GetBonus(BonusID.BonusMineLength) > 0)
            {
                SaveGemMineTime(12 * 60 * 60);
            }
            else
            {
                SaveGemMineTime(24 * 60 * 60);
            }

            GetGameManager().AddGems(10);
        }
    }

    /// <summary>
    /// Same pattern as the gem mine: 6 h (21600 s) with the mine-length bonus, 12 h (43200 s)
    /// without, paying GetGoldForMine gold.
    /// </summary>
    public void CollectGoldMine()
    {
        if (GetGoldMineTime() <= 0)
        {
            if (GetLevelManager().GetBonus(BonusID.BonusMineLength) > 0)
            {
                SaveGoldMineTime(6 * 60 * 60);
            }
            else
            {
                SaveGoldMineTime(12 * 60 * 60);
            }

            GetGameManager().AddGold(GetGameManager().GetGoldForMine());
        }
    }

    /// <summary>
    /// Mine timers live in saved data under fixed keys, so they persist between sessions.
    /// </summary>
    public void SaveGemMineTime(int amount)
    {
        GetSaveManager().SaveData("GemMineTime", amount);
    }

    public void SaveGoldMineTime(int amount)
    {
        GetSaveManager().SaveData("GoldMineTime", amount);
    }

    public int GetGemMineTime()
    {
        return GetSaveManager().GetSaveData("GemMineTime");
    }

    public int GetGoldMineTime()
    {
        return GetSaveManager().GetSaveData("GoldMineTime");
    }

    /// <summary>
    /// Each positive mine timer drops by one per second. The panel is redrawn only on the tick that
    /// takes a timer to zero or below, so the claim state appears once. The claim UI time label
    /// updates every tick.
    /// </summary>
    IEnumerator MineIEnumerator()
    {
        yield return new WaitForSeconds(1f);

        if (GetGemMineTime() > 0)
        {
            SaveGemMineTime(GetGemMineTime() - 1);

            if (GetGemMineTime() <= 0)
            {
                GetUIManager().coreUI.UpdatePanel();
            }
        }

        if (GetGoldMineTime() > 0)
        {
            SaveGoldMineTime(GetGoldMineTime() - 1);

            if (GetGoldMineTime() <= 0)
            {
                GetUIManager().coreUI.UpdatePanel();
            }
        }

        GetUIManager().coreUI.mineClaimUI.UpdateTime();
        StartCoroutine(MineIEnumerator());
    }

    void AddToAllResearchList(Research[] researchToAdd)
    {
        for(int i = 0; i < researchToAdd.Length; i++)
        {
            allResearch.Add(researchToAdd[i]);
        }
    }

    /// <summary>
    /// Linear search returning the first match, or null when none matches or Initialize hasn't
    /// filled the list.
    /// </summary>
    public Research FindResearchByID(ResearchID researchID)
    {
        for (int i = 0; i < allResearch.Count; i++)
        {
            if (allResearch[i].researchID == researchID)
            {
                return allResearch[i];
            }
        }

        return null;
    }

    /// <summary>
    /// The wait is read from the archers' effect value at the start of each cycle, so an upgrade
    /// changes the interval from the next cycle on. Damage is a quarter of total DPS times one plus
    /// the percent bonuses. At 1000 DPS with 10% army and 20% archer bonus and no fire arrows, that
    /// is 250 × 1.3 = 325.
    /// </summary>
    IEnumerator ArrowIEnumerator()
    {
        Research research = FindResearchByID(ResearchID.GoodArmyArchers);

        yield return new WaitForSeconds((float)research.GetEffectValue(false));

        if(research.GetLevel() > 0 && !InVillainMode() && GetEntityManager().GetFirstActiveEnemy() != null)
        {
            double damageToAdd = GetEntityManager().GetTotalDPS(false) * 0.25;
            damageToAdd *= (1 + GetLevelManager().GetBonus(BonusID.BonusArmyDamage) / 100f + GetLevelManager().GetBonus(BonusID.BonusArcherDamage) / 100f + GetLevelManager().GetBonus(BonusID.BonusFireArrows) / 100f);

            var toPlaceArrow = arrows;

            // Any fire-arrow bonus both swaps the prefab and adds to the multiplier above.
            if (GetLevelManager().GetBonus(BonusID.BonusFireArrows) > 0)
            {
                toPlaceArrow = fireArrows;
            }

            // Spawns off the left side (x from -10 to -8, y from 1 to 2) and aims at the first
            // enemy with a small random offset.
            Transform newArrow = Instantiate(toPlaceArrow.transform, new Vector3(-10 + Random.Range(0f, 2f), 1f + Random.Range(0f, 1f), 0), Quaternion.identity);

            newArrow.GetComponent<Projectile>().Initialize(GetEntityManager().GetFirstActiveEnemy().transform.position + new Vector3(Random.Range(-0.2f, 1f), -0.1f, 0), damageToAdd);
        }

        StartCoroutine(ArrowIEnumerator());
    }

    /// <summary>
    /// Same cycle as the archers, at 1.5× total DPS with army and potioneer bonuses.
    /// </summary>
    IEnumerator PotionIEnumerator()
    {
        Research research = FindResearchByID(ResearchID.GoodArmyPotioneers);

        yield return new WaitForSeconds((float)research.GetEffectValue(false));

        if (research.GetLevel() > 0 && !InVillainMode() && GetEntityManager().GetFirstActiveEnemy() != null)
        {
            double damageToAdd = GetEntityManager().GetTotalDPS(false) * 1.5;
            damageToAdd *= (1 + GetLevelManager().GetBonus(BonusID.BonusArmyDamage) / 100f + GetLevelManager().GetBonus(BonusID.BonusPotioneerDamage) / 100f);

            Transform newPotion = Instantiate(potion.transform, new Vector3(-10 + Random.Range(0f, 2f), 1f + Random.Range(0f, 1f), 0), Quaternion.identity);
            newPotion.GetComponent<Projectile>().Initialize(GetEntityManager().GetFirstActiveEnemy().transform.position + new Vector3(Random.Range(-0f, -0.2f), -0.1f, 0), damageToAdd);
        }

        StartCoroutine(PotionIEnumerator());
    }

    /// <summary>
    /// Same cycle again, at 10× total DPS with army and catapulteer bonuses.
    /// </summary>
    IEnumerator CatapultIEnumerator()
    {
        Research research = FindResearchByID(ResearchID.GoodArmyCatapulteers);

        yield return new WaitForSeconds((float)research.GetEffectValue(false));

        if (research.GetLevel() > 0 && !InVillainMode() && GetEntityManager().GetFirstActiveEnemy() != null)
        {
            double damageToAdd = GetEntityManager().GetTotalDPS(false) * 10;
            damageToAdd *= (1 + GetLevelManager().GetBonus(BonusID.BonusArmyDamage) / 100f + GetLevelManager().GetBonus(BonusID.BonusCatapulteerDamage) / 100f);

            Transform newRock = Instantiate(rocks.transform, new Vector3(-10 + Random.Range(0f, 2f), 1f + Random.Range(0f, 1f),  0), Quaternion.identity);
            newRock.GetComponent<Projectile>().Initialize(GetEntityManager().GetFirstActiveEnemy().transform.position + new Vector3(Random.Range(-0f, -0.2f), -0.1f, 0), damageToAdd);
        }

        StartCoroutine(CatapultIEnumerator());
    }

    /// <summary>
    /// Integer Random.Range excludes its top value, so the wait is 30 to 49 seconds. It fires only
    /// in villain mode with the cannonball bonus, at 20× DPS with no percent bonuses, and spawns
    /// from the right (x 8 to 10).
    /// </summary>
    IEnumerator CannonIEnumerator()
    {
        yield return new WaitForSeconds(30 + Random.Range(0, 20));

        if (InVillainMode() && GetLevelManager().GetBonus(BonusID.BonusCannonball) > 0 && GetEntityManager().GetFirstActiveEnemy() != null)
        {
            double damageToAdd = GetEntityManager().GetTotalDPS(false) * 20;

            Transform newCannonball = Instantiate(cannonball.transform, new Vector3(8 + Random.Range(0f, 2f), 1f + Random.Range(0f, 1f), 0), Quaternion.identity);
            newCannonball.GetComponent<Projectile>().Initialize(GetEntityManager().GetFirstActiveEnemy().transform.position + new Vector3(Random.Range(-0f, -0.2f), -0.1f, 0), damageToAdd);
        }

        StartCoroutine(CannonIEnumerator());
    }

    /// <summary>
    /// Main location defers to the spell manager, home uses the home pair, barracks/curses the
    /// first pair and lab/pit the second; any other location yields null.
    /// </summary>
    public Research GetActiveResearchByOrder(int number)
    {
        if (IsMainLocation())
        {
            return GetSpellManager().GetSpellByOrder(number);
        }else if (IsHomeLocation())
        {
            return GetHomeResearchByOrder(number);
        }else if (GetLocation().locationID == LocationID.GoodBarracks || GetLocation().locationID == LocationID.EvilCurses)
        {
            return GetLocation1ResearchByOrder(number);
        }else if (GetLocation().locationID == LocationID.GoodLab || GetLocation().locationID == LocationID.EvilPit)
        {
            return GetLocation2ResearchByOrder(number);
        }

        return null;
    }

    public Research GetHomeResearchByOrder(int number)
    {
        return GetResearchByOrder(number, homeGood, homeEvil);
    }

    public Research GetLocation1ResearchByOrder(int number)
    {
        return GetResearchByOrder(number, armyGood, cursesEvil);
    }

    public Research GetLocation2ResearchByOrder(int number)
    {
        return GetResearchByOrder(number, labGood, pitsEvil);
    }

    /// <summary>
    /// Villain mode picks the evil array. An index past the end or a null slot returns null.
    /// </summary>
    public Research GetResearchByOrder(int number, Research[] good, Research[] evil)
    {
        Research[] toCheck = good;

        if (InVillainMode())
        {
            toCheck = evil;
        }

        if (number < toCheck.Length && toCheck[number] != null)
        {
            return toCheck[number];
        }

        return null;
    }

    public int GetActiveResearchNumber()
    {
        if (IsMainLocation())
        {
            return GetSpellManager().GetActiveSpellNumber();
        }
        else if (IsHomeLocation())
        {
            return GetHomeResearchNumber();
        }
        else if (GetLocation().locationID == LocationID.GoodBarracks || GetLocation().locationID == LocationID.EvilCurses)
        {
            return GetLocation1ResearchNumber();
        }
        else if (GetLocation().locationID == LocationID.GoodLab || GetLocation().locationID == LocationID.EvilPit)
        {
            return GetLocation2ResearchNumber();
        }

        return 0;
    }

    public int GetHomeResearchNumber()
    {
        return GetResearchNumber(homeGood, homeEvil);
    }

    public int GetLocation1ResearchNumber()
    {
        return GetResearchNumber(armyGood, cursesEvil);
    }

    public int GetLocation2ResearchNumber()
    {
        return GetResearchNumber(labGood, pitsEvil);
    }

    /// <summary>
    /// The loop runs Length - 1 times, so it returns Length - 1 for a non-empty array and 0 for an
    /// empty one. For 5 entries it returns 4, the highest zero-based index GetResearchByOrder
    /// accepts.
    /// </summary>
    public int GetResearchNumber(Research[] good, Research[] evil)
    {
        Research[] toCheck = good;

        if (InVillainMode())
        {
            toCheck = evil;
        }

        int numberToReturn = 0;

        for (int i = 0; i < toCheck.Length - 1; i++)
        {
            numberToReturn++;
        }

        return numberToReturn;
    }

}
