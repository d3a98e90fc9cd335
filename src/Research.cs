using UnityEngine;

public enum ResearchID { GoodHomeGold, GoodHomeSpeed, GoodHomeDPS, EvilHomeGold, EvilHomeSpeed, EvilHomeDPS, GoodArmyArchers, GoodArmyPotioneers, GoodArmyCatapulteers, EvilCursesSheep, EvilCursesPoison, EvilCursesFreeze, GoodLabFireArrows, GoodLabCannonball, GoodLabCritical, EvilPitsMineGold, EvilPitsMineLength, EvilPitsOfflineGold, GoodSpellFreeze, GoodSpellWeaponGlow, GoodSpellFireball, EvilSpellAutoTap, EvilSpellGiant, EvilSpellFireball }

/// <summary>
/// Which army a research's bonus applies to.
/// </summary>
public enum BonusType { GoodArmy, EvilArmy, BothArmies }

/// <summary>
/// One research or spell card. Its unlock state, level, research timer and cast cooldown are saved
/// under its ResearchID name, so renaming a member orphans that progress. Levels run from 0 (just
/// unlocked, shown as "Lvl 1") up to GetMaxLevel() - 1; cost, effectValue and researchTime are
/// indexed by level.
/// </summary>
public class Research : GameClass
{
	public ResearchID researchID;
	public string researchName;
	public string researchDesc;
	public Sprite researchIcon;
	public Skeleton skeleton;

	[Header("Bonus")]
	public BonusID bonusID;
	public BonusType bonusType;

	[Header("Costs")]
	public bool costsGems;
	public bool costBossPoints;
	// cost[0] unlocks; cost[n] buys level n.
	public double[] cost;

	[Header("Levels")]
	// Effect at each level: a bonus percent, a wait in seconds, a percent chance or a spell's
	// length in seconds. Its length is the number of levels.
	public double[] effectValue;
	// researchTime[n] is the seconds it takes to reach level n; unused when researchInstantly.
	public int[] researchTime;
	public bool researchInstantly;

	// Seconds a spell waits between casts.
	public int coolDown;

	public string GetName()
	{
		return researchName;
	}

	public string GetDesc()
	{
		return researchDesc;
	}

	/// <summary>
	/// The effect the next level gives; a maxed entry has no next level.
	/// </summary>
	public string GetNext()
	{
		if (IsMaxLevel())
		{
			return "Max";
		}

		int nextLevel = GetLevel() + 1;

		// A locked entry unlocks into level 0, so its next effect is the level-0 one.
		if (!IsUnlocked())
		{
			nextLevel = 0;
		}

		return "Next: " + GetValueAtLevel(effectValue, nextLevel).ToString("0.##");
	}

	public Sprite GetIcon()
	{
		return researchIcon;
	}

	public bool DoesResearchInstantly()
	{
		return researchInstantly;
	}

	public int GetMaxLevel()
	{
		return effectValue.Length;
	}

