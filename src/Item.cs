using UnityEngine;

public enum ItemID { GoldRing, SwiftBoots, RubyAmulet, BossBlade, DamagePotion, GoldPotion, VictoryCrown, VictoryBanner, BossTrophy }

public enum ItemRarity { Common, Rare, Epic }

public enum ItemType { Active, Consumable, Passive }

public enum ItemClass { Equipment, Potion }

public enum CostsType { Gold, Gems, BossPoints, Wins }

//An item class for holding details about each item in the game
public class Item : GameClass {

	public ItemID itemID; //A unique numerical ID for the item (Each item in the enum ItemID)
	public ItemType itemType; //What type of item it is (Passive, Consumable, or Active)
	public ItemRarity itemRarity; //Determines how rare it is to steal the item from a boss
	public ItemClass itemClass; //If the item is magic, it's a potion
	public bool affectsBoth; //Determines if the item gives it's bonus to both GOOD and EVIL sides
	public string itemName; //The item's unique name
	public string itemDesc; //The bonus amount in text
	public Sprite itemIcon; //The sprite for the item
	
	//The expense to obtain the item
	public double itemCost;
	public CostsType costType;

	//Specifically used when determining the bonus based on powerups or items selected (Passive)
	public BonusID bonusID;
	public double effectValue;

	//Return the item's rarity
	public ItemRarity GetItemRarity () { 
		return itemRarity;	
	}

	//Returns the formatted text with color tags for each rarity level
public string GetRarityText () { 
		
		if(itemRarity == ItemRarity.Common){
			return "<color=#10CDFFFF>Common</color>";
		} else if(itemRarity == ItemRarity.Rare){
			return "<color=#FF0000FF>Rare</color>";
		} else if(itemRarity == ItemRarity.Epic){
			return "<color=#DD00F5FF>Epic</color>";
		} else {
			return string.Empty; //should never happen
		}
	}

	//Used to determine how the label for the UI should read
	public string GetActiveText () { 

		if(itemType == ItemType.Active){ //Player must activate the item before each battle
			return "Activate";
		} else if(itemType == ItemType.Consumable){ //Player just uses the item and the effect lasts until the battle ends
			return "Consume";
		} else if(itemType == ItemType.Passive){ //Effects apply whenever the item is owned
			return "Passive";
		}
		
		return string.Empty; //Returned only for an item type not handled above
	}

	//Single item purchase
	public void Purchase (bool purchaseItemOfTheDay) { 

		// ItemCostChecks deducts the cost, so it must stay after the unlock test to avoid charging
		// for an unlocked item. Consumables are never unlocked here, so they can be bought again
		// and again.
		if(IsUnlocked(InVillainMode()) == false && ItemCostChecks()){ //Player has just purchased the item
			if(itemType == ItemType.Consumable){
				AddItemQuantity(1, InVillainMode()); //increase item quantity by 1	
			} else {
				Unlock(InVillainMode()); //Item is unlocked
			}
			
			// Only gold-cost items go through the item of the day.
			if(purchaseItemOfTheDay && costType == CostsType.Gold){ //Purchase item of the day instead
				if(itemClass == ItemClass.Potion){ //If it's a potion
					GetFlurryManager().BoughtPotion(itemName);
					GetItemManager().BuyItemOfTheDay(true);
				} else {
					GetItemManager().BuyItemOfTheDay(false);
				}
			}

			//update the player interface
			GetUIManager().UpdatePanels();
			GetUIManager().coreUI.SetButtons();
		}
	}

	//Get the actual cost of the item - Item of the day is discounted
	public double GetCost () { 
		// Every gold-priced item uses the item of the day gold cost for the current side; itemCost
		// is used only for gems, boss points and wins.
		if(costType == CostsType.Gold){ //Item of the day
			return GetItemManager().GetItemOfTheDayGoldCost(InVillainMode());
		} else {
			return itemCost;
		}
	}
	
	//Determines if the player has enough to purchase the item
	public bool CanAfford () { 
		
		if(costType == CostsType.Gems){ //paid item
			// Gem and win costs are cut to int before comparing: a cost of 10.7 needs only 10.
			if(GetGameManager().GetGems() >= (int)GetCost()){ return true; } else { return false; }
			
		} else if(costType == CostsType.BossPoints){ //Boss required
			if(GetGameManager().GetEarnedBossPoints() >= GetCost()){ return true; } else { return false; }
			
		} else if(costType == CostsType.Wins){ //win amount
			if(GetGameManager().GetVictoryCount(InVillainMode()) >= (int)GetCost()){ return true; } else { return false; }
			
		} else { //Gold
			if(GetGameManager().GetGold() >= GetCost()){ return true; } else { return false; }
		}
	}

	//Determine if the player can afford the item and effects their total gold, gems, etc.
	public bool ItemCostChecks () { 
		
		if(costType == CostsType.Gems){ //paid item
			if(CanAfford()){ 
				// The cost is negated: a 50 gem item calls AddGems(-50).
				GetGameManager().AddGems((int)GetCost() * -1); //remove the gems required 
				GetFlurryManager().LogGem("Item" + itemID);
			} else { 
				GetUIManager().ShowNotification(NotificationUI.notEnoughGems, 0, false);
				return false;	
			} 
		} else if(costType == CostsType.BossPoints){ //Boss battles required
			if(CanAfford()){ 
				GetGameManager().AddEarnedBossPoints((int)GetCost() * -1); //remove the required boss battles
			} else { 
				GetUIManager().ShowNotification(NotificationUI.notEnoughBattlePoints, 0, false); 
				return false;	
			} 
		} else if(costType == CostsType.Wins){ //Win amount
			// Wins are checked but never spent; the victory count is left as it is.
			if(CanAfford()){ 
			} else { 
				GetUIManager().ShowNotification(NotificationUI.notEnoughBattlePoints, 0, false); 
				return false;	
			}
		} else if(CanAfford()){
			GetGameManager().AddGold(GetCost() * -1); //remove the required gold
		} else { 
			GetUIManager().ShowNotification(NotificationUI.notEnoughGold, 0, false); 
			return false;	
		}
		
		return true;
	}
	
