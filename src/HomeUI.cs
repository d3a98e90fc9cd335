using UnityEngine;

public class HomeUI : UITab {

	public ResearchButton researchButton1; //The button for the first research in the grid
	public ResearchButton researchButton2; //The button for the second research in the grid
	
	//Gets the max page number to determine how many pages are required to display all research
	public override int GetMaxPageNumber () { 
		// Two research entries per page, rounded down: 5 entries gives 2, and 4 entries also gives
		// 2.
		return GetResearchManager().GetHomeResearchNumber() / 2;
	}
	
	//Sets the initial value of the buttons
	public override void SetButtons () { 
		// Page 3 shows indices 6 and 7.
		researchButton1.Initialize((pageNumber * 2), true);
		researchButton2.Initialize(((pageNumber * 2) + 1), true);
	}
	
	//Updates both buttons every cycle
	public override void UpdatePanel () { 
		researchButton1.UpdateButton();
		researchButton2.UpdateButton();

		// Re-initializing after the update reloads both buttons for the current page every cycle.
		SetButtons();
	}

	//Updates both buttons' research times every second
	public override void UpdateTime () { 
		researchButton1.UpdateResearchTime();
		researchButton2.UpdateResearchTime();
	}
}
