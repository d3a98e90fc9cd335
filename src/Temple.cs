/*
 * Mirrors the first three location-1 research entries onto three stacks of scene objects and their
 * curse markers. Research index 0, 1 and 2 drive stack1/curse1, stack2/curse2 and stack3/curse3.
 * UpdateTemple is subscribed to the research manager's upgradeResearchOrSpell event, so each
 * upgrade or spell refreshes the display. It also runs on Awake and OnEnable, and the handler is
 * removed on OnDisable and OnDestroy.
 */
using UnityEngine;

public class Temple : GameClass {

    public Transform[] stack1;
    public Transform curse1;

    public Transform[] stack2;
    public Transform curse2;

    public Transform[] stack3;
    public Transform curse3;
    
	// Use this for initialization
	void Awake () {
        GetResearchManager().upgradeResearchOrSpell += UpdateTemple;
        UpdateTemple();
	}

    void OnDestroy()
    {
        GetResearchManager().upgradeResearchOrSpell -= UpdateTemple;
    }

    void OnEnable()
    {
        GetResearchManager().upgradeResearchOrSpell += UpdateTemple;
        UpdateTemple();
    }

    void OnDisable()
    {
        GetResearchManager().upgradeResearchOrSpell -= UpdateTemple;
    }

    public void UpdateTemple()
    {
        // The research level decides how many pieces of each stack are visible and how high its
        // curse sits.
        PositionStack(stack1, curse1, GetResearchManager().GetLocation1ResearchByOrder(0).GetLevel());
        PositionStack(stack2, curse2, GetResearchManager().GetLocation1ResearchByOrder(1).GetLevel());
        PositionStack(stack3, curse3, GetResearchManager().GetLocation1ResearchByOrder(2).GetLevel());

        // Curse visibility depends only on whether the research is unlocked, not on its level.
        if (GetResearchManager().GetLocation1ResearchByOrder(0).IsUnlocked())
        {
            curse1.gameObject.SetActive(true);
        }
        else
        {
            curse1.gameObject.SetActive(false);
        }

        if (GetResearchManager().GetLocation1ResearchByOrder(1).IsUnlocked())
        {
            curse2.gameObject.SetActive(true);
        }
        else
        {
            curse2.gameObject.SetActive(false);
        }

        if (GetResearchManager().GetLocation1ResearchByOrder(2).IsUnlocked())
        {
            curse3.gameObject.SetActive(true);
        }
        else
        {
            curse3.gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Activates the first `level` entries of newStack and deactivates the rest. For example, level
    /// 3 on a five-piece stack shows pieces 0–2 and hides 3–4. A level above the length shows every
    /// piece, and a level of 0 or less hides them all.
    /// </summary>
    public void PositionStack(Transform[] newStack, Transform newCurse,int level)
    {
        for (int i = 0; i < newStack.Length; ++i)
        {
            if (i < level)
            {
                newStack[i].gameObject.SetActive(true);
            }
            else
            {
                newStack[i].gameObject.SetActive(false);
            }
        }

        // Only the curse's local y changes, by 0.5 per level, so level 4 puts it at y = 2.0 while
        // x and z are kept.
        newCurse.localPosition = new Vector3(newCurse.localPosition.x, level * 0.5f, newCurse.localPosition.z);
    }
}
