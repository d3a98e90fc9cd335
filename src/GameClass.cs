/*
 * Base MonoBehaviour whose derived components reach the managers held by the static
 * GameManager.gameManager instance through one-line accessors. It also carries shared helpers:
 * location checks on the active location, a compounding multiplier, large-number formatting with
 * short suffixes, English ordinals and step wording. Each accessor reads the static instance when
 * called. Only IsGameStarted checks that instance for null first.
 */
using UnityEngine;

public class GameClass : MonoBehaviour 
{
	public bool IsInAndroidMode() 
	{
		// This returns true unconditionally, so any branch on it takes the Android path.
		return true;
	}

	public bool IsAmazonBuild()
	{
		if (GameManager.gameManager.amazonBuild)
			return true;
		return false;
	}

	public GameManager GetGameManager()
	{
		return GameManager.gameManager;
	}

	public SaveManager GetSaveManager()
	{
		return GameManager.gameManager.saveManager;
	}

	public CameraManager GetCameraManager()
	{
		return GameManager.gameManager.cameraManager;
	}

	public EntityManager GetEntityManager()
	{
		return GameManager.gameManager.entityManager;
	}

	public LevelManager GetLevelManager()
	{
		return GameManager.gameManager.levelManager;
	}

	public BackgroundManager GetBackgroundManager()
	{
		return GameManager.gameManager.backgroundManager;
	}

	public UIManager GetUIManager()
	{
		return GameManager.gameManager.uiManager;
	}

	public SoundManager GetSoundManager()
	{
		return GameManager.gameManager.soundManager;
	}

	public Flurry GetFlurryManager()
	{
		return GameManager.gameManager.flurry;
	}

	public SpellManager GetSpellManager()
	{
		return GameManager.gameManager.spellManager;
	}

	public ResearchManager GetResearchManager()
	{
		return GameManager.gameManager.researchManager;
	}

	public PerkManager GetPerkManager()
	{
		return GameManager.gameManager.perkManager;
	}

	public ItemManager GetItemManager()
	{
		return GameManager.gameManager.itemManager;
	}

	public QuestManager GetQuestManager()
	{
		return GameManager.gameManager.questManager;
	}

	public ConversationManager GetConversationManager()
	{
		return GameManager.gameManager.conversationManager;
	}

	public AchievementManager GetAchievementManager()
	{
		return GameManager.gameManager.achievementManager;
	}

	public CheatManager GetCheatManager()
	{
		return GameManager.gameManager.cheatManager;
	}

	public MessageManager GetMessageManager()
	{
		return GameManager.gameManager.messageManager;
	}

	public AdvertManager GetAdvertManager()
	{
		return GameManager.gameManager.advertManager;
	}

	public Location GetLocation()
	{
		return GetLevelManager().activeLocation;
	}

	public bool IsMainLocation()
	{
		// Good and evil variants of a location count alike, and the home and battle checks below
		// use the same pairing.
		if (GetLocation().locationID == LocationID.GoodMain)
		{
			return true;		
		}
		if (GetLocation().locationID == LocationID.EvilMain)
		{
			return true;		
		}
		return false;
	}

	public bool IsHomeLocation()
	{
		if (GetLocation().locationID == LocationID.GoodHome)
		{
			return true;		
		}
		if (GetLocation().locationID == LocationID.EvilHome)
		{
			return true;		
		}
		return false;
	}

	public bool IsBattleLocation()
	{
		if (GetLocation().locationID == LocationID.GoodBattle)
		{
			return true;		
		}
		if (GetLocation().locationID == LocationID.EvilBattle)
		{
			return true;		
		}
		return false;
	}

	public bool IsGameStarted()
	{
		// This check lets components ask before the game manager exists and get false, where the
		// other accessors would fail.
		if (GameManager.gameManager == null)
			return false;
		return GetGameManager().GameStarted();
	}

	public bool InVillainMode()
	{
		return GameManager.gameManager.IsInVillainMode();
	}

	/// <summary>
	/// Returns newModifier raised to the power numberToCheck - 1 by repeated multiplication. A
	/// numberToCheck of 4 with 1.5 gives 1.5^3 = 3.375, and a numberToCheck of 1 or less skips the
	/// loop and returns 1.
	/// </summary>
	public double GetModifier(int numberToCheck, float newModifier)
	{
		double goldModifierToGoWith = 1.00d;

		for (int step = 1; step < numberToCheck; step++)
		{
			goldModifierToGoWith = goldModifierToGoWith * newModifier;
		}

		return goldModifierToGoWith;
	}

	/// <summary>
	/// Picks one decimal place for scaled values below 10 and none otherwise, so 2.34 prints 2.3
	/// and 45.6 prints 46.
	/// </summary>
	string GetDecimalPoints(int number)
	{
		if (number < 10)
			return "N1";
		return "N0";
	}

