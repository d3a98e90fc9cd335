/*
 * Defines the bonus and perk identifiers and a perk asset whose unlocked state is kept separately
 * for the good and evil sides in the save manager, under a key built from its perk ID. A perk adds
 * its effect value to a bonus only when its bonus ID matches and it is unlocked on the side asked
 * about; PerkManager sums these across its lists. Unlocking also resumes play: it returns to the
 * core UI, restarts level movement, kills the current enemy and clears both proposed perk slots,
 * so a fresh pair is drawn on the next request.
 */
using UnityEngine;
using UnityEngine.UI;

public enum BonusID { None, BonusArcherDamage, BonusArmyDamage, BonusBossDamage, BonusBossFightLength, BonusBossGold, BonusBossPointsForWin, BonusBoyPower, BonusCannonball, BonusCatapulteerDamage, BonusChanceOfCurses, BonusChanceOfSheep, BonusCriticalChance, BonusDPS, BonusDamageToFarmers, BonusDamageToOrcs, BonusDashLength, BonusDoomLength, BonusFireArrows, BonusFlyingBomb, BonusFlyingCoins, BonusFreeMidasTouch, BonusFreezePower, BonusGirlPower, BonusGoblinDamage, BonusGold, BonusGoldMine, BonusMagic, BonusMascot, BonusMelee, BonusMineLength, BonusOfflineGold, BonusOrcDamage, BonusPoisonDamage, BonusPotioneerDamage, BonusRanger, BonusSpeed, BonusStaticBossPoints, BonusTapDamage, BonusTripleDamage, BonusUndeadDamage, BossTapDamage }

/// <summary>
/// None comes first and so casts to 0, which PerkManager stores in a proposed slot to mark it
/// empty.
/// </summary>
public enum PerkID { None, BonusGold, BonusHalf, BonusSkeletonCost, BonusFoodCost, BonusResurrection,BonusLessPoison,BonusLessFlame,BonusZombies,BonusChance,EvilBonusGold,EvilBonusHalf,EvilBonusSkeletonCost,EvilBonusFoodCost,EvilBonusResurrection,EvilBonusLessPoison,EvilBonusLessFlame,EvilBonusZombies,EvilBonusChance,BonusSkeletonLimit,BonusFoodLimit,BonusFoodAmount,EvilBonusSkeletonLimit,EvilBonusFoodLimit,EvilBonusFoodAmount,BonusKnightHealth,BonusGoldAmount,EvilBonusKnightHealth,EvilBonusGoldAmount,BonusHealingAmount,BonusAnimalLimit,BonusAnimalAmount,EvilBonusHealingAmount,EvilBonusAnimalLimit,EvilBonusAnimalAmount,BonusResurrectCost,BonusResurrectAmount,EvilBonusResurrectCost,EvilBonusResurrectAmount, BonusTimeDelay, EvilBonusTimeDelay,BonusAdvertBuff,EvilBonusAdvertBuff};

public class Perk : GameClass
{
    public PerkID perkID;
    public string perkName;
    public string perkDesc;
    public Sprite perkIcon;
    public BonusID bonusID;
    public double effectValue;

    public double GetEffectValue()
    {
        return effectValue;
    }

    public bool IsUnlocked(bool evil)
    {
        string side = "Good";

        if(evil == true)
        {
            side = "Evil";
        }

        // The key joins the enum name, the word Unlocked and the side, so BonusGold on the evil
        // side reads BonusGoldUnlockedEvil. Only a stored 1 counts as unlocked.
        if (GetSaveManager().GetSaveData(perkID + "Unlocked" + side) == 1)
        {
            return true;
        }

        return false;
    }

    public void ReLock(bool evil)
    {
        string side = "Good";

        if (evil == true)
        {
            side = "Evil";
        }

        // Writes 0 to the same key that IsUnlocked reads, so the perk counts as locked on that
        // side until Unlock runs again.
        GetSaveManager().SaveData(perkID + "Unlocked" + side, 0);
    }

    public void Unlock(bool evil)
    {
        string side = "Good";

        if (evil == true)
        {
            side = "Evil";
        }

        // The perk is marked unlocked before the proposed slots are cleared, so a later draw in
        // PerkManager leaves it out.
        GetSaveManager().SaveData(perkID + "Unlocked" + side, 1);
        GetUIManager().ShowCoreUI();
        GetLevelManager().StartMoving();
        GetEntityManager().GetFirstActiveEnemy().SetDead();
        GetPerkManager().SaveProposedPerk(PerkID.None, 1);
        GetPerkManager().SaveProposedPerk(PerkID.None, 2);
        GetEntityManager().PositionMascot(InVillainMode());
        GetLevelManager().UnlockedNewBonus();
    }

    public string GetDesc()
    {
        return perkDesc;
    }

    public double GetBonusAmount(BonusID newBonusID, bool evil)
    {
        // A perk feeds exactly one bonus kind; any other bonus ID gets 0 even when the perk is
        // unlocked.
        if(newBonusID == bonusID)
        {
            if(IsUnlocked(evil) == true)
            {
                return effectValue;
            }
        }

        return 0;
    }
}
