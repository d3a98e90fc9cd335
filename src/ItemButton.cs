using UnityEngine.UI;
using UnityEngine;

public class ItemButton : GameClass {

	public Item activeItem; //Item associated with the button

	//Item Detailes
	public Image spellIcon;
	public Text itemName;
	public Text itemDesc;
	public Text itemRarity;
	public Text itemActiveText;
	public Text itemQuantity;

	public Button itemButton; //the button

	//Shows the item's details if the player owns it
	public void PressButton () {
		// Consumables count as owned only while their quantity is above 0.
		if(activeItem.IsOwned(InVillainMode())){
			GetUIManager().ShowItemDetailsNotification(NotificationUI.itemDetails, activeItem, false);
		}
	}

	//Updates the item button
	public void UpdateButton () {

		if(activeItem != null){
			// Without affectsBoth, the label shows the side currently played.
			if(activeItem.affectsBoth){ //Item affects both alignments
				itemActiveText.text = ("Both");

			} else if(InVillainMode()){ //Shows either good or evil for the alignment that the items affect
				itemActiveText.text = ("Evil");

			} else {
				itemActiveText.text = ("Good");
			}
		}
	}

	//Creates the item button
	public void Initialize (int number) {
		activeItem = GetItemManager().GetItemByOrder(number);
		
		if(activeItem != null){

			if(activeItem.itemType == ItemType.Passive){ //can't be toggled on as an active ability
				itemButton.gameObject.SetActive(false);
			} else {
				itemButton.gameObject.SetActive(true);
			}

			//Setup the button labels / Icons	
			spellIcon.sprite = activeItem.itemIcon;
			itemName.text = activeItem.itemName;
			itemDesc.text = activeItem.GetDesc();
			itemRarity.text = activeItem.GetRarityText();

			if(activeItem.itemType == ItemType.Consumable){ //Quantity only show on consumables
				// The quantity is read only here, so it changes on screen only when Initialize
				// runs again.
				itemQuantity.text = "<size=30>x</size>" + activeItem.GetItemQuantity(InVillainMode());
			} else {
				itemQuantity.text = "<size=35></size>"; //nothing is displayed, but it is still required or it won't fit on the grid layout correctly
			}

			UpdateButton();
			gameObject.SetActive(true); //make the button visible
		} else {
			// The labels keep their previous values while hidden.
			gameObject.SetActive(false); //hide the button
		}
	}
}