	/// <summary>
	/// Divides by the largest power of 1000 from 1e6 to 1e57 that the value reaches, then appends
	/// that tier's suffix. For example, 3,420,000 scales to 3.42 and prints 3.4 Mill, and
	/// 12,700,000,000 scales to 12.7 and prints 13 Bill.
	/// </summary>
	public string ConvertNumberToNiceNumber(double newNumber)
	{
		string correctText = string.Empty;
		bool isNegative = false;
		// The tiers are tested on the magnitude, and the minus sign is put back at the end, so
		// -2,500 prints -2,500.
		if (newNumber < 0) 
		{
			newNumber = newNumber * -1; // make it positive
			isNegative = true;
		}
		double tempNumber;
		if (newNumber >= 1e57d)
		{
			tempNumber = newNumber / 1e57d;
			// The int cast truncates before the format is chosen, so 9.97 selects N1 and prints
			// 10.0.
			correctText = tempNumber.ToString(GetDecimalPoints((int)tempNumber)); 
			correctText += " Octo";
		}
		else if (newNumber >= 1e54d)
		{
			tempNumber = newNumber / 1e54d;
			correctText = tempNumber.ToString(GetDecimalPoints((int)tempNumber)); 
			correctText += " Septe";
		}
		else if (newNumber >= 1e51d)
		{
			tempNumber = newNumber / 1e51d;
			correctText = tempNumber.ToString(GetDecimalPoints((int)tempNumber)); 
			correctText += " Sede";
		}
		else if (newNumber >= 1e48d)
		{
			tempNumber = newNumber / 1e48d;
			correctText = tempNumber.ToString(GetDecimalPoints((int)tempNumber)); 
			correctText += " Quind";
		}
		else if (newNumber >= 1e45d)
		{
			tempNumber = newNumber / 1e45d;
			correctText = tempNumber.ToString(GetDecimalPoints((int)tempNumber)); 
			correctText += " Quat";
		}
		else if (newNumber >= 1e42d)
		{
			tempNumber = newNumber / 1e42d;
			correctText = tempNumber.ToString(GetDecimalPoints((int)tempNumber)); 
			correctText += " Tred";
		}
		else if (newNumber >= 1e39d)
		{
			tempNumber = newNumber / 1e39d;
			correctText = tempNumber.ToString(GetDecimalPoints((int)tempNumber)); 
			correctText += " Duo";
		}
		else if (newNumber >= 1e36d)
		{
			tempNumber = newNumber / 1e36d;
			correctText = tempNumber.ToString(GetDecimalPoints((int)tempNumber)); 
			correctText += " Unde";
		}
		else if (newNumber >= 1e33d)
		{
			tempNumber = newNumber / 1e33d;
			correctText = tempNumber.ToString(GetDecimalPoints((int)tempNumber)); 
			correctText += " Dec";
		}
		else if (newNumber >= 1e30d)
		{
			tempNumber = newNumber / 1e30d;
			correctText = tempNumber.ToString(GetDecimalPoints((int)tempNumber)); 
			correctText += " Non";
		}
		else if (newNumber >= 1e27d)
		{
			tempNumber = newNumber / 1e27d;
			correctText = tempNumber.ToString(GetDecimalPoints((int)tempNumber)); 
			correctText += " Oct";
		}
		else if (newNumber >= 1e24d)
		{
			tempNumber = newNumber / 1e24d;
			correctText = tempNumber.ToString(GetDecimalPoints((int)tempNumber)); 
			correctText += " Sept";
		}
		else if (newNumber >= 1e21d)
		{
			tempNumber = newNumber / 1e21d;
			correctText = tempNumber.ToString(GetDecimalPoints((int)tempNumber)); 
			correctText += " Sext";
		}
		else if (newNumber >= 1e18d)
		{
			tempNumber = newNumber / 1e18d;
			correctText = tempNumber.ToString(GetDecimalPoints((int)tempNumber)); 
			correctText += " Quint";
		}
		else if (newNumber >= 1e15d)
		{
			tempNumber = newNumber / 1e15d;
			correctText = tempNumber.ToString(GetDecimalPoints((int)tempNumber)); 
			correctText += " Quad";
		}
		else if (newNumber >= 1e12d)
		{
			tempNumber = newNumber / 1e12d;
			correctText = tempNumber.ToString(GetDecimalPoints((int)tempNumber)); 
			correctText += " Trill";
		}
		else if (newNumber >= 1e9d)
		{
			tempNumber = newNumber / 1e9d;
			correctText = tempNumber.ToString(GetDecimalPoints((int)tempNumber)); 
			correctText += " Bill";
		}
		else if (newNumber >= 1e6d)
		{
			tempNumber = newNumber / 1e6d;
			correctText = tempNumber.ToString(GetDecimalPoints((int)tempNumber)); 
			correctText += " Mill";
		}
		else
		{
			// Values under a million, fractions included, are rounded to whole numbers with group
			// separators, so with comma separators 999,999.6 prints 1,000,000 without a suffix.
			correctText = newNumber.ToString("N0"); 
		}
		if (isNegative)
		{
			correctText = "-" + correctText;
		}
		return correctText;
	}

	public string AddOrdinal (int num)
	{
		// Zero and negative numbers come back as plain digits with no suffix.
		if( num <= 0 ) return num.ToString();
		
		// A last-two-digit value of 11, 12 or 13 takes th before the last-digit rule is applied,
		// so 112 gives 112th and 122 gives 122nd.
		switch(num % 100)
		{
		case 11:
		case 12:
		case 13:
			return num + "th";
		}
		
		switch(num % 10)
		{
		case 1:
			return num + "st";
		case 2:
			return num + "nd";
		case 3:
			return num + "rd";
		default:
			return num + "th";
		}
	}

	public string GetStepsText(int amount)
	{
		// Only exactly 1 is singular, so 0 and negative amounts read Steps.
		if (amount == 1) 
		{
			return "Step";
		}
		return "Steps";
	}
}