	public bool IsUnlocked()
	{
		if (GetSaveManager().GetSaveData(researchID + "Unlocked") == 1)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// A locked entry is never maxed, so an entry with a single level can still be unlocked.
	/// </summary>
	public bool IsMaxLevel()
	{
		if (IsUnlocked() && GetLevel() >= GetMaxLevel() - 1)
		{
			return true;
		}

		return false;
	}

	public int GetLevel()
	{
		return GetSaveManager().GetSaveData(researchID + "Level");
	}

	private void SetLevel(int amount)
	{
		GetSaveManager().SaveData(researchID + "Level", amount);
		CheckAchievement();
		GetLevelManager().UnlockedNewBonus();
	}

	/// <summary>
	/// The unlock price while locked, otherwise the price of the next level.
	/// </summary>
	public double GetCost()
	{
		if (!IsUnlocked())
		{
			return GetValueAtLevel(cost, 0);
		}

		return GetValueAtLevel(cost, GetLevel() + 1);
	}

	/// <summary>
	/// Effect of the current level. The side flag is not needed for the value: each entry belongs
	/// to one side's list and GetBonusAmount does the side filtering. A zero entry reads as 1, so a
	/// wait between volleys never spins.
	/// </summary>
	public double GetEffectValue(bool evil)
	{
		double value = GetValueAtLevel(effectValue, GetLevel());

		if (value == 0)
		{
			value = 1;
		}

		return value;
	}

	/// <summary>
	/// Gives the current effect once unlocked, when the bonus matches and the entry's bonusType
	/// covers the asked side; otherwise 0.
	/// </summary>
	public double GetBonusAmount(BonusID newBonusID, bool evil)
	{
		if (newBonusID != bonusID || !IsUnlocked())
		{
			return 0;
		}

		if (bonusType == BonusType.BothArmies || (bonusType == BonusType.EvilArmy && evil) || (bonusType == BonusType.GoodArmy && !evil))
		{
			return GetEffectValue(evil);
		}

		return 0;
	}

	/// <summary>
	/// Levels past the end of an array reuse its last value.
	/// </summary>
	double GetValueAtLevel(double[] values, int level)
	{
		if (level >= values.Length)
		{
			level = values.Length - 1;
		}

		return values[level];
	}

	public int GetResearchTotalTime()
	{
		int level = GetLevel() + 1;

		if (level >= researchTime.Length)
		{
			level = researchTime.Length - 1;
		}

		return researchTime[level];
	}

	public int GetCurrentResearchTime()
	{
		return GetSaveManager().GetSaveData(researchID + "Time");
	}

	void SaveResearchTime(int amount)
	{
		GetSaveManager().SaveData(researchID + "Time", amount);
	}

	public bool IsResearching()
	{
		if (GetCurrentResearchTime() > 0)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Counts the running timer down; the tick that reaches zero raises the level. ResearchManager
	/// calls this every second and with the offline seconds, and the gem speed-up passes the whole
	/// remaining time.
	/// </summary>
	public void ReduceResearchTimer(int seconds)
	{
		if (GetCurrentResearchTime() <= 0)
		{
			return;
		}

		int timeLeft = GetCurrentResearchTime() - seconds;

		if (timeLeft > 0)
		{
			SaveResearchTime(timeLeft);
			return;
		}

		SaveResearchTime(0);
		SetLevel(GetLevel() + 1);
		GetResearchManager().UpgradeResearchOrSpell();
		GetUIManager().coreUI.UpdatePanel();
	}

	public int GetCoolDown()
	{
		return GetSaveManager().GetSaveData(researchID + "CoolDown");
	}

	public void SetCoolDown(int amount)
	{
		GetSaveManager().SaveData(researchID + "CoolDown", amount);
	}

	public void Unlock()
	{
		if (IsUnlocked() || !SpendCost())
		{
			return;
		}

		GetSaveManager().SaveData(researchID + "Unlocked", 1);
		CheckAchievement();
		GetLevelManager().UnlockedNewBonus();
		GetResearchManager().UpgradeResearchOrSpell();
	}

	/// <summary>
	/// Instant entries level up at once. Timed ones start the timer for the next level, and only one
	/// timer may run per location list: a second one opens the "one at a time" notification and
	/// costs nothing.
	/// </summary>
	public void Upgrade()
	{
		if (!IsUnlocked() || IsMaxLevel())
		{
			return;
		}

		if (!researchInstantly && IsListResearching())
		{
			GetUIManager().ShowResearchNotification(NotificationUI.researchActive, GetLocation());
			return;
		}

		if (!SpendCost())
		{
			return;
		}

		// A next level with no research time finishes at once, like an instant entry.
		if (researchInstantly || GetResearchTotalTime() <= 0)
		{
			SetLevel(GetLevel() + 1);
		}
		else
		{
			SaveResearchTime(GetResearchTotalTime());
		}

		GetResearchManager().UpgradeResearchOrSpell();
	}

	/// <summary>
	/// True when any entry of the list this one belongs to, itself included, has a timer running.
	/// </summary>
	bool IsListResearching()
	{
		ResearchManager researchManager = GetResearchManager();
		Research[][] lists = { researchManager.homeGood, researchManager.homeEvil, researchManager.armyGood, researchManager.cursesEvil, researchManager.labGood, researchManager.pitsEvil };

		for (int i = 0; i < lists.Length; i++)
		{
			if (System.Array.IndexOf(lists[i], this) < 0)
			{
				continue;
			}

			for (int j = 0; j < lists[i].Length; j++)
			{
				if (lists[i][j] != null && lists[i][j].IsResearching())
				{
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Pays GetCost in the entry's currency. When it falls short nothing is spent and the
	/// notification for that currency opens: gems, boss points or gold.
	/// </summary>
	bool SpendCost()
	{
		double price = GetCost();

		if (costsGems)
		{
			if (GetGameManager().GetGems() < (int)price)
			{
				GetUIManager().ShowNotification(NotificationUI.notEnoughGems, 0, false);
				return false;
			}

			GetGameManager().AddGems((int)price * -1);
			GetFlurryManager().LogGem("Research" + researchID);
		}
		else if (costBossPoints)
		{
			if (GetGameManager().GetEarnedBossPoints() < (int)price)
			{
				GetUIManager().ShowNotification(NotificationUI.notEnoughBattlePoints, 0, false);
				return false;
			}

			GetGameManager().AddEarnedBossPoints((int)price * -1);
		}
		else
		{
			if (GetGameManager().GetGold() < price)
			{
				GetUIManager().ShowNotification(NotificationUI.notEnoughGold, 0, false);
				return false;
			}

			GetGameManager().AddGold(price * -1);
		}

		return true;
	}

	/// <summary>
	/// Reports a maxed entry to its achievement: AchievementSpell for the spells, AchievementResearch
	/// for the rest, and only when that achievement's researchID is this entry's.
	/// </summary>
	public void CheckAchievement()
	{
		if (!IsMaxLevel())
		{
			return;
		}

		AchievementID achievementID = AchievementID.AchievementResearch;

		if (GetSpellManager().GetSpellByID(researchID) != null)
		{
			achievementID = AchievementID.AchievementSpell;
		}

		Achievement achievement = GetAchievementManager().FindAchievementByID(achievementID);

		if (achievement != null && achievement.researchID == researchID)
		{
			GetAchievementManager().CompleteAchievement(achievementID, 1);
		}
	}

	/// <summary>
	/// Back to locked, level 0, no timer and no cooldown (prestige).
	/// </summary>
	public void Reset()
	{
		GetSaveManager().SaveData(researchID + "Unlocked", 0);
		GetSaveManager().SaveData(researchID + "Level", 0);
		SaveResearchTime(0);
		SetCoolDown(0);
	}
}
