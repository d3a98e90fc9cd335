using UnityEngine;

/// <summary>
/// Holds each side's quest from the quest giver: kill a number of one kind of enemy for a lasting
/// +15% DPS or gold. Every value is saved per side, e.g. "GoodQuestCurrent" and "EvilQuestCurrent".
/// </summary>
public class QuestManager : GameClass
{
	/// <summary>
	/// The only quest type: kill GetQuestTarget enemies whose id is GetQuestKillTarget.
	/// </summary>
	public const int killQuest = 1;

	private const double questBoost = 0.15d;

	private string GetSide()
	{
		if (InVillainMode())
		{
			return "Evil";
		}
		return "Good";
	}

	/// <summary>
	/// Called when the quest giver reaches the army. The kill target is a regular enemy skin the
	/// side can meet at this distance, the count is 5 to 10 and the reward a coin flip between DPS
	/// (0) and gold (1). The offer is then shown as notification 11, whose yes sends the giver away.
	/// </summary>
	public void StartNewQuest()
	{
		string side = GetSide();

		GetSaveManager().SaveData(side + "QuestActive", 1);
		GetSaveManager().SaveData(side + "QuestType", killQuest);
		GetSaveManager().SaveData(side + "QuestKillTarget", (int)GetEntityManager().enemyBase.GetEnemySkinBasedOnDistance(0).enemyID);
		GetSaveManager().SaveData(side + "QuestCurrent", 0);
		// Random.Range with ints excludes the top, so 5 to 10 kills and reward 0 or 1.
		GetSaveManager().SaveData(side + "QuestTarget", Random.Range(5, 11));
		GetSaveManager().SaveData(side + "QuestReward", Random.Range(0, 2));

		GetUIManager().coreUI.UpdateQuestPanel();
		GetUIManager().ShowNotification(NotificationUI.quest, 0d, false);
	}

	public bool IsQuestActive()
	{
		return GetSaveManager().GetSaveData(GetSide() + "QuestActive") == 1;
	}

	public int GetQuestType()
	{
		return GetSaveManager().GetSaveData(GetSide() + "QuestType");
	}

	/// <summary>
	/// The (int)EnemyID of the kind to kill.
	/// </summary>
	public int GetQuestKillTarget()
	{
		return GetSaveManager().GetSaveData(GetSide() + "QuestKillTarget");
	}

	public int GetQuestCurrent()
	{
		return GetSaveManager().GetSaveData(GetSide() + "QuestCurrent");
	}

	public int GetQuestTarget()
	{
		return GetSaveManager().GetSaveData(GetSide() + "QuestTarget");
	}

	/// <summary>
	/// 0 is +15% DPS, anything else +15% gold.
	/// </summary>
	public int GetQuestReward()
	{
		return GetSaveManager().GetSaveData(GetSide() + "QuestReward");
	}

	/// <summary>
	/// The look of the kind to kill, taken from the regular enemy's skins for the current side.
	/// </summary>
	public EnemySkin GetQuestSkin()
	{
		return GetEntityManager().enemyBase.GetEnemySkinBasedOnID((EnemyID)GetQuestKillTarget());
	}

	public Skeleton GetQuestSkeleton()
	{
		return GetQuestSkin().GetSkeleton();
	}

	/// <summary>
	/// Counts one kill of the target kind. The last kill ends the quest and keeps its reward, which
	/// holds until a later quest is finished or a prestige clears it.
	/// </summary>
	public void ProgressQuest()
	{
		string side = GetSide();

		GetSaveManager().SaveData(side + "QuestCurrent", GetQuestCurrent() + 1);

		if (GetQuestCurrent() >= GetQuestTarget())
		{
			GetSaveManager().SaveData(side + "QuestActive", 0);
			// Stored as reward + 1, so 0 means no finished quest.
			GetSaveManager().SaveData(side + "QuestBoost", GetQuestReward() + 1);
			GetUIManager().coreUI.UpdateQuestPanel();
		}
		else
		{
			GetUIManager().coreUI.UpdateQuestTarget();
		}
	}

	/// <summary>
	/// A fraction: 0.15 while the side's last finished quest gave DPS, otherwise 0.
	/// </summary>
	public double GetQuestDPSBoost()
	{
		if (GetSaveManager().GetSaveData(GetSide() + "QuestBoost") == 1)
		{
			return questBoost;
		}
		return 0d;
	}

	/// <summary>
	/// A fraction: 0.15 while the side's last finished quest gave gold, otherwise 0.
	/// </summary>
	public double GetQuestGoldBoost()
	{
		if (GetSaveManager().GetSaveData(GetSide() + "QuestBoost") > 1)
		{
			return questBoost;
		}
		return 0d;
	}

	/// <summary>
	/// Prestige clears both sides' quests and rewards, since both distances restart at 0.
	/// </summary>
	public void Reset()
	{
		string[] sides = { "Good", "Evil" };

		for (int i = 0; i < sides.Length; i++)
		{
			GetSaveManager().SaveData(sides[i] + "QuestActive", 0);
			GetSaveManager().SaveData(sides[i] + "QuestType", 0);
			GetSaveManager().SaveData(sides[i] + "QuestKillTarget", 0);
			GetSaveManager().SaveData(sides[i] + "QuestCurrent", 0);
			GetSaveManager().SaveData(sides[i] + "QuestTarget", 0);
			GetSaveManager().SaveData(sides[i] + "QuestReward", 0);
			GetSaveManager().SaveData(sides[i] + "QuestBoost", 0);
		}
	}
}
