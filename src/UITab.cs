/*
 * Base for paged tabs. pageNumber is zero-based and clamped to 0..GetMaxPageNumber(), which
 * defaults to 1, meaning two pages, and is displayed one-based.
 */
using UnityEngine;

public class UITab : GameClass {
    public string tabName;
    public int pageNumber;
    public Transform panel;
    public bool hideMovePanel;
    public bool showGems;
    public bool showBossPoints;

    public virtual string GetTabName()
    {
        return tabName;
    }

    public virtual int GetMaxPageNumber()
    {
        return 1;
    }

    /// <summary>
    /// Clamps rather than wraps. From page 1, +3 with max 1 stays at 1, and from page 0, -2 stays
    /// at 0. Buttons and the panel are then refreshed in that order.
    /// </summary>
    public void ChangePageNumber(int modifier)
    {
        if (pageNumber + modifier > GetMaxPageNumber())
        {
            pageNumber = GetMaxPageNumber();
        }
        else if (pageNumber + modifier < 0)
        {
            pageNumber = 0;
        }
        else
        {
            pageNumber = pageNumber + modifier;
        }
        
        SetButtons();
        UpdatePanel();
    }

    public virtual void SetButtons()
    {
    }

    public virtual void UpdatePanel()
    {
    }

    public virtual void UpdateTime()
    {
    }

    public void HideTab()
    {
        panel.gameObject.SetActive(false);
    }
    
    public void ShowTab()
    {
        panel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Page 0 with max 1 shows "1/2".
    /// </summary>
    public string GetPageNumberAsString()
    {
        return (pageNumber + 1) + "/" + (GetMaxPageNumber() + 1);
    }
}
