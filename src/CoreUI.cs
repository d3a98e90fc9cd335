/*
 * Drives the main game screen's persistent interface: currency, distance and kill counters, the
 * boss and quest panels, the mode banner, spell and boost buttons, per-location menu button
 * groups, and the set of tab panels with one active at a time. Each optional button's reveal state
 * is saved under its name plus "Button": CheckButtons raises a state from 0 to 1 when a progress
 * threshold is met, AdvanceButtons moves 1 to 2, and UpdateButtons reads 1 as pulsing and 2 as
 * shown without pulsing. OnEnable starts two self-restarting coroutines, refreshing buttons every
 * 0.1 seconds and distance every second. SwitchTab sets activeTab and then calls UpdatePanel, the
 * full refresh that ends by delegating to that tab; UpdatePanel, ChangePageNumber, SetButtons and
 * UpdateTime dereference activeTab, so a tab must be switched to or assigned before they run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CoreUI : UIMaster
{
    public Expandable expandable;
    public Text killCountTarget;
    public Text distanceText;
    public Text pageNumberText;
    public Text gemAmountText;
    public Text coinAmountText;
    public Text bossPointAmountText;
    public Text tabTitle;
    public Image mainButton;
    public Image swapButton;
    public Text mainMessage;
    public HeroUI heroUI;
    public ResearchUI researchUI;
    public TravelUI travelUI;
    public GemUI gemUI;
    public OptionsUI optionsUI;
    public HomeUI homeUI;
    public ItemUI itemUI;
    public AchievementsUI achievementsUI;
    public UnlockCharacterUI unlockCharacterUI;
    public CheatUI cheatUI;
    public BattleUI battleUI;
    public MineClaimUI mineClaimUI;
    public PrestigeUI prestigeUI;
    public ShopUI shopUI;
    public CodeUI codeUI;
    /// <summary>
    /// Tab currently shown; in this class it is written only by SwitchTab, and several methods use
    /// it without a null check.
    /// </summary>
    public UITab activeTab;
    public Button spell1;
    public Button spell2;
    public Button spell3;
    public Image spell1Image;
    public Image spell2Image;
    public Image spell3Image;
    public Text spell1Cooldown;
    public Text spell2Cooldown;
    public Text spell3Cooldown;
    public Transform skullDistanceHolder;
    public Transform heartDistanceHolder;
    public Transform movePanel;
    public Transform persistantMenuButtons;
    public Transform coreMenuButtons;
    public Transform labMenuButtons;
    public Transform barracksMenuButtons;
    public Transform prisonMenuButtons;
    public Transform homeMenuButtons;
    public Transform cheatMenuButtons;
    public Transform battleMenuButtons;
    public Transform cursesMenuButtons;
    public Transform mineMenuButtons;
    /// <summary>
    /// Held as an Image rather than a Transform because UpdatePanel swaps its sprite between the
    /// good and evil shop buttons.
    /// </summary>
    public Image shopMenuButtons;
    public Transform main;
    public Transform top;
    public Transform boss;
    public Expandable bossExpandable;
    public Text bossName;
    public Text bossTime;
    public ProgressBar bossHealth;
    public UICharacterIcon bossIcon;
    public Text mode;
    public Expandable gemExpandable;
    public Expandable bossPointExpandable;
    public Expandable goldExpandable;
    public Expandable spellButtonExpand;
    public Expandable swapButtonExpand;
    public Expandable achieveButtonExpand;
    public Expandable powersButtonExpand;
    public Expandable travelButtonExpand;
    public Image gemButton;
    public Transform swapHolder;
    public Transform swapText;
    public Transform goodSpell;
    public Transform evilSpell;
    public Expandable gemButtonExpandable;
    public RectTransform questPanel;
    public UICharacterIcon questIcon;
    public Text questTarget;
    public Text dpsBoostTime;
    public Text goldBoostTime;
    public Button dpsBoostButton;
    public Button goldBoostButton;
    public Expandable dpsBoostExpand;
    public Expandable goldBoostExpand;
    public Button itemButton;
    public Expandable itemExpand;
    /// <summary>
    /// Moved sideways by UpdateQuestPanel to make room for the quest panel and hidden by
    /// UpdateKillCount outside the main location.
    /// </summary>
    public RectTransform swapArmy;
    /// <summary>
    /// Sits at y -20 while the gem holder is hidden and drops to y -65 once it is shown, so the two
    /// never overlap.
    /// </summary>
    public RectTransform bossPointholder;
    public RectTransform gemHolder;

    public void UpdateQuestTarget()
    {
        // Shows progress as current over target, for example 3 and 10 give "3/10".
        questTarget.text = GetQuestManager().GetQuestCurrent() + "/" + GetQuestManager().GetQuestTarget();
    }

    public void UpdateDPSBoostTime()
    {
        dpsBoostTime.text = GetGameManager().ConvertIntToTime(GetAdvertManager().GetDPSBoostTime(), 20, false);
    }

    public void UpdateGoldBoostTime()
    {
        goldBoostTime.text = GetGameManager().ConvertIntToTime(GetAdvertManager().GetGoldBoostTime(), 20, false);
    }

    /// <summary>
    /// The quest panel shows only while a quest is active at the main location. Traced: quest
    /// active with NewPlayer state 0 puts swapArmy at 245 + 100 = 345 and the quest panel at 345;
    /// no quest with NewPlayer state 1 leaves swapArmy at 345.
    /// </summary>
    public void UpdateQuestPanel()
    {
        UpdateQuestTarget();
        if (GetQuestManager().IsQuestActive() && IsMainLocation())
        {
            questIcon.SetImage(GetQuestManager().GetQuestSkeleton());
            questPanel.gameObject.SetActive(true);
            swapArmy.anchoredPosition = new Vector2(245f, 650f);
        }
        else
        {
            questPanel.gameObject.SetActive(false);
            swapArmy.anchoredPosition = new Vector2(345f, 650f);
        }

        // While NewPlayer is still 0 the gem button is hidden (see UpdateButtons), so both panels
        // shift right by 100 into the freed space.
        float offset = 0f;
        if (GetButton("NewPlayer") == 0)
        {
            offset = 100f;
            questPanel.anchoredPosition = new Vector2(345f, 655f);
        }
        else
        {
            questPanel.anchoredPosition = new Vector2(245f, 655f);
        }
        // Safe to add because swapArmy's position was set absolutely just above, so repeated calls
        // do not accumulate the offset.
        swapArmy.anchoredPosition += new Vector2(offset, 0f);
    }

    /// <summary>
    /// Waits 0.1 seconds, runs CheckButtons, then starts a fresh copy of itself instead of looping,
    /// so each pass is a new coroutine.
    /// </summary>
    IEnumerator CheckButtonsIEnumerator()
    {
        yield return new WaitForSeconds(0.1f);
        CheckButtons();
        StartCoroutine(CheckButtonsIEnumerator());
    }

    /// <summary>
    /// Appends "Button" to the name, so "Spell" reads the saved "SpellButton" value.
    /// </summary>
    public int GetButton(string buttonName)
    {
        return GetSaveManager().GetSaveData(buttonName + "Button");
    }

    /// <summary>
    /// Sets the travel state to 1, which UpdateButtons reads as pulse; nothing is redrawn here, so
    /// it shows on the next CheckButtons pass or UpdatePanel.
    /// </summary>
    public void SetTravelButtonToFlash()
    {
        GetSaveManager().SaveData("TravelButton", 1);
    }

    /// <summary>
    /// Only a state of 1 advances to 2, so a button not yet revealed (0) or already acknowledged
    /// (2) is left unchanged, and the redraw happens only when something changed.
    /// </summary>
    public void AdvanceButtons(string buttonName)
    {
        if (GetButton(buttonName) == 1)
        {
            GetSaveManager().SaveData(buttonName + "Button", 2);
            UpdateButtons();
        }
    }

    /// <summary>
    /// Each rule only raises a state from 0 to 1 and never lowers it. Thresholds: gold strictly
    /// above 100, distance of at least 150 for gold boost, 200 for items and 250 for DPS boost. At
    /// distance 200 Item and GoldBoost are revealed but not DPSBoost; any prestige level above 0
    /// reveals Item whatever the distance.
    /// </summary>
    public void CheckButtons()
    {
        if (GetButton("Spell") == 0 && GetGameManager().GetGold() > 100d)
        {
            GetSaveManager().SaveData("SpellButton", 1);
        }
        if (GetButton("Powers") == 0 && GetAchievementManager().GetNumberOfCompletedAchievements() > 0)
        {
            GetSaveManager().SaveData("PowersButton", 1);
        }
        if (GetButton("DPSBoost") == 0 && GetGameManager().GetDistance() >= 250d)
        {
            GetSaveManager().SaveData("DPSBoostButton", 1);
        }
        if (GetButton("GoldBoost") == 0 && GetGameManager().GetDistance() >= 150d)
        {
            GetSaveManager().SaveData("GoldBoostButton", 1);
        }
        if (GetButton("Item") == 0 && (GetGameManager().GetDistance() >= 200d || GetGameManager().GetPrestigeLevel() > 0))
        {
            GetSaveManager().SaveData("ItemButton", 1);
        }
        // Placed after the Powers rule so that Powers being revealed in this same pass also
        // reveals NewPlayer in this pass; reordering would delay it by one tick.
        if (GetButton("NewPlayer") == 0 && GetButton("Powers") > 0)
        {
            GetSaveManager().SaveData("NewPlayerButton", 1);
        }
        UpdateButtons();
    }

    /// <summary>
    /// State 0 hides the button and returns without touching its pulse. Otherwise the button is
    /// visible only at the main location, pulsing at state 1 and still at 2; the pulse is set even
    /// when the button is hidden away from the main location.
    /// </summary>
    void UpdateBoostableButton(string buttonName, Button button, Expandable buttonExpand)
    {
        if (GetButton(buttonName) == 0)
        {
            button.gameObject.SetActive(false);
            return;
        }

        button.gameObject.SetActive(IsMainLocation());
        if (GetButton(buttonName) == 2)
        {
            buttonExpand.StopConstantExpand();
        }
        else
        {
            buttonExpand.StartConstantExpand();
        }
    }

    public void UpdateButtons()
    {
        // At state 0 the spell button's pulse is left as it was; nothing is hidden here, as spell
        // visibility is handled by UpdateSpellButton.
        if (GetButton("Spell") != 0)
        {
            if (GetButton("Spell") == 2)
            {
                spellButtonExpand.StopConstantExpand();
            }
            else
            {
                spellButtonExpand.StartConstantExpand();
            }
        }

        UpdateBoostableButton("DPSBoost", dpsBoostButton, dpsBoostExpand);
        UpdateBoostableButton("GoldBoost", goldBoostButton, goldBoostExpand);
        UpdateBoostableButton("Item", itemButton, itemExpand);

        // Before NewPlayer is revealed the gem button and gem counter are hidden and the boss
        // point counter moves up into their place.
        if (GetButton("NewPlayer") == 0)
        {
            gemButton.gameObject.SetActive(false);
            gemHolder.gameObject.SetActive(false);
            bossPointholder.anchoredPosition = new Vector2(-105f, -20f);
        }
        else
        {
            // Shows the merchant sprite until the new-player deal is unlocked, then the gem
            // sprite.
            if (!GetGameManager().NewPlayerDealUnlocked())
            {
                gemButton.sprite = GetUIManager().merchantSprite;
            }
            else
            {
                gemButton.sprite = GetUIManager().gemSprite;
            }
            bossPointholder.anchoredPosition = new Vector2(-105f, -65f);
            gemButton.gameObject.SetActive(true);
            gemHolder.gameObject.SetActive(true);
            if (GetButton("NewPlayer") == 2)
            {
                gemButtonExpandable.StopConstantExpand();
            }
            else
            {
                gemButtonExpandable.StartConstantExpand();
            }
        }

        // Unlike the other buttons, travel pulses only at state 1; both 0 and 2 stop it.
        if (GetButton("Travel") == 1)
        {
            travelButtonExpand.StartConstantExpand();
        }
        else
        {
            travelButtonExpand.StopConstantExpand();
        }

        if (GetButton("Powers") == 0)
        {
            powersButtonExpand.gameObject.SetActive(false);
        }
        else
        {
            powersButtonExpand.gameObject.SetActive(true);
            if (GetButton("Powers") == 2)
            {
                powersButtonExpand.StopConstantExpand();
            }
            else
            {
                powersButtonExpand.StartConstantExpand();
            }
        }

        // Same test UpdateKillCount uses to replace the kill counter with the swap text, so the
        // button pulses exactly when swapping is shown as available.
        if (GetGameManager().GetKillCount() >= GetGameManager().GetKillCountTarget())
        {
            swapButtonExpand.StartConstantExpand();
        }
        else
        {
            swapButtonExpand.StopConstantExpand();
        }

        // Pulses while at least one achievement is unclaimed.
        if (GetAchievementManager().GetNumberOfUnclaimedAchievements() == 0)
        {
            achieveButtonExpand.StopConstantExpand();
        }
        else
        {
            achieveButtonExpand.StartConstantExpand();
        }
    }

    public void UpdateBossHealthBar(double currentHealth, double maxHealth)
    {
        bossHealth.UpdateProgressBar(currentHealth, maxHealth);
    }

    public void UpdateBossTime(int currentTime)
    {
        bossTime.text = GetGameManager().ConvertIntToTime(currentTime, 30, true);
    }

    /// <summary>
    /// Scale is set to zero first so Expand animates the panel up from nothing; UpdatePanel then
    /// decides whether the boss panel is active at all.
    /// </summary>
    public void ShowBossPanel()
    {
        boss.localScale = new Vector3(0f, 0f, 0f);
        bossExpandable.Expand();
        UpdatePanel();
    }

    public void SetBossNameText(string newBossName)
    {
        bossName.text = newBossName;
    }

    public void SetBossIcon(Skeleton newBossSkeleton)
    {
        bossIcon.SetImage(newBossSkeleton);
    }

    /// <summary>
    /// Currency codes: 1 pulses gold, 2 gems, 3 boss points; any other value does nothing.
    /// </summary>
    public void PulseAmount(int typeOfCurrency)
    {
        if (typeOfCurrency == 3)
        {
            bossPointExpandable.ExpandAndShrink();
        }
        else if (typeOfCurrency == 1)
        {
            goldExpandable.ExpandAndShrink();
        }
        else if (typeOfCurrency == 2)
        {
            gemExpandable.ExpandAndShrink();
        }
    }

    /// <summary>
    /// The first matching case wins, so the order sets priority: with both doom and double damage
    /// active, only the doom text shows. "Boss Approaching" needs boss mode, no fight yet, and the
    /// level moving.
    /// </summary>
    public void UpdateModeText()
    {
        if (GetLevelManager().DoomMode())
        {
            mode.text = "DOOM (x25 Damage)";
            mode.gameObject.SetActive(true);
        }
        else if (GetLevelManager().GoldRainMode())
        {
            mode.text = "Raining Gold";
            mode.gameObject.SetActive(true);
        }
        else if (GetLevelManager().IsInTripleMode())
        {
            mode.text = "Triple Damage";
            mode.gameObject.SetActive(true);
        }
        else if (GetLevelManager().IsInDoubleMode())
        {
            mode.text = "Double Damage";
            mode.gameObject.SetActive(true);
        }
        else if (GetGameManager().IsInBossMode() && !GetGameManager().IsInBossFightMode() && GetLevelManager().IsMoving())
        {
            mode.text = "Boss Approaching";
            mode.gameObject.SetActive(true);
        }
        else
        {
            mode.gameObject.SetActive(false);
        }
    }

    public void ShowMessage(string newText)
    {
        mainMessage.text = newText;
        mainMessage.gameObject.SetActive(true);
    }

    public void HideMessage()
    {
        mainMessage.gameObject.SetActive(false);
    }

    public void HideMessageImmediate()
    {
        mainMessage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Spells are fetched by order 0 to 2 to match the spell1 to spell3 buttons and texts.
    /// </summary>
    public void RefreshSpellCoolDown()
    {
        int spell1Time = GetSpellManager().GetSpellByOrder(0).GetCoolDown();
        int spell2Time = GetSpellManager().GetSpellByOrder(1).GetCoolDown();
        int spell3Time = GetSpellManager().GetSpellByOrder(2).GetCoolDown();
        SetSpellTime(spell1Cooldown, spell1Time, spell1);
        SetSpellTime(spell2Cooldown, spell2Time, spell2);
        SetSpellTime(spell3Cooldown, spell3Time, spell3);
    }

    /// <summary>
    /// A cooldown of zero or below means ready: the button is enabled and its text cleared. Any
    /// positive time disables the button and shows the formatted time.
    /// </summary>
    void SetSpellTime(Text cooldownText, int spellTime, Button spellButton)
    {
        if (spellTime <= 0)
        {
            spellButton.interactable = true;
            cooldownText.text = string.Empty;
        }
        else
        {
            spellButton.interactable = false;
            cooldownText.text = GetGameManager().ConvertIntToTime(spellTime, 20, true);
        }
    }

    /// <summary>
    /// Every group is hidden first so that at most one location group is shown afterwards. In
    /// battle mode the persistent group is hidden as well and nothing else shows.
    /// </summary>
    public void UpdateMenuButtons()
    {
        HideMenuButtons();
        if (GetLevelManager().IsInBattleMode())
        {
            persistantMenuButtons.gameObject.SetActive(false);
            return;
        }

        persistantMenuButtons.gameObject.SetActive(true);
        // The top bar is hidden throughout boss mode, matching UpdatePanel.
        top.gameObject.SetActive(!GetGameManager().IsInBossMode());

        LocationID locationID = GetLocation().locationID;
        // Branches are tried in order and the first match wins; a location matching none of them
        // leaves every location group hidden.
        if (IsMainLocation())
        {
            coreMenuButtons.gameObject.SetActive(true);
        }
        else if (locationID == LocationID.GoodBarracks)
        {
            barracksMenuButtons.gameObject.SetActive(true);
        }
        else if (locationID == LocationID.EvilCurses)
        {
            cursesMenuButtons.gameObject.SetActive(true);
        }
        else if (locationID == LocationID.EvilPit)
        {
            mineMenuButtons.gameObject.SetActive(true);
        }
        else if (locationID == LocationID.EvilShop || locationID == LocationID.GoodShop)
        {
            shopMenuButtons.gameObject.SetActive(true);
        }
        else if (locationID == LocationID.GoodLab)
        {
            labMenuButtons.gameObject.SetActive(true);
        }
        else if (IsHomeLocation())
        {
            homeMenuButtons.gameObject.SetActive(true);
        }
        else if (locationID == LocationID.EvilPrison || locationID == LocationID.GoodPrison)
        {
            prisonMenuButtons.gameObject.SetActive(true);
        }
        else if (locationID == LocationID.EvilHermit || locationID == LocationID.GoodHermit)
        {
            cheatMenuButtons.gameObject.SetActive(true);
        }
        else if (IsBattleLocation())
        {
            battleMenuButtons.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Chooses the default tab for the current location. The curses, lab and barracks locations all
    /// open the research tab; a location matching no branch leaves the active tab as it was.
    /// </summary>
    public void SetToDefaultUI()
    {
        if (IsMainLocation())
        {
            PressHeroTab();
        }
        else if (IsBattleLocation())
        {
            PressBattleTab();
        }
        else if (IsHomeLocation())
        {
            PressPrestigeTab();
        }
        else
        {
            LocationID locationID = GetLocation().locationID;
            if (locationID == LocationID.EvilCurses)
            {
                PressResearchTab();
            }
            else if (locationID == LocationID.EvilPit)
            {
                PressMineClaimTab();
            }
            else if (locationID == LocationID.EvilPrison || locationID == LocationID.GoodPrison)
            {
                PressUnlockCharacterTab();
            }
            else if (locationID == LocationID.EvilHermit || locationID == LocationID.GoodHermit)
            {
                PressCheatTab();
            }
            else if (locationID == LocationID.GoodLab || locationID == LocationID.GoodBarracks)
            {
                PressResearchTab();
            }
            else if (locationID == LocationID.EvilShop || locationID == LocationID.GoodShop)
            {
                PressShopTab();
            }
        }
    }

    /// <summary>
    /// Hides all ten location groups but not persistantMenuButtons, which UpdateMenuButtons
    /// controls separately.
    /// </summary>
    public void HideMenuButtons()
    {
        coreMenuButtons.gameObject.SetActive(false);
        barracksMenuButtons.gameObject.SetActive(false);
        homeMenuButtons.gameObject.SetActive(false);
        prisonMenuButtons.gameObject.SetActive(false);
        cheatMenuButtons.gameObject.SetActive(false);
        battleMenuButtons.gameObject.SetActive(false);
        cursesMenuButtons.gameObject.SetActive(false);
        mineMenuButtons.gameObject.SetActive(false);
        labMenuButtons.gameObject.SetActive(false);
        shopMenuButtons.gameObject.SetActive(false);
    }

    /// <summary>
    /// Passing null hides all fifteen tabs and the main container; otherwise main stays active and
    /// every tab except tabToShow is hidden.
    /// </summary>
    public void HideTabs(UITab tabToShow)
    {
        main.gameObject.SetActive(tabToShow != null);

        HideTab(heroUI, tabToShow);
        HideTab(researchUI, tabToShow);
        HideTab(travelUI, tabToShow);
        HideTab(gemUI, tabToShow);
        HideTab(optionsUI, tabToShow);
        HideTab(homeUI, tabToShow);
        HideTab(itemUI, tabToShow);
        HideTab(achievementsUI, tabToShow);
        HideTab(unlockCharacterUI, tabToShow);
        HideTab(cheatUI, tabToShow);
        HideTab(battleUI, tabToShow);
        HideTab(mineClaimUI, tabToShow);
        HideTab(prestigeUI, tabToShow);
        HideTab(shopUI, tabToShow);
        HideTab(codeUI, tabToShow);
    }

    public void HideTab(UITab tabToCheck, UITab tabToShow)
    {
        // Compares references, so the tab about to be shown is skipped instead of being hidden and
        // shown again.
        if (tabToCheck != tabToShow)
        {
            tabToCheck.HideTab();
        }
    }

    public void PressHeroTab()
    {
        SwitchTab(heroUI);
    }

    /// <summary>
    /// activeTab is assigned before UpdatePanel because UpdatePanel reads it; the other tabs are
    /// hidden before this one is shown, and the move panel is hidden for tabs that ask for it.
    /// </summary>
    void SwitchTab(UITab tabToChange)
    {
        activeTab = tabToChange;
        HideTabs(activeTab);
        activeTab.ShowTab();
        movePanel.gameObject.SetActive(!activeTab.hideMovePanel);
        UpdatePanel();
    }

    public void PressCodeTab()
    {
        SwitchTab(codeUI);
    }

    public void PressResearchTab()
    {
        SwitchTab(researchUI);
    }

    public void PressTravelTab()
    {
        SwitchTab(travelUI);
    }

    public void PressGemTab()
    {
        SwitchTab(gemUI);
    }

    public void PressOptionsTab()
    {
        SwitchTab(optionsUI);
    }

    public void PressAchievementsTab()
    {
        SwitchTab(achievementsUI);
    }

    public void PressItemTab()
    {
        SwitchTab(itemUI);
    }

    public void PressHomeTab()
    {
        SwitchTab(homeUI);
    }

    public void PressCheatTab()
    {
        SwitchTab(cheatUI);
    }

    public void PressBattleTab()
    {
        SwitchTab(battleUI);
    }

    public void PressUnlockCharacterTab()
    {
        SwitchTab(unlockCharacterUI);
    }

    public void PressMineClaimTab()
    {
        SwitchTab(mineClaimUI);
    }

    public void PressPrestigeTab()
    {
        SwitchTab(prestigeUI);
    }

    public void PressShopTab()
    {
        SwitchTab(shopUI);
    }

    /// <summary>
    /// The currency subscription is made in Start as well as OnEnable, once; OnEnable skips it
    /// while the game manager is still null. The loops start on each enable, as disabling stops them.
    /// </summary>
    void Start()
    {
        // Removing before adding leaves the handler registered once even if OnEnable already added
        // it.
        GetGameManager().updateCurrency -= UpdateCurrency;
        GetGameManager().updateCurrency += UpdateCurrency;
    }

    void OnEnable()
    {
        StartCoroutine(CoreIEnumerator());
        StartCoroutine(CheckButtonsIEnumerator());
        if (GetGameManager() != null)
        {
            GetGameManager().updateCurrency += UpdateCurrency;
        }
        // Each enable resets the three counters to scale 1, so they start at normal size whatever
        // an earlier ExpandAndShrink left them at.
        gemExpandable.transform.localScale = new Vector3(1f, 1f, 1f);
        bossPointExpandable.transform.localScale = new Vector3(1f, 1f, 1f);
        goldExpandable.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    void OnDisable()
    {
        // Removing a handler that is not registered does nothing, so removing it in both OnDisable
        // and OnDestroy is harmless.
        GetGameManager().updateCurrency -= UpdateCurrency;
    }

    void OnDestroy()
    {
        GetGameManager().updateCurrency -= UpdateCurrency;
    }

    /// <summary>
    /// Refreshes the distance once a second, restarting itself the same way as
    /// CheckButtonsIEnumerator.
    /// </summary>
    IEnumerator CoreIEnumerator()
    {
        yield return new WaitForSeconds(1f);
        UpdateDistance();
        StartCoroutine(CoreIEnumerator());
    }

    void UpdateDistance()
    {
        double distance = GetGameManager().GetDistance();
        // The number is followed by a smaller label in a rich-text size tag; the cast truncates,
        // so a distance of 12.7 passes 12 to GetStepsText.
        distanceText.text = ConvertNumberToNiceNumber(distance) + " <size=25>" + GetStepsText((int)distance) + "</size>";
    }

    /// <summary>
    /// Registered on the game manager's updateCurrency in Start and OnEnable. Unearned boss points
    /// appear in brackets after the earned ones, for example earned 40 and unearned 5 give "40
    /// (+5)" after number formatting.
    /// </summary>
    public void UpdateCurrency()
    {
        string bossPointsText = ConvertNumberToNiceNumber(GetGameManager().GetEarnedBossPoints());
        if (GetGameManager().GetUnearnedBossPoints() > 0)
        {
            bossPointsText = ConvertNumberToNiceNumber(GetGameManager().GetEarnedBossPoints()) + " (+" + ConvertNumberToNiceNumber(GetGameManager().GetUnearnedBossPoints()) + ")";
        }
        bossPointAmountText.text = bossPointsText;
        gemAmountText.text = ConvertNumberToNiceNumber(GetGameManager().GetGems());
        coinAmountText.text = ConvertNumberToNiceNumber(GetGameManager().GetGold());
    }

    /// <summary>
    /// The active tab applies the change to its own page number; the page label and title are then
    /// read back from it.
    /// </summary>
    public void ChangePageNumber(int modifier)
    {
        activeTab.ChangePageNumber(modifier);
        pageNumberText.text = activeTab.GetPageNumberAsString();
        tabTitle.text = activeTab.GetTabName();
    }

    /// <summary>
    /// Outside the main location the whole swap panel is hidden. At the main location, 7 kills of
    /// 10 shows "7/10", while 10 of 10 hides the counter and shows the swap text.
    /// </summary>
    public void UpdateKillCount()
    {
        if (!IsMainLocation())
        {
            swapArmy.gameObject.SetActive(false);
            return;
        }

        swapArmy.gameObject.SetActive(true);
        if (GetGameManager().GetKillCount() >= GetGameManager().GetKillCountTarget())
        {
            swapHolder.gameObject.SetActive(false);
            swapText.gameObject.SetActive(true);
        }
        else
        {
            killCountTarget.text = GetGameManager().GetKillCount() + "/" + GetGameManager().GetKillCountTarget();
            swapHolder.gameObject.SetActive(true);
            swapText.gameObject.SetActive(false);
        }
    }

    public void UpdateBoostButtons()
    {
        // Each boost button is usable only while its boost is not running (time of zero or below)
        // and an advert is cached.
        dpsBoostButton.interactable = GetAdvertManager().GetDPSBoostTime() <= 0 && GetAdvertManager().ChartboostAdvertCached();
        goldBoostButton.interactable = GetAdvertManager().GetGoldBoostTime() <= 0 && GetAdvertManager().ChartboostAdvertCached();
    }

    /// <summary>
    /// Locked spells hide their button; unlocked ones show it with the spell's research icon.
    /// </summary>
    void UpdateSpellButton(int order, Button spellButton, Image spellImage)
    {
        if (GetSpellManager().GetSpellByOrder(order).IsUnlocked())
        {
            spellButton.gameObject.SetActive(true);
            spellImage.sprite = GetSpellManager().GetSpellByOrder(order).researchIcon;
        }
        else
        {
            spellButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Full refresh: button states, quest and boost timers, boss or top bar, kill count, currency
    /// and distance, then the active tab. Only the upper bound of the page is clamped before the
    /// tab redraws, for example page 5 with a maximum of 3 becomes 3.
    /// </summary>
    public override void UpdatePanel()
    {
        SetButtons();
        UpdateButtons();
        UpdateQuestPanel();
        UpdateDPSBoostTime();
        UpdateGoldBoostTime();

        if (GetGameManager().IsInBossMode())
        {
            // During boss mode the boss panel shows only while the fight is on, and the top bar
            // stays hidden.
            boss.gameObject.SetActive(GetGameManager().IsInBossFightMode());
            top.gameObject.SetActive(false);
        }
        else
        {
            boss.gameObject.SetActive(false);
            top.gameObject.SetActive(true);
        }

        UpdateBoostButtons();
        UpdateKillCount();
        tabTitle.text = activeTab.GetTabName();
        UpdateCurrency();
        if (activeTab.pageNumber > activeTab.GetMaxPageNumber())
        {
            activeTab.pageNumber = activeTab.GetMaxPageNumber();
        }
        activeTab.UpdatePanel();
        UpdateDistance();

        bool villain = InVillainMode();
        goodSpell.gameObject.SetActive(!villain);
        evilSpell.gameObject.SetActive(villain);
        skullDistanceHolder.gameObject.SetActive(villain);
        heartDistanceHolder.gameObject.SetActive(!villain);
        // The main button shows the current side's button and the swap button shows the opposite
        // side's, so the swap button always points to the other mode.
        if (villain)
        {
            mainButton.sprite = GetUIManager().evilButton;
            shopMenuButtons.sprite = GetUIManager().evilShopButton;
            swapButton.sprite = GetUIManager().goodButton;
        }
        else
        {
            mainButton.sprite = GetUIManager().goodButton;
            shopMenuButtons.sprite = GetUIManager().goodShopButton;
            swapButton.sprite = GetUIManager().evilButton;
        }

        pageNumberText.text = activeTab.GetPageNumberAsString();

        // Spell buttons exist only at the main location; elsewhere all three are hidden whatever
        // their unlock state.
        if (IsMainLocation())
        {
            RefreshSpellCoolDown();
            UpdateSpellButton(0, spell1, spell1Image);
            UpdateSpellButton(1, spell2, spell2Image);
            UpdateSpellButton(2, spell3, spell3Image);
        }
        else
        {
            spell1.gameObject.SetActive(false);
            spell2.gameObject.SetActive(false);
            spell3.gameObject.SetActive(false);
        }
    }

    public void SetButtons()
    {
        activeTab.SetButtons();
    }

    public void UpdateTime()
    {
        activeTab.UpdateTime();
    }
}
