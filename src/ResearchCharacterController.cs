/*
 * Shows a set of character objects that mirror one research's progress. It shows one object per
 * level, or all-or-nothing on whether the research is unlocked. It redraws whenever the research
 * manager raises its upgrade event. Awake and OnEnable add the handler, OnDisable and OnDestroy
 * remove it, and Awake also draws once straight away.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResearchCharacterController : GameClass
{

    public Transform[] characters;
    public ResearchID researchID;
    public bool checkForUnlockInstead;

    void Awake()
    {
        GetResearchManager().upgradeResearchOrSpell += UpdateMine;
        UpdateMine();
    }

    void OnDestroy()
    {
        GetResearchManager().upgradeResearchOrSpell -= UpdateMine;
    }

    void OnEnable()
    {

        GetResearchManager().upgradeResearchOrSpell += UpdateMine;
    }

    void OnDisable()
    {
        GetResearchManager().upgradeResearchOrSpell -= UpdateMine;
    }

    /// <summary>
    /// The research is looked up by ID on every call; FindResearchByID returns null for an ID
    /// missing from allResearch.
    /// </summary>
    public void UpdateMine()
    {
        ShowPrisoners(characters, GetResearchManager().FindResearchByID(researchID));
    }

    /// <summary>
    /// In level mode the first GetLevel() entries show and the rest hide: 5 characters at level 2
    /// shows indices 0 and 1, and a level above the array length shows them all. In unlock mode
    /// every entry shows or hides together.
    /// </summary>
    public void ShowPrisoners(Transform[] newPrisoners, Research research)
    {
        if (checkForUnlockInstead)
        {
            for (int i = 0; i < newPrisoners.Length; i++)
            {
                if (research.IsUnlocked())
                {
                    newPrisoners[i].gameObject.SetActive(true);
                }
                else
                {
                    newPrisoners[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < newPrisoners.Length; i++)
            {
                if (i < research.GetLevel())
                {
                    newPrisoners[i].gameObject.SetActive(true);
                }
                else
                {
                    newPrisoners[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
