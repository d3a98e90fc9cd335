using UnityEngine;

public class ItemUI : UITab {

	public ItemButton itemButton1; //Button 1 in the grid
	public ItemButton itemButton2; //Button 2 in the grid
	public ItemButton itemButton3; //Button 3 in the grid
	public ItemButton itemButton4; //Button 4 in the grid

	public Transform emptyText; //Displayed when the player owns no items

	//Gets the max page number to determine how many pages are required to display all items
	public override int GetMaxPageNumber () { 
		// Four items per page, rounded down: 8 items gives 2, 7 gives 1.
		return GetItemManager().GetActiveItemNumber() / 4;
	}
	
	//Sets the initial value of the buttons
	public override void SetButtons () { 
		// Page 2 shows indices 8 to 11.
		itemButton1.Initialize((pageNumber * 4));
		itemButton2.Initialize((pageNumber * 4) + 1);
		itemButton3.Initialize((pageNumber * 4) + 2);
		itemButton4.Initialize((pageNumber * 4) + 3);
	}
	
	//Updates all of the buttons every cycle
	public override void UpdatePanel () { 

		//If the player has any items, we want to hide the empty text
		if(GetItemManager().GetActiveItemNumber() > 0){
			emptyText.gameObject.SetActive(false);
		} else {
			emptyText.gameObject.SetActive(true);
		}

		// Only the alignment labels refresh here; the buttons are not re-initialized each cycle,
		// so quantities shown can lag.
		itemButton1.UpdateButton();
		itemButton2.UpdateButton();
		itemButton3.UpdateButton();
		itemButton4.UpdateButton();
	}
}
