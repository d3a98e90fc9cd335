using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds every item in the game: the item tab's list of owned items, the two items of the day
/// sold at the shops, the victory items claimed with wins, the boss kill item and the bonuses
/// items give.
/// </summary>
public class ItemManager : GameClass {

	public Item[] items; //Every item in the game

	public const int refreshCost = 25; //Gems to pick new items of the day at once

	public void Initialize () {

	}

	/// <summary>
	/// Sum of every item's bonus for the side. An item unlocked only on the other side still counts
	/// when it affects both sides; an item owned on both sides counts once.
	/// </summary>
	public double GetBonus (BonusID bonusID, bool evil) {
		double amount = 0;

		for (int Loop = 0; Loop < items.Length; Loop++) {
			if (items[Loop].IsUnlocked(!evil) && items[Loop].IsUnlocked(evil) == false) {
				amount += items[Loop].GetBonusAmount(bonusID, evil, !evil);
			} else {
				amount += items[Loop].GetBonusAmount(bonusID, evil, evil);
			}
		}

		return amount;
	}

	/// <summary>
	/// Number of items the current side owns, shown four to a page in the item tab.
	/// </summary>
	public int GetActiveItemNumber () {
		return GetOwnedItems().Count;
	}

	/// <summary>
	/// The owned item at that place in the item tab, or null past the last one.
	/// </summary>
	public Item GetItemByOrder (int order) {
		List<Item> ownedItems = GetOwnedItems();

		if (order >= 0 && order < ownedItems.Count) {
			return ownedItems[order];
		}

		return null;
	}

	List<Item> GetOwnedItems () {
		List<Item> ownedItems = new List<Item>();

		for (int Loop = 0; Loop < items.Length; Loop++) {
			if (items[Loop].IsOwned(InVillainMode())) {
				ownedItems.Add(items[Loop]);
			}
		}

		return ownedItems;
	}

	Item FindItemByID (ItemID newItemID) {
		for (int Loop = 0; Loop < items.Length; Loop++) {
			if (items[Loop].itemID == newItemID) {
				return items[Loop];
			}
		}

		return null;
	}

	/// <summary>
	/// The consumable a boss kill gives.
	/// </summary>
	public Item GetBossKillItem () {
		return FindItemByID(ItemID.BossTrophy);
	}

	/// <summary>
	/// The cheapest victory item the current side does not own yet, or null when all are owned.
	/// </summary>
	public Item GetNextPrestigeItem () {
		Item nextItem = null;

		for (int Loop = 0; Loop < items.Length; Loop++) {
			if (items[Loop].costType == CostsType.Wins && items[Loop].IsOwned(InVillainMode()) == false) {
				if (nextItem == null || items[Loop].itemCost < nextItem.itemCost) {
					nextItem = items[Loop];
				}
			}
		}

		return nextItem;
	}

	//The item of the day is priced from the side's distance
	public double GetItemOfTheDayGoldCost (bool evil) {
		return GetGameManager().CalculateItemOfTheDayPrice(evil);
	}

	//Save keys of the two slots, e.g. "ItemOfTheDayPotion" and "ItemOfTheDayBoughtPotion"
	string GetSlotName (bool potionSlot) {
		if (potionSlot) {
			return "Potion";
		}
		return "Item";
	}

	/// <summary>
	/// The item (or potion) of the day, or null when none has been picked or none was left to pick.
	/// </summary>
	public Item GetItemOfTheDay (bool potionSlot) {
		string savedItem = GetSaveManager().GetSaveDataString("ItemOfTheDay" + GetSlotName(potionSlot));

		for (int Loop = 0; Loop < items.Length; Loop++) {
			if (items[Loop].itemID.ToString() == savedItem) {
				return items[Loop];
			}
		}

		return null;
	}

	public bool ItemOfTheDayBought (bool potionSlot) {
		return GetSaveManager().GetSaveData("ItemOfTheDayBought" + GetSlotName(potionSlot)) == 1;
	}

	//Marks the slot as bought until the next refresh
	public void BuyItemOfTheDay (bool potionSlot) {
		GetSaveManager().SaveData("ItemOfTheDayBought" + GetSlotName(potionSlot), 1);
	}

	/// <summary>
	/// Picks a new item and potion of the day at random and clears both bought flags. Only gold
	/// items are sold; equipment the current side has unlocked is left out, as it can't be bought
	/// again.
	/// </summary>
	public void Refresh () {
		PickItemOfTheDay(false);
		PickItemOfTheDay(true);
	}

	void PickItemOfTheDay (bool potionSlot) {
		List<Item> possibleItems = new List<Item>();
		ItemClass slotClass = ItemClass.Equipment;

		if (potionSlot) {
			slotClass = ItemClass.Potion;
		}

		for (int Loop = 0; Loop < items.Length; Loop++) {
			if (items[Loop].costType == CostsType.Gold && items[Loop].itemClass == slotClass && items[Loop].IsUnlocked(InVillainMode()) == false) {
				possibleItems.Add(items[Loop]);
			}
		}

		string newItem = string.Empty; //no item for the slot

		if (possibleItems.Count > 0) {
			newItem = possibleItems[UnityEngine.Random.Range(0, possibleItems.Count)].itemID.ToString();
		}

		GetSaveManager().SaveDataString("ItemOfTheDay" + GetSlotName(potionSlot), newItem);
		GetSaveManager().SaveData("ItemOfTheDayBought" + GetSlotName(potionSlot), 0);
	}

	/// <summary>
	/// A paid refresh of the items of the day; gems are taken only when the balance covers it.
	/// </summary>
	public void ConfirmRefreshItemOfTheDay () {
		if (GetGameManager().GetGems() >= refreshCost) {
			GetGameManager().AddGems(refreshCost * -1);
			Refresh();
			GetFlurryManager().LogGem("RefreshItemOfTheDay");
		} else {
			GetUIManager().ShowNotification(NotificationUI.notEnoughGems, 0, false);
		}
	}

	/// <summary>
	/// On prestige a consumable's effect ends with the battle, so its power goes back to zero on
	/// both sides.
	/// </summary>
	public void Reset () {
		for (int Loop = 0; Loop < items.Length; Loop++) {
			if (items[Loop].itemType == ItemType.Consumable) {
				items[Loop].Reset(true);
				items[Loop].Reset(false);
			}
		}
	}
}
