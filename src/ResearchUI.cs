/*
 * A UITab that shows one research per page through a single ResearchButton. The page count comes
 * from the research manager, SetButtons reloads the button for the current pageNumber, and timer
 * ticks only refresh the time text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResearchUI : UITab
{
    public ResearchButton researchButton;

    public override string GetTabName()
    {
        string tabName = string.Empty;

        // Curses is tested before the main-location check; any location not matched here gets an
        // empty name.
        if (GetLocation().locationID == LocationID.EvilCurses)
        {
            tabName = "Temple";
        }else if (IsMainLocation())
        {
            tabName = "Spells";
        }else if(GetLocation().locationID == LocationID.EvilPit)
        {
            tabName = "Pits";
        }else if(GetLocation().locationID == LocationID.GoodLab)
        {
            tabName = "Lab";
        }else if(GetLocation().locationID == LocationID.GoodBarracks)
        {
            tabName = "Barracks";
        }

        return tabName;
    }
    
    public override void UpdateTime()
    {
        researchButton.UpdateResearchTime();
    }
    
    public override int GetMaxPageNumber()
    {
        return GetResearchManager().GetActiveResearchNumber();
    }

    public override void SetButtons()
    {
        bool showLevel = true;
        // Barracks pages show a plain level count instead of "Lvl n/max".
        if (GetLocation().locationID == LocationID.GoodBarracks) showLevel = false;
        researchButton.Initialize(pageNumber, showLevel);
    }

    /// <summary>
    /// UpdateButton redraws the research already loaded, then SetButtons re-resolves the current
    /// page and redraws again through Initialize.
    /// </summary>
    public override void UpdatePanel()
    {
        researchButton.UpdateButton();
        SetButtons();
    }
}
