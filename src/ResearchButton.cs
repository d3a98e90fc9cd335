/*
 * Drives one research or spell panel. Initialize takes a page index, asks the research manager for
 * the matching Research, and shows either the character image or the plain icon. It then calls
 * UpdateButton, which redraws the labels, currency holders, button sprite, speed panel and
 * progress caption from that research's state, and finishes with UpdateResearchTime for the timer
 * text. PressButton acts on the research (speed-up prompt, upgrade or unlock) and then asks the
 * core UI to redraw. Many of the UI references are null-checked, so the same script can sit on
 * panels that lack some of these elements.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResearchButton : GameClass {

    /// <summary>
    /// Null when the page index has no entry; Initialize then hides the whole object, and the
    /// update methods skip all their work.
    /// </summary>
    public Research activeResearch;
	public Text researchName, researchCost, researchDesc, researchNext,researchLevel,researchSideText,researchTime,researchTimeTitle,researchText,researchSpeedCost;
    public Image icon;
    public UICharacterIcon characterIcon;
    public Transform coinHolder,gemHolder,skullHolder,heartHolder,researchTimeHolder,researchTextHolder;
    public Button upgradeButton;
    public Transform speedPanel;
    /// <summary>
    /// True gives a one-based "Lvl n/max" label, false a plain "(level)" count; Initialize sets it
    /// and forces it off for EvilPitsMineGold.
    /// </summary>
    private bool showLevel;

    /// <summary>
    /// The order of checks matters. A timed research that is already running only opens the
    /// speed-up notification and returns before the redraw. Otherwise an unlocked research is
    /// upgraded unless it is at max level, and a locked one is unlocked. A maxed research, or a
    /// null activeResearch, just gets the redraw.
    /// </summary>
    public void PressButton()
    {
        if(activeResearch != null)
        {
            if(!activeResearch.DoesResearchInstantly() && activeResearch.IsResearching())
            {
                GetUIManager().ShowResearchSpeedNotification(NotificationUI.speedResearch, activeResearch);
                return;
            }
            if (activeResearch.IsUnlocked())
            {
                if (!activeResearch.IsMaxLevel())
                {
                    activeResearch.Upgrade();
                }
            }
            else
            {
                activeResearch.Unlock();
            }
        }
        GetUIManager().coreUI.UpdatePanel();
    }

    /// <summary>
    /// Instant researches show their fixed cooldown, maxed ones "N/A", and timed ones their
    /// countdown. Nothing is written when either the research or the text element is missing.
    /// </summary>
    public void UpdateResearchTime()
    {
        if (activeResearch != null && researchTime != null)
        {
            if(activeResearch.DoesResearchInstantly())
            {
                researchTime.text = GetGameManager().ConvertIntToTime(activeResearch.coolDown, 20, false);
            }else if (activeResearch.IsMaxLevel())
            {
                researchTime.text = "N/A";
            }else
            {
                // A current time of zero or less means the timer isn't running, so the full
                // duration is shown instead of 0.
                if(activeResearch.GetCurrentResearchTime() <= 0)
                {
                    researchTime.text = GetGameManager().ConvertIntToTime(activeResearch.GetResearchTotalTime(), 20, false);
                }else
                {
                    researchTime.text = GetGameManager().ConvertIntToTime(activeResearch.GetCurrentResearchTime(), 20, false);
                }
            }
        }
    }

    public void UpdateButton()
    {
        // Held at true, so the comparison it feeds below is the same as testing IsResearching()
        // directly.
        bool boolToCheck = true;
        if(activeResearch != null)
        {
            if (showLevel)
            {
                researchName.text = activeResearch.GetName();
                // GetLevel is shown plus one: a stored level of 2 with a max of 10 reads "Lvl
                // 3/10".
                researchLevel.text = "<size=25>Lvl </size>" + (activeResearch.GetLevel() + 1) + "/" + activeResearch.GetMaxLevel();
            }
            else
            {
                researchName.text = activeResearch.GetName();
                // "N0" adds group separators and drops decimals, so level 1500 reads "(1,500)"
                // under a culture that uses commas.
                researchLevel.text = "(" + activeResearch.GetLevel().ToString("N0") + ")";
            }

            // Only boss-point researches touch these holders: the skull shows in villain mode and
            // the heart otherwise. Other researches leave both as they were.
            if (activeResearch.costBossPoints)
            {
                if (InVillainMode())
                {
                    if(skullHolder != null)skullHolder.gameObject.SetActive(true);
                    if (heartHolder != null) heartHolder.gameObject.SetActive(false);
                }
                else
                {
                    if (skullHolder != null) skullHolder.gameObject.SetActive(false);
                    if (heartHolder != null) heartHolder.gameObject.SetActive(true);
                }
            }

            // Only coinHolder is null-checked, yet gemHolder is used inside, so a panel with a
            // coin holder must also have a gem holder.
            if (coinHolder != null)
            {
                if (activeResearch.costsGems)
                {
                    gemHolder.gameObject.SetActive(true);
                    coinHolder.gameObject.SetActive(false);
                }
                else
                {
                    coinHolder.gameObject.SetActive(true);
                    gemHolder.gameObject.SetActive(false);
                }
            }

            researchDesc.text = activeResearch.GetDesc();

            if(researchNext != null)
            {
                researchNext.text = activeResearch.GetNext();
            }

            if(researchSideText != null)
            {
                if (activeResearch.bonusType == BonusType.BothArmies)
                {
                    researchSideText.text = "Both";
                }else if (activeResearch.bonusType == BonusType.GoodArmy)
                {
                    researchSideText.text = "Good";
                }else if (activeResearch.bonusType == BonusType.EvilArmy)
                {
                    researchSideText.text = "Evil";
                }
            }

            // A maxed research locks the button with the tick sprite and "N/A" cost. Otherwise the
            // cost is shown as a negative number and the sprite reflects state: blank while a
            // timed research runs, upgrade when unlocked, lock when locked.
            if (activeResearch.IsMaxLevel())
            {
                upgradeButton.interactable = false;
                upgradeButton.image.sprite = GetUIManager().tickSprite;
                researchCost.text = "N/A";
            }else
            {
                researchCost.text = "-" + ConvertNumberToNiceNumber(activeResearch.GetCost());
                upgradeButton.interactable = true;

                if(activeResearch.IsResearching() == boolToCheck && !activeResearch.DoesResearchInstantly())
                {
                    upgradeButton.image.sprite = GetUIManager().blankSprite;
                }else
                {
                    if (activeResearch.IsUnlocked())
                    {
                        upgradeButton.image.sprite = GetUIManager().upgradeSprite;
                    }else
                    {
                        upgradeButton.image.sprite = GetUIManager().lockSprite;
                    }
                }
            }

            // Both are re-shown on every redraw, before the branches below may hide them again, so
            // a hidden state left by a previous research on this panel doesn't carry over.
            if (researchTimeHolder != null) researchTimeHolder.gameObject.SetActive(true);
            researchCost.gameObject.SetActive(true);

            // Timed researches that are running show the speed panel with its gem price and a
            // progress caption, and hide the cost and currency holders; idle ones hide the speed
            // panel and caption. Instant researches hide the speed panel and either drop the time
            // row or title it as a cooldown.
            if(!activeResearch.DoesResearchInstantly())
            {
                if(activeResearch.IsResearching())
                {
                    if(speedPanel != null)
                    {
                        speedPanel.gameObject.SetActive(true);
                        // Price comes from ResearchManager.CalculateGemCost: one gem plus one per
                        // full 180 seconds left.
                        researchSpeedCost.text = "-" + GetResearchManager().CalculateGemCost(activeResearch).ToString("N0");
                    }
                    if(researchTextHolder != null)
                    {
                        researchTextHolder.gameObject.SetActive(true);

                        // Location wins over research: anything in GoodBarracks reads "Hiring...",
                        // even EvilPitsMineGold.
                        if (GetLocation().locationID == LocationID.GoodBarracks)
                        {
                            researchText.text = "Hiring...";
                        }else if (activeResearch.researchID == ResearchID.EvilPitsMineGold)
                        {
                            researchText.text = "Capturing...";
                        }
                        else
                        {
                            researchText.text = "Researching...";
                        }
                    }
                    if (coinHolder != null) coinHolder.gameObject.SetActive(false);
                    if (gemHolder != null) gemHolder.gameObject.SetActive(false);
                    researchCost.gameObject.SetActive(false);
                }else
                {
                    if (speedPanel != null)
                    {
                        speedPanel.gameObject.SetActive(false);
                    }
                    if(researchTextHolder != null)researchTextHolder.gameObject.SetActive(false);
                }

                if(researchTimeTitle != null)researchTimeTitle.text = "Time";
            }else
            {
                if (speedPanel != null)
                {
                    speedPanel.gameObject.SetActive(false);
                }
                // With a zero cooldown there is no time to show, so the whole time row is hidden.
                if(activeResearch.coolDown == 0)
                {
                    if (researchTimeHolder != null) researchTimeHolder.gameObject.SetActive(false);
                }else
                {
                    if (researchTimeTitle != null) researchTimeTitle.text = "Cool down";
                    if (researchTextHolder != null) researchTextHolder.gameObject.SetActive(false);
                }
            }

            // Timer text is set last, once the holders around it are settled.
            UpdateResearchTime();
        }
    }

    /// <summary>
    /// number is the zero-based page index, resolved by current location and villain mode. A
    /// research with a skeleton shows the character icon and hides the plain icon, and the reverse
    /// applies without one. SetImage is still called when the skeleton is null.
    /// </summary>
    public void Initialize(int number, bool newShowLevel)
    {
        showLevel = newShowLevel;
        activeResearch = GetResearchManager().GetActiveResearchByOrder(number);
        bool showImage = false;

        if(activeResearch != null)
        {
            // This research always uses the plain level count, whatever the caller passed.
            if (activeResearch.researchID == ResearchID.EvilPitsMineGold) showLevel = false;
            if (activeResearch.skeleton != null) showImage = true;
            gameObject.SetActive(true);

            if(characterIcon != null)
            {
                characterIcon.SetImage(activeResearch.skeleton);
                if (showImage)
                {
                    characterIcon.gameObject.SetActive(true);
                }else
                {
                    characterIcon.gameObject.SetActive(false);
                }
            }

            if (icon != null)
            {
                icon.sprite = activeResearch.GetIcon();
                if (showImage)
                {
                    icon.gameObject.SetActive(false);
                }
                else
                {
                    icon.gameObject.SetActive(true);
                }
            }

            UpdateButton();
        }else
        {
            // No research at this index, so the panel is hidden and no redraw runs.
            gameObject.SetActive(false);
        }
    }
}