	//Determine what the tooltip description should be
	public string GetDesc () { 
		return itemDesc;	
	}

	//See what the effect value is (Doesn't mean anything if it's an active item)
	public double GetEffectValue () { 
		return effectValue;
	}
	
	//Determines the bonus amount received by the item. It only applies if the parameters are correct
	public double GetBonusAmount (BonusID newBonusID, bool isSideEvil, bool isItemEvil) { 
		
		// With affectsBoth the two flags can differ: ownership of a passive item is checked with
		// isItemEvil, while consumable power is read with isSideEvil.
		if(isItemEvil == isSideEvil || affectsBoth){ //Item must match the alignment, or it applies to both
			if(bonusID == newBonusID){ //Item grants the same bonus as what is requested
				
				// The bonus is effectValue times the uses stored as power: 0.1 with 3 used gives
				// 0.3, even when no items are left.
				if(itemType == ItemType.Consumable){ //consumables are fractional and only apply on a per item basis
					return GetItemPowerBonus(isSideEvil);
				} else if(IsUnlocked(isItemEvil)){ //Passive item is owned
					return GetEffectValue(); 
				}
			}
		}

		return 0; //Item's effect doesn't apply
	}
	
	//Change how many items the player has by the amount specified
	public void AddItemQuantity (int amount, bool evil) { 
		SetItemQuantity(GetItemQuantity(evil) + amount, evil);
	}
	
	//Set the item quantity to the desired amount
	public void SetItemQuantity (int amount, bool evil) { 
		string alignment = "Good";
		if(evil){ alignment = "Evil"; }
		// The key is the ItemID name plus Quantity plus Good or Evil, e.g. GoldPotionQuantityEvil;
		// GetItemQuantity must build the same key.
		GetSaveManager().SaveData(itemID + "Quantity" + alignment, amount);
	}
	
	//Get the player's item quantity
	public int GetItemQuantity (bool evil) { 

		// Non-consumables always read 0, whatever is saved under their key.
		if(itemType != ItemType.Consumable){ //If it's not a consumable, we know the quantity is 0
			return 0;
		}

		string alignment = "Good";
		if(evil){ alignment = "Evil"; }
		return GetSaveManager().GetSaveData(itemID + "Quantity" + alignment);
	}
	
	//Determine if the item has been unlocked
	public bool IsUnlocked (bool evil) { 
		string alignment = "Good";
		if(evil){ alignment = "Evil"; }
		// Any saved value other than 1 counts as locked.
		if(GetSaveManager().GetSaveData(itemID + "Unlocked" + alignment) == 1){ return true; } else { return false; }
	}
	
	//Unlock the item
	public void Unlock (bool evil) { 
		string alignment = "Good";
		if(evil){ alignment = "Evil"; }
		GetSaveManager().SaveData(itemID + "Unlocked" + alignment, 1);
	}

	//Determine if the player owns the item
	public bool IsOwned (bool evil) { 
		
		if(itemType == ItemType.Consumable){ //Anything left means the user has the item
			if(GetItemQuantity(evil) > 0){ return true; } else { return false; }
		} else { //unlocked
			if(IsUnlocked(evil)){ return true; } else { return false; }
		}
	}
	
	//Player uses a consumable item from their inventory
	public void UseItem () { 
		bool evil = InVillainMode();
		
		if(itemType == ItemType.Consumable){ //Only consumables can be used
			// Using one moves it from quantity to power, so the bonus keeps growing until Reset
			// clears the power.
			if(GetItemQuantity(evil) > 0){ //Only use 1 if the player has any	
				AddItemPower(1, evil);	//increase the item power by 1
				AddItemQuantity(-1, evil); //remove the item used from the player's inventory
				GetUIManager().coreUI.SetButtons();	//update the player interface
			}
		}
	}

	//Gets the item's power bonus based on how many have been used
	public double GetItemPowerBonus (bool evil) { 
		return effectValue * GetItemPower(evil);
	}

	//Increase the item's power bonus by the amount specified
	public void AddItemPower (int amount, bool evil) { 
		SetItemPower(GetItemPower(evil) + amount, evil);	
	}
	
	//Sets the item's power bonus to the amount specified
	public void SetItemPower (int amount, bool evil) { 
		string alignment = "Good";
		if(evil){ alignment = "Evil"; }
		GetSaveManager().SaveData(itemID + "Power" + alignment, amount);
	}
	
	//Returns the item's power bonus
	public int GetItemPower (bool evil) { 
		
		if(itemType != ItemType.Consumable){ //Only consumables can have power
			return 0;
		}

		string alignment = "Good";
		if(evil){ alignment = "Evil"; }
		return GetSaveManager().GetSaveData(itemID + "Power" + alignment);
	}
	
	//Resets the item power bonus back to 0
	public void Reset(bool evil){
		// Only power is cleared; quantity and unlock state are kept.
		SetItemPower(0, evil);
	}
}
