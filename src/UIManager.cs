/*
 * Central switch for full-screen panels and holder of shared UI sprites. Every Show method ends up
 * in SetActivePanel, which hides all managed panels, records the new one as activeUI, shows it,
 * and calls its UpdatePanel. The method then sets a starting scale on the panel and calls its
 * Expandable.Expand. The chat transform is shown only with the core UI. The player, boss-kill, MTX
 * and video views hide it, while the perk and notification views leave it as it is.
 */
using UnityEngine;

public class UIManager : GameClass {
    public CoreUI coreUI;
    public MTXUI mtxUI;
    public PerkUI perkUI;
    public VideoUI videoUI;
    public NotificationUI notificationUI;
    public PlayerUI playerUI;
    public Transform chatUI;
    public BossKillUI bossKillUI;
    /// <summary>
    /// The last panel passed to SetActivePanel. UpdatePanels refreshes only this one.
    /// </summary>
    public UIMaster activeUI;

    public Sprite lockSprite;
    public Sprite upgradeSprite;
    public Sprite blankSprite;
    public Sprite tickSprite;
    public Sprite crossSprite;

    public Sprite goodPanel;
    public Sprite evilPanel;

    public Sprite activeLocationButton;
    public Sprite inactiveLocationButton;

    public Sprite goodButton;
    public Sprite evilButton;

    public Sprite goodShopButton;
    public Sprite evilShopButton;

    public Sprite questionMark;

    public Sprite merchantSprite;
    public Sprite gemSprite;

    public CriticalText criticalText;

    public Sprite[] rankSprites;

    /// <summary>
    /// rankNumber indexes the array directly, so a value outside 0..Length-1 throws
    /// IndexOutOfRangeException. Entries may be null, and UpgradeButton hides its badge in that
    /// case.
    /// </summary>
    public Sprite GetRankSprite(int rankNumber)
    {
        return rankSprites[rankNumber];
    }

    public Sprite GetEvilPanel()
    {
        return evilPanel;
    }

    public Sprite GetGoodPanel()
    {
        return goodPanel;
    }

    public void ShowActiveQuestPanel()
    {
        // The recap notification opens only while a quest is active, passing no gold and no army
        // swap.
        if (GetQuestManager().IsQuestActive())
        {
			GetUIManager().ShowNotification(NotificationUI.questRecap, 0d, false);
        }
    }

	public void ShowCredits()
	{
		GetUIManager().ShowNotification(NotificationUI.credits, 0d, false);
	}


	/// <summary>
	/// Hides the seven managed panels. chatUI is handled separately by each Show method.
	/// </summary>
	public void HidePanels()
    {
        coreUI.HideMainPanel();
        mtxUI.HideMainPanel();
        perkUI.HideMainPanel();
        videoUI.HideMainPanel();
        playerUI.HideMainPanel();
        notificationUI.HideMainPanel();
		bossKillUI.HideMainPanel();
    }

    /// <summary>
    /// Hiding everything first leaves the new panel as the only visible one. activeUI is assigned
    /// before UpdatePanels, so the refresh targets the new panel.
    /// </summary>
    public void SetActivePanel(UIMaster newUI)
    {
        HidePanels();
        activeUI = newUI;
        newUI.ShowMainPanel();
        UpdatePanels();
    }

    public void ShowPlayerUI(PlayerEntity player)
    {
        // Player data is set before SetActivePanel, so the UpdatePanel inside it already sees the
        // new player.
        chatUI.gameObject.SetActive(false);

        playerUI.SetActivePlayer(player);
        SetActivePanel(playerUI);
        // Starting scale before Expand: 0.5 for all panels except core, which uses 0.99.
        playerUI.mainPanel.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        playerUI.expandable.Expand();
    }

    public void ShowCoreUI()
    {
        chatUI.gameObject.SetActive(true);

        SetActivePanel(coreUI);
        coreUI.mainPanel.localScale = new Vector3(0.99f, 0.99f, 0.99f);
        coreUI.expandable.Expand();
    }

	public void ShowBossKillUI(bool fromBossKill)
	{
        chatUI.gameObject.SetActive(false);

        // The boss-kill flag is set before the panel's UpdatePanel runs.
        bossKillUI.SetFromBossKill(fromBossKill);
		SetActivePanel(bossKillUI);
		bossKillUI.mainPanel.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		bossKillUI.expandable.Expand();
	}

	public void ShowMTXUI()
	{
        chatUI.gameObject.SetActive(false);

        SetActivePanel(mtxUI);
        mtxUI.mainPanel.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        mtxUI.expandable.Expand();
    }

	public void ShowPerkUI()
	{
		SetActivePanel(perkUI);
		perkUI.mainPanel.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		perkUI.expandable.Expand();
	}

	public void ShowVideoUI()
	{
        chatUI.gameObject.SetActive(false);
        SetActivePanel(videoUI);
		videoUI.mainPanel.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		videoUI.expandable.Expand();
	}


    public void ShowNotification(int newNotification, double newGoldAmount, bool swappedArmy)
    {
        
        // SetActivePanel runs its UpdatePanel before the message data is initialised on the next
        // line. The same order applies to every notification variant below.
        SetActivePanel(notificationUI);
        notificationUI.InitializeMessage(newNotification, newGoldAmount, swappedArmy);
        notificationUI.mainPanel.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        notificationUI.expandable.Expand();
	}

	public void ShowUnlockHeroNotification(int newNotification, PlayerEntity newPlayerEntity)
	{

		SetActivePanel(notificationUI);
		notificationUI.InitializeUnlockMessage(newNotification, newPlayerEntity);
		notificationUI.mainPanel.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		notificationUI.expandable.Expand();
	}

	public void ShowResearchNotification(int newNotification, Location newLocation)
	{
		SetActivePanel(notificationUI);
		notificationUI.InitializeResearchMessage(newNotification, newLocation);
		notificationUI.mainPanel.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		notificationUI.expandable.Expand();
	}

	public void ShowCorrectCode(int newNotification, Code newCode)
	{
		SetActivePanel(notificationUI);
		notificationUI.InitializeNewCode(newNotification, newCode);
		notificationUI.mainPanel.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		notificationUI.expandable.Expand();
	}

	public void ShowMemberNotification(int newNotification, int newGems, int newDays)
	{
		SetActivePanel(notificationUI);
		notificationUI.InitializeMemberMessage(newNotification, newGems, newDays);
		notificationUI.mainPanel.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		notificationUI.expandable.Expand();
	}

	public void ShowResearchSpeedNotification(int newNotification, Research newResearch)
	{
		SetActivePanel(notificationUI);
		notificationUI.InitializeSpeedResearchMessage(newNotification, newResearch);
		notificationUI.mainPanel.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		notificationUI.expandable.Expand();
	}

	public void ShowItemDetailsNotification(int newNotification, Item newItem, bool purchaseItemOfTheDay)
    {
        SetActivePanel(notificationUI);
        notificationUI.InitializeItemDetailsMessage(newNotification, newItem, purchaseItemOfTheDay);
        notificationUI.mainPanel.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        notificationUI.expandable.Expand();
    }

    /// <summary>
    /// activeUI must already have been set by SetActivePanel, otherwise this call dereferences
    /// null.
    /// </summary>
    public void UpdatePanels()
    {
        activeUI.UpdatePanel();
    }
}
