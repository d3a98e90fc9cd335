/*
 * Keeps the perk lists, sums perk bonuses for a side, and manages two proposed perk slots saved
 * per side. A proposal is drawn by collecting the locked perks from the shared list and the
 * current side's list, shuffling them and saving the first two IDs. A slot holding 0 (PerkID.None)
 * means a new pair must be drawn. Unlocking a perk, resetting, or paying 15 gems to refresh all
 * clear the slots, and PerkUI then redraws through GetPerk.
 */
using System.Collections.Generic;
using UnityEngine;

public class PerkManager : GameClass
{
    /// <summary>
    /// Perks offered on both sides. perksEvil and perksGood are offered only in villain or hero
    /// mode, and allPerks is the list that lookup by ID and Reset walk.
    /// </summary>
    public Perk[] perks;
    public Perk[] perksEvil;
    public Perk[] perksGood;
    public Perk[] allPerks;

    public double GetBonus(BonusID newBonusID, bool evil)
    {
        double amount = 0;
        Perk[] perkToCheck = perksGood;

        if(evil == true)
        {
            perkToCheck = perksEvil;
        }

        // Side list plus shared list: an unlocked good perk of 5 and an unlocked shared perk of 10
        // on the same bonus give 15 for the good side.
        amount += GetBonusFromPerkList(perkToCheck, newBonusID, evil);
        amount += GetBonusFromPerkList(perks, newBonusID, evil);

        return amount;
    }

    private double GetBonusFromPerkList(Perk[] perkToCheck, BonusID newBonusID, bool evil)
    {
        double amount = 0;
        int Loop = 0;

        for (Loop = 0; Loop < perkToCheck.Length; Loop++)
        {
            amount += perkToCheck[Loop].GetBonusAmount(newBonusID, evil);
        }

        return amount;
    }

    public void Initialize()
    {
        
    }

    public void Reset()
    {
        int Loop;

        for(Loop = 0;Loop < allPerks.Length;Loop++)
        {
            allPerks[Loop].ReLock(true);
            allPerks[Loop].ReLock(false);
        }

        // Only the current side's slots are cleared here, since SaveProposedPerk picks the side
        // from InVillainMode.
        SaveProposedPerk(PerkID.None, 1);
        SaveProposedPerk(PerkID.None, 2);
    }

    public int GetPerkCount()
    {
        List<Perk> possiblePerks = CreateRandomList();

        // Counts the perks still locked for the current side; the shuffle does not change the
        // count.
        return possiblePerks.Count;
    }

    public Perk FindPerkByID(PerkID newPerkID)
    {
        int Loop = 0;

        for(Loop = 0;Loop < allPerks.Length;Loop++)
        {
            if(allPerks[Loop].perkID == newPerkID)
            {
                return allPerks[Loop];
            }
        }

        return null;
    }

    public Perk GetPerk(int number)
    {
        // An empty slot in either position triggers a full redraw of both. The first two entries
        // of the shuffled list are taken, so at least two perks must still be locked for the
        // current side.
        if(GetProposedPerk(1) == 0 | GetProposedPerk(2) == 0)
        {
            List<Perk> perkList = CreateRandomList();

            SaveProposedPerk(perkList[0].perkID, 1);
            SaveProposedPerk(perkList[1].perkID, 2);
        }

        return FindPerkByID((PerkID)GetProposedPerk(number));
    }

    public void SaveProposedPerk(PerkID newPerkID, int number)
    {
        string side = "Good";

        if(InVillainMode() == true)
        {
            side = "Evil";
        }

        // Keys look like GoodProposedPerk1 or EvilProposedPerk2, and the stored value is the
        // PerkID as an int.
        GetSaveManager().SaveData(side + "ProposedPerk" + number, (int)newPerkID);
    }

    public int GetProposedPerk(int number)
    {
        string side = "Good";

        if (InVillainMode() == true)
        {
            side = "Evil";
        }

        return GetSaveManager().GetSaveData(side + "ProposedPerk" + number);
    }

    public void RefreshPerks()
    {
        SaveProposedPerk(PerkID.None, 1);
        SaveProposedPerk(PerkID.None, 2);
        GetUIManager().perkUI.UpdatePanel();
    }

    public void StartRefresh()
    {
        GetUIManager().ShowNotification(NotificationUI.refreshPerks, 0, false);
    }

    public void ConfirmRefreshPerk()
    {
        // A refresh costs 15 gems; with fewer, only the not-enough-gems notice shows and the slots
        // stay as they are.
        if (GetGameManager().GetGems() >= 15)
        {
            GetGameManager().AddGems(-15);
            RefreshPerks();
            GetFlurryManager().LogGem("RefreshPerks");
        }
        else
        {
            GetUIManager().ShowNotification(NotificationUI.notEnoughGems, 0, false);
        }
    }

    public List<Perk> CreateRandomList()
    {
        List<Perk> newPerkList = new List<Perk>();
        int Loop = 0;

        for (Loop = 0; Loop < perks.Length; Loop++)
        {
            if (perks[Loop].IsUnlocked(InVillainMode()) == false)
            {
                newPerkList.Add(perks[Loop]);
            }
        }

        if (InVillainMode() == true)
        {
            for (Loop = 0; Loop < perksEvil.Length; Loop++)
            {
                if (perksEvil[Loop].IsUnlocked(InVillainMode()) == false)
                {
                    newPerkList.Add(perksEvil[Loop]);
                }
            }
        }
        else
        {
            for (Loop = 0; Loop < perksGood.Length; Loop++)
            {
                if (perksGood[Loop].IsUnlocked(InVillainMode()) == false)
                {
                    newPerkList.Add(perksGood[Loop]);
                }
            }
        }

        for (int i = 0; i < newPerkList.Count; i++)
        {
            Perk temp = newPerkList[i];
            // Fisher–Yates shuffle. Random.Range with ints excludes the upper bound, so with 4
            // perks and i = 1 the swap partner is index 1, 2 or 3.
            int randomIndex = UnityEngine.Random.Range(i, newPerkList.Count);
            newPerkList[i] = newPerkList[randomIndex];
            newPerkList[randomIndex] = temp;
        }

        return newPerkList;
    }
}
