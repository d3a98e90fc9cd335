/*
 * Shows cheats two per page: page p drives the buttons for positions 2p and 2p+1. The maximum page
 * number is the manager's count halved, so a count of 4 gives 2.
 */
using UnityEngine;

public class CheatUI : UITab
{
    public CheatButton cheatButton1;
    public CheatButton cheatButton2;

    public override int GetMaxPageNumber()
    {
        return this.GetCheatManager().GetActiveCheatNumber() / 2;
    }

    public override void UpdatePanel()
    {
        this.cheatButton1.UpdatePanel();
        this.cheatButton2.UpdatePanel();
    }

    public override void SetButtons()
    {
        this.cheatButton1.Initialize(base.pageNumber * 2);
        this.cheatButton2.Initialize((base.pageNumber * 2) + 1);
    }
}
