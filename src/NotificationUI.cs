/*
 * Drives a single modal notification whose contents and button actions depend on an int mode id.
 * Each Initialize method stores the context that mode needs (an entity, location, research, item,
 * code or gold amount), sets the mode, then calls UpdatePanel. UpdatePanel picks the devil or
 * genie sayings, hides everything through TurnOffPanels, and then enables only the panel, buttons
 * and texts of the current mode. PressYesButton, PressNoButton and PressCheatbutton act on that
 * same stored mode, and most paths end in ReturnToGame. Context fields keep their last values
 * until an Initialize call that sets them overwrites them.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotificationUI : UIMaster
{
    /// <summary>
    /// These ids are the ints callers pass in, so renumbering them breaks every caller.
    /// </summary>
    public const int beatenByBossMode = 1;
    public const int offlineGoldMode = 2;
    public const int swapArmies = 3;
    public const int unlockHero = 4;
    public const int notEnoughGems = 5;
    public const int researchActive = 6;
    public const int battle = 7;
    public const int notEnoughBattlePoints = 8;
    public const int rankHistory = 9;
    public const int notEnoughGold = 10;
    public const int quest = 11;
    public const int higherDPS = 12;
    public const int speedResearch = 13;
    public const int itemDetails = 14;
    /// <summary>
    /// Besides being a mode id, this value of 15 is also compared with the gem count in the
    /// refreshPerks branch of PressYesButton.
    /// </summary>
    public const int refreshItemShop = 15;
    public const int refreshBattleDistance = 16;
    public const int higherGold = 17;
    public const int questRecap = 18;
    public const int rankLevels = 19;
    public const int noCodes = 20;
    public const int duplicateCode = 21;
    public const int claimCode = 22;
    public const int credits = 23;
    public const int refreshPerks = 24;

    public Expandable expandable;

    /// <summary>
    /// Shown only for offlineGoldMode; TurnOffPanels hides it again on every redraw.
    /// </summary>
    public Transform notificationGoldHolder;

    //This is where we store the different notification messages
    public Transform goodPositiveSayings, evilPositiveSayings, goodNegativeSayings, evilNegativeSayings;

    /// <summary>
    /// UpdatePanel turns all of these off and then enables at most one, chosen by the current mode.
    /// </summary>
    public Transform offlineGoldPanel, beatenByBossPanel, swapArmiesPanel, unlockHeroPanel, generalPanel, membershipPanel, questPanel, itemPanel;

    /// <summary>
    /// Shared by refreshItemShop, refreshBattleDistance, claimCode and refreshPerks; the currency
    /// icon beside it is chosen separately from currencyGem, currencyCoin, currencyHeart and
    /// currencySkull.
    /// </summary>
    public Transform currencyPanel;

    public Transform rankPanel;

    public Text offlineGoldAmountText;

    /// <summary>
    /// characterIcon gets the devil or genie skeleton on every redraw, but the quest modes then
    /// replace it with the quest giver.
    /// </summary>
    public UICharacterIcon characterIcon, swapArmiesIcon, unlockHeroIcon, questEnemyIcon;

    public Text offlineGold, currentAmountText, swapArmiesText, swapArmiesBonus, unlockHeroName, unlockHeroCost, unlockHeroDesc, unlockHeroClass, generalText;

    /// <summary>
    /// Layouts used below: (-75, 75) for yes and no side by side, 0 for a lone centred yes, and
    /// (-130, 0) when the cheat button is also shown.
    /// </summary>
    public RectTransform yesButtonTransform, noButtonTransform;

    /// <summary>
    /// cheatButton appears only in swapArmies, when the kill target is not yet reached and the core
    /// UI's "NewPlayer" button value is not 0.
    /// </summary>
    public Button yesButton, noButton, cheatButton;

    /// <summary>
    /// Besides their own names, these texts are filled by the speedResearch mode.
    /// </summary>
    public Text membershipMainText, membershipDaysText, membershipGemsText;

    public Text questText, questReward;

    /// <summary>
    /// Most mode branches write confirmText; a branch that writes nothing leaves the text from the
    /// previous notification.
    /// </summary>
    public Text itemNameText, itemDescText, itemTypeText, itemRarityText, confirmText;
    public Image itemSprite;

    public Text currencyPanelText, currencyPanelCost;
    public Transform currencyGem, currencyCoin, currencyHeart, currencySkull;

    public Text rankText;

    /// <summary>
    /// The current mode id. Its default of 0 matches no constant, so UpdatePanel enables no content
    /// panel and Yes falls to the default ReturnToGame branch.
    /// </summary>
    private int notification;

    /// <summary>
    /// Read only by the offlineGoldMode branch.
    /// </summary>
    private double amountOfGold;

    /// <summary>
    /// Chooses between the two offline gold sentences.
    /// </summary>
    private bool swappedArmy;

    /// <summary>
    /// Set by InitializeUnlockMessage and read by both the unlockHero and rankHistory branches.
    /// </summary>
    private PlayerEntity activeEntity;

    /// <summary>
    /// Read only by the researchActive branch to name the location.
    /// </summary>
    private Location activeLocation;

    private Research activeResearch;

    private Item activeItem;

    private Code activeCode;

    /// <summary>
    /// True makes Yes buy the item of the day; false makes Yes use an owned item. The drawn wording
    /// follows the same flag.
    /// </summary>
    private bool purchaseItemOfTheDay;

    /// <summary>
    /// Branches on the stored mode. Most branches finish with ReturnToGame, but notEnoughGems,
    /// battle, speedResearch and rankHistory move to another screen or leave the panel up instead.
    /// </summary>
    public void PressYesButton()
    {
        if(notification == quest)
        {
            // Before returning, a first active enemy that is a game event is marked dead.
            if(GetEntityManager().GetFirstActiveEnemy().IsGameEvent())
            {
                GetEntityManager().GetFirstActiveEnemy().SetDead();
            }

            ReturnToGame();
        }
        else if (notification == swapArmies)
        {
            // ReturnToGame runs before the distance check, so UnlockPostChecks sees the state
            // after the army change.
            GetGameManager().ChangeArmy();
            ReturnToGame();

            if (GetGameManager().GetDistance() == 0)
            {
                GetEntityManager().GetPrimaryPlayer().UnlockPostChecks();
            }

            //We need to update the perkmastery buttons on the coreUI, whatever they may be
            GetUIManager().coreUI.SetButtons();
        }
        else if (notification == unlockHero)
        {
            if (activeEntity != null)
            {
                activeEntity.Unlock(false);
            }

            ReturnToGame();
        }
        else if (notification == notEnoughGems)
        {
            // This opens the MTX screen instead of returning to the game.
            GetUIManager().ShowMTXUI();
        }
        else if (notification == battle)
        {
            // The core UI is shown first, and then the battle starts.
            GetUIManager().ShowCoreUI();
            GetLevelManager().StartBattle();
        }
        else if (notification == higherDPS)
        {
            GetAdvertManager().ShowVidForDPSBoost();
            ReturnToGame();
        }
        else if (notification == higherGold)
        {
            GetAdvertManager().ShowVidForGoldBoost();
            ReturnToGame();
        }
        else if(notification == speedResearch)
        {
            if (activeResearch != null)
            {
                // This branch calls no screen change itself.
                GetResearchManager().SpeedResearch(activeResearch);
            }
        }
        else if(notification == itemDetails)
        {
            if(purchaseItemOfTheDay)
            {
                // Affordability is read before Purchase runs, so the choice to leave reflects the
                // balance the purchase was made with. When the item was not affordable, the panel
                // stays up.
                bool wasItBought = false;

                if(activeItem.CanAfford())
                {
                    wasItBought = true;
                }

                if (activeItem != null)
                {
                    activeItem.Purchase(true);
                }

                if(wasItBought)
                {
                    ReturnToGame();
                }
            }
            else
            {
                if (activeItem != null)
                {
                    activeItem.UseItem();
                }

                ReturnToGame();
            }
        }
        else if (notification == rankHistory)
        {
            // Opens the player screen for activeEntity instead of returning to the game.
            GetUIManager().ShowPlayerUI(activeEntity);
        }
        else if (notification == refreshPerks)
        {
            // Gems are tested before the confirm call, and the test only decides whether to leave
            // the panel. For example, with 14 gems, 14 >= 15 is false, so ConfirmRefreshPerk still
            // runs but ReturnToGame is skipped.
            bool showBack = false;
            if(GetGameManager().GetGems() >= refreshItemShop)
            {
                showBack = true;
            }

            GetPerkManager().ConfirmRefreshPerk();

            if(showBack)
            {
                ReturnToGame();
            }
        }
        else if(notification == refreshItemShop)
        {
            // The refresh cost matches the "-25" cost shown on the shop refresh panel.
            bool showBack = false;
            if (GetGameManager().GetGems() >= ItemManager.refreshCost)
            {
                showBack = true;
            }

            GetItemManager().ConfirmRefreshItemOfTheDay();

            if (showBack)
            {
                ReturnToGame();
            }
        }
        else if(notification == refreshBattleDistance)
        {
            bool showBack = false;
            // 250 matches the "-250" cost drawn for this mode in UpdatePanel. With 300 gems
            // showBack is true; with 200 gems the panel stays.
            if (GetGameManager().GetGems() >= 250)
            {
                showBack = true;
            }

            // Called whether or not showBack is set.
            GetGameManager().ResetDistance();

            if (showBack)
            {
                ReturnToGame();
            }
        }
        else
        {
            // Modes with a single Continue button, such as beatenByBossMode, offlineGoldMode,
            // notEnoughGold, questRecap, claimCode and credits, land here and simply go back.
            ReturnToGame();
        }

    }

    /// <summary>
    /// Acts only in swapArmies mode. It pays gems to swap early, and with fewer than 50 gems it
    /// reopens this panel in notEnoughGems mode.
    /// </summary>
    public void PressCheatbutton()
    {
        if(notification == swapArmies)
        {
            //If we have enough gems
            if (GetGameManager().GetGems() >= 50)
            {
                GetGameManager().ChangeArmyCheat();
                ReturnToGame();

                if (GetGameManager().GetDistance() == 0)
                {
                    GetEntityManager().GetPrimaryPlayer().UnlockPostChecks();
                }

                //We need to update the perkmastery buttons on the coreUI, whatever they may be
                GetUIManager().coreUI.SetButtons();
            }
            else //If we don't have enough gems, show the MTX
            {
                GetUIManager().ShowNotification(notEnoughGems, 0, false);
            }
        }
    }

    private void ReturnToGame()
    {
        // When TryToShowMessage returns true, another message has taken the screen and nothing
        // further happens here.
        if(!GetGameManager().TryToShowMessage())
        {
            //If we have an active enemy that is not NULL, show that eneies' perk UI
            if (GetEntityManager().GetFirstActiveEnemy() != null)
            {
                // A first active enemy that carries a TowerEntity component leads to the perk UI.
                // Any other enemy, or no enemy at all, leads to the core UI.
                if (GetEntityManager().GetFirstActiveEnemy().GetComponent<TowerEntity>() != null)
                {
                    GetUIManager().ShowPerkUI();
                }
                else
                {
                    GetUIManager().ShowCoreUI();
                }
            }
            else //if there is no enemy, then show the core UI, primarily used for events
            {
                GetUIManager().ShowCoreUI();
            }

        }
    }

    /// <summary>
    /// Ignores the mode, so No behaves the same in every notification.
    /// </summary>
    public void PressNoButton()
    {
        ReturnToGame();
    }

    //This function triggers when a research message
    public void InitializeResearchMessage(int newNotification, Location newLocation)
    {
        activeLocation = newLocation;

        notification = newNotification;

        // UpdatePanel comes last in every Initialize method because it reads the fields that were
        // just set.
        UpdatePanel();
    }

    //This function shows a message about an entered code
    public void InitializeNewCode(int newNotification, Code newActiveCode)
    {
        activeCode = newActiveCode;

        notification = newNotification;

        UpdatePanel();
    }

    public void InitializeUnlockMessage(int newNotification, PlayerEntity newActiveEntity)
    {
        // The entity stored here is the one the unlockHero and rankHistory branches draw from.
        activeEntity = newActiveEntity;

        notification = newNotification;

        UpdatePanel();
    }

    public void InitializeSpeedResearchMessage(int newNotification, Research newActiveResearch)
    {
        activeResearch = newActiveResearch;

        notification = newNotification;

        UpdatePanel();
    }

    /// <summary>
    /// Suits modes that need no object. It leaves activeEntity, activeItem and the other object
    /// fields untouched.
    /// </summary>
    public void InitializeMessage(int newNotification, double newAmountOfGold, bool newSwappedArmy)
    {
        notification = newNotification;

        amountOfGold = newAmountOfGold;

        swappedArmy = newSwappedArmy;

        UpdatePanel();
    }

    public void InitializeMemberMessage(int newNotification, int newAmountOfGems, int newAmountofDays)
    {
        notification = newNotification;

        UpdatePanel();
    }

    public void InitializeItemDetailsMessage(int newNotification, Item newActiveItem, bool newPurchaseItemOfTheDay)
    {
        // The flag must be set before UpdatePanel, which uses it to pick buy or use wording.
        purchaseItemOfTheDay = newPurchaseItemOfTheDay;

        activeItem = newActiveItem;

        notification = newNotification;

        UpdatePanel();
    }

    public override void UpdatePanel()
    {
        // Negative ids switch the sayings to the negative set.
        // | on bools checks every term, which gives the same result as ||.
        bool negative = false;
        // Example: notEnoughGold (10) makes negative true, while offlineGoldMode (2) keeps it
        // false.
        if(notification == beatenByBossMode | notification == notEnoughGold | notification == notEnoughBattlePoints | notification == notEnoughGems |
            notification == researchActive)
        {
            negative = true;
        }

        // Exactly one of the four sayings ends up active: the current side's positive or negative
        // set, with both sets of the other side hidden.
        if(InVillainMode())
        {
            characterIcon.SetImage(GetEntityManager().devilSkeleton);

            if(negative)
            {
                evilPositiveSayings.gameObject.SetActive(false);
                evilNegativeSayings.gameObject.SetActive(true);
            }
            else
            {
                evilPositiveSayings.gameObject.SetActive(true);
                evilNegativeSayings.gameObject.SetActive(false);
            }

            goodPositiveSayings.gameObject.SetActive(false);
            goodNegativeSayings.gameObject.SetActive(false);
        }
        else
        {
            characterIcon.SetImage(GetEntityManager().genieSkeleton);

            if (negative)
            {
                goodPositiveSayings.gameObject.SetActive(false);
                goodNegativeSayings.gameObject.SetActive(true);
            }
            else
            {
                goodPositiveSayings.gameObject.SetActive(true);
                goodNegativeSayings.gameObject.SetActive(false);
            }

            evilPositiveSayings.gameObject.SetActive(false);
            evilNegativeSayings.gameObject.SetActive(false);
        }

        // swapArmies may disable the yes button, so each redraw enables it again first.
        yesButton.interactable = true;

        // Resets panels, the no and cheat buttons, the yes position and the currency icons, so
        // each branch below only has to turn on what it needs.
        TurnOffPanels();

        if(notification == beatenByBossMode) //The boss has beaten you
        {
            beatenByBossPanel.gameObject.SetActive(true);
            confirmText.text = "Continue";
        }
        else if(notification == offlineGoldMode) //We're showing offlineGold
        {
            offlineGoldPanel.gameObject.SetActive(true);
            offlineGoldAmountText.text = ConvertNumberToNiceNumber(amountOfGold);

            if(swappedArmy)
            {
                offlineGold.text = "While with your other army you earned...";
            }
            else
            {
                offlineGold.text = "While you were offline you earned...";
            }

            confirmText.text = "Continue";
            notificationGoldHolder.gameObject.SetActive(true);
        }
        else if(notification == swapArmies) //This is where you swap between army modes, or pay gems to swap early
        {
            swapArmiesPanel.gameObject.SetActive(true);
            noButton.gameObject.SetActive(true);

            // Until the kill target is met, swapping by Yes is blocked and only the cheat path
            // (when shown) can swap.
            if(GetGameManager().GetKillCount() < GetGameManager().GetKillCountTarget())
            {
                yesButton.interactable = false;
                swapArmiesBonus.text = "Kill " + GetGameManager().GetKillCountTarget().ToString("N0") +  " enemies first";
                // A "NewPlayer" button value of 0 gives the plain two-button layout. Otherwise the
                // cheat button is shown, yes moves to -130 and no is centred.
                if(GetUIManager().coreUI.GetButton("NewPlayer") == 0)
                {
                    yesButtonTransform.anchoredPosition = new Vector2(-75, 0);
                    noButtonTransform.anchoredPosition = new Vector2(70, 0);
                }
                else
                {
                    cheatButton.gameObject.SetActive(true);
                    yesButtonTransform.anchoredPosition = new Vector2(-130, 0);
                    noButtonTransform.anchoredPosition = new Vector2(0, 0);
                }
            }
            else
            {
                // Example: a swap modifier of 0.30 gives (0.30 + 0.20) * 100 = 50, shown as
                // "+50%". N0 drops the decimals.
                swapArmiesBonus.text = "+" + ((GetGameManager().GetSwapModifier() + .20f) * 100).ToString("N0") + "% <size=25>dps</size> both armies";
                yesButtonTransform.anchoredPosition = new Vector2(-75, 0);
                noButtonTransform.anchoredPosition = new Vector2(70, 0);
            }

            // isMain is true in good mode and false in villain mode.
            bool isMain = false;

            if(!InVillainMode())
            {
                isMain = true;
            }


            //Set character icon for swap armies
            swapArmiesIcon.SetImage(GetEntityManager().GetFirstPlayerSkeleton(isMain));

            confirmText.text = "Swap armies?";
        }
        else if(notification == unlockHero)
        {
            unlockHeroPanel.gameObject.SetActive(true);
            noButton.gameObject.SetActive(true);

            noButtonTransform.anchoredPosition = new Vector2(75, 0);
            yesButtonTransform.anchoredPosition = new Vector2(-75, 0);

            // These lines read activeEntity as stored by InitializeUnlockMessage.
            unlockHeroName.text = activeEntity.entityName;
            unlockHeroCost.text = "-" + ConvertNumberToNiceNumber(activeEntity.GetUnlockCost());
            unlockHeroIcon.SetImage(activeEntity.GetSkeleton());
            unlockHeroDesc.text = activeEntity.GetPlayerDesc();
            unlockHeroClass.text = activeEntity.GetPlayerClass();
            confirmText.text = "Unlock?";
        }
        else if(notification == notEnoughGems) //You don't have enough gems for this purchase
        {
            generalPanel.gameObject.SetActive(true);
            noButton.gameObject.SetActive(true);

            noButtonTransform.anchoredPosition = new Vector2(75, 0);
            yesButtonTransform.anchoredPosition = new Vector2(-75, 0);

            generalText.text = "You don't have enough gems, wanna get some more?";
            confirmText.text = "Get more gems?";
        }
        else if(notification == researchActive) //The research is active
        {
            generalPanel.gameObject.SetActive(true);

            if(activeLocation != null)
            {
                // The barracks gets its own hiring sentence; every other location uses the
                // research sentence with its name.
                if(activeLocation.locationID == LocationID.GoodBarracks)
                {
                    generalText.text = "You can only hire one soldier at a time at the barracks.";
                }
                else
                {
                    generalText.text = "You can only research one tech at a time at the " + activeLocation.locationName + ".";
                }
                
            }
            confirmText.text = "Continue";
        }
        else if(notification == battle) //The player is going to battle
        {
            generalPanel.gameObject.SetActive(true);
            generalText.text = "Battle to prestige!\n\nAll gold, heroes and spells will be reset.";
            yesButtonTransform.anchoredPosition = new Vector2(-75, 0);
            noButton.gameObject.SetActive(true);
            noButtonTransform.anchoredPosition = new Vector2(75, 0);
            confirmText.text = "Battle?";
        }
        else if(notification == notEnoughBattlePoints) //You don't have enought boss points for this purchase
        {
            generalPanel.gameObject.SetActive(true);

            if(InVillainMode())
            {
                generalText.text = "Not enough skulls! \n\nSkulls from bosses are only claimed after a battle.";
            }
            else
            {
                generalText.text = "Not enough hearts! \n\nHearts from bosses are only claimed after a battle.";
            }
            
            confirmText.text = "Continue";
        }
        else if(notification == notEnoughGold) //You dont have enough gold for this purchase
        {
            generalPanel.gameObject.SetActive(true);
            // The yes button is already centred by TurnOffPanels, and no no button is shown, so
            // Continue is the only choice.
            yesButtonTransform.anchoredPosition = new Vector2(0, 0);

            generalText.text = "You don't have enough gold.";
            confirmText.text = "Continue";
        }
        else if (notification == rankHistory)
        {
            rankPanel.gameObject.SetActive(true);
            if(activeEntity != null)
            {
                rankText.text = activeEntity.GetAllRankDescription();
            }
            
            confirmText.text = "Continue";
        }
        else if(notification == quest) //A quest is happening
        {
            // When no quest is active, nothing is enabled here, and confirmText keeps its previous
            // value.
            if (GetQuestManager().IsQuestActive())
            {
                questPanel.gameObject.SetActive(true);
                yesButtonTransform.anchoredPosition = new Vector2(0, 0);

                EnemySkin questSkin = GetQuestManager().GetQuestSkin();

                if(InVillainMode())
                {
                    questText.text = "Max, I have work for you. Kill " + GetQuestManager().GetQuestTarget().ToString() + " of these.";
                }
                else
                {
                    questText.text = "Ivan, I command you to kill " + GetQuestManager().GetQuestTarget().ToString() + " of these guys.";
                }

                // A reward id of 0 means the DPS reward; any other value shows the gold reward.
                if(GetQuestManager().GetQuestReward() == 0)
                {
                    questReward.text = "+15% DPS";
                }
                else
                {
                    questReward.text = "+15% gold";
                }

                questEnemyIcon.SetImage(questSkin.GetSkeleton());
                // This replaces the genie or devil image set at the top of UpdatePanel with the
                // quest giver's skin at distance 0.
                characterIcon.SetImage(GetEntityManager().questGiverBase.GetEnemySkinBasedOnDistance(0).GetSkeleton());
                confirmText.text = "Start Quest";
            }
            
            
        }
        else if(notification == questRecap) //The player is checking the active quest
        {
            // Draws the same content as quest mode, but Yes here falls to the default branch and
            // does not touch the event enemy.
            if (GetQuestManager().IsQuestActive())
            {
                questPanel.gameObject.SetActive(true);
                yesButtonTransform.anchoredPosition = new Vector2(0, 0);

                EnemySkin questSkin = GetQuestManager().GetQuestSkin();

                if(InVillainMode())
                {
                    questText.text = "Max, I have work for you. Kill " + GetQuestManager().GetQuestTarget().ToString() + " of these.";
                }
                else
                {
                    questText.text = "Ivan, I command you to kill " + GetQuestManager().GetQuestTarget().ToString() + " of these guys.";
                }

                if (GetQuestManager().GetQuestReward() == 0)
                {
                    questReward.text = "+15% DPS";
                }
                else
                {
                    questReward.text = "+15% gold";
                }

                questEnemyIcon.SetImage(questSkin.GetSkeleton());
                characterIcon.SetImage(GetEntityManager().questGiverBase.GetEnemySkinBasedOnDistance(0).GetSkeleton());
                confirmText.text = "Continue";
            }


        }
        else if(notification == higherDPS) //We're watching a vid for a boost
        {
            generalPanel.gameObject.SetActive(true);
            generalText.text = "Watch a video to increase both army's DPS by +50% for 4 hours.";
            yesButtonTransform.anchoredPosition = new Vector2(-75, 0);
            noButton.gameObject.SetActive(true);
            noButtonTransform.anchoredPosition = new Vector2(75, 0);
            confirmText.text = "Watch video?";
        }
        else if(notification == speedResearch) //We're speeding up the active research
        {
            if (activeResearch != null)
            {
                membershipPanel.gameObject.SetActive(true);
                membershipMainText.text = "Complete " + activeResearch.researchName + " instantly.";
                membershipDaysText.text = GetGameManager().ConvertIntToTime(activeResearch.GetCurrentResearchTime(), 30, false);
                membershipGemsText.text = "-" + GetResearchManager().CalculateGemCost(activeResearch).ToString("N0");
                yesButtonTransform.anchoredPosition = new Vector2(-75, 0);
                noButton.gameObject.SetActive(true);
                noButtonTransform.anchoredPosition = new Vector2(75, 0);

                confirmText.text = "Speed up?";
            }
        }
        else if(notification == itemDetails) //We're pressing on an item
        {
            if (activeItem != null)
            {
                itemPanel.gameObject.SetActive(true);

                itemNameText.text = activeItem.itemName;
                itemDescText.text = activeItem.GetDesc();

                // The buy wording depends on the currency; Wins items are claimed with no price
                // shown.
                if (purchaseItemOfTheDay)
                {
                    if (activeItem.costType == CostsType.Gold)
                    {
                        confirmText.text = "Buy? (" + ConvertNumberToNiceNumber(activeItem.GetCost()) + " gold)";
                    }
                    else if (activeItem.costType == CostsType.Gems)
                    {
                        confirmText.text = "Buy? (" + ConvertNumberToNiceNumber(activeItem.GetCost()) + " gems)";
                    }
                    else if(activeItem.costType == CostsType.Wins)
                    {
                        confirmText.text = "Claim";
                    }
                }
                else
                {
                    // For owned items the wording follows the item type instead.
                    if(activeItem.itemType == ItemType.Active)
                    {
                        confirmText.text = "Activate Item?";
                    }
                    else if(activeItem.itemType == ItemType.Consumable)
                    {
                        confirmText.text = "Consume Item?";
                    }
                    else if(activeItem.itemType == ItemType.Passive)
                    {
                        confirmText.text = "Passive Effect";
                    }
                }

                itemSprite.sprite = activeItem.itemIcon;
                itemTypeText.text = activeItem.GetActiveText();
                itemRarityText.text = activeItem.GetRarityText();
                yesButtonTransform.anchoredPosition = new Vector2(-75, 0);
                noButton.gameObject.SetActive(true);
                noButtonTransform.anchoredPosition = new Vector2(75, 0);
            }
        }
        else if(notification == refreshItemShop) //We're refreshing the item shop
        {
            currencyPanel.gameObject.SetActive(true);
            currencyGem.gameObject.SetActive(true);
            currencyPanelText.text = "Refresh the shop instantly";
            currencyPanelCost.text = "-25";
            yesButtonTransform.anchoredPosition = new Vector2(-75, 0);
            noButton.gameObject.SetActive(true);
            noButtonTransform.anchoredPosition = new Vector2(75, 0);
            confirmText.text = "Refresh";
        }
        else if(notification == refreshBattleDistance) //We're refreshing the battle distance
        {
            currencyPanel.gameObject.SetActive(true);
            currencyGem.gameObject.SetActive(true);
            currencyPanelText.text = "Reset your battle distance back to 300";
            // The 250-gem test for this mode lives in PressYesButton, so this text and that number
            // go together.
            currencyPanelCost.text = "-250";
            yesButtonTransform.anchoredPosition = new Vector2(-75, 0);
            noButton.gameObject.SetActive(true);
            noButtonTransform.anchoredPosition = new Vector2(75, 0);
            confirmText.text = "Reset";
        }
        else if(notification == higherGold) //We're watching the vid for gold boost
        {
            generalPanel.gameObject.SetActive(true);
            generalText.text = "Watch a video to increase both army's gold gain by +50% for 4 hours.";
            yesButtonTransform.anchoredPosition = new Vector2(-75, 0);
            noButton.gameObject.SetActive(true);
            noButtonTransform.anchoredPosition = new Vector2(75, 0);
            confirmText.text = "Watch video?";
        }
        else if(notification == rankLevels)
        {
            generalPanel.gameObject.SetActive(true);
            yesButtonTransform.anchoredPosition = new Vector2(0, 0);

            generalText.text = "Your hero must be a higher level.";
            confirmText.text = "Continue";
        }
        else if (notification == noCodes)
        {
            generalPanel.gameObject.SetActive(true);
            yesButtonTransform.anchoredPosition = new Vector2(0, 0);

            generalText.text = "Not a valid code, better try again.";
            confirmText.text = "Continue";
        }
        else if (notification == duplicateCode)
        {
            generalPanel.gameObject.SetActive(true);
            yesButtonTransform.anchoredPosition = new Vector2(0, 0);

            generalText.text = "You've already claimed this code.";
            confirmText.text = "Continue";
        }
        else if(notification == claimCode)
        {
            // The panel starts with every currency icon hidden. The code's costsType enables one
            // of them, with a skull in villain mode and a heart otherwise for boss points. Any
            // other cost type leaves all icons hidden.
            currencyPanel.gameObject.SetActive(true);
            yesButtonTransform.anchoredPosition = new Vector2(0, 0);

            if (activeCode != null)
            {
                currencyPanelText.text = activeCode.cheatCode + " is a correct code!";

                if (activeCode.costsType == CostsType.Gems)
                {
                    currencyGem.gameObject.SetActive(true);
                }
                else if (activeCode.costsType == CostsType.BossPoints)
                {
                    if(InVillainMode())
                    {
                        currencySkull.gameObject.SetActive(true);
                    }
                    else
                    {
                        currencyHeart.gameObject.SetActive(true);
                    }
                    
                }
                else if (activeCode.costsType == CostsType.Gold)
                {
                    currencyCoin.gameObject.SetActive(true);
                }

                // Shows the reward amount with no sign, unlike the "-" cost texts of the refresh
                // modes.
                currencyPanelCost.text = ConvertNumberToNiceNumber(activeCode.rewardAmount);
            }
            
            confirmText.text = "Continue";
        }
        else if(notification == credits)
        {
            generalPanel.gameObject.SetActive(true);
            yesButtonTransform.anchoredPosition = new Vector2(0, 0);
            // Rich-text size and color tags style the section headings inside this text.
            generalText.text = "<size=25><color=#10CDFFFF>Developed</color></size>\nJordan Vale\n\n<size=25><color=#10CDFFFF>Graphics</color></size>\nPixelFern\nBrightwork Studio";
            confirmText.text = "Continue";
        }
        else if(notification == refreshPerks)
        {
            currencyPanel.gameObject.SetActive(true);
            currencyGem.gameObject.SetActive(true);
            currencyPanelText.text = "Refresh your perks.";
            // 15 is the same number that PressYesButton compares with the gems for this mode.
            currencyPanelCost.text = "-15";
            yesButtonTransform.anchoredPosition = new Vector2(-75, 0);
            noButton.gameObject.SetActive(true);
            noButtonTransform.anchoredPosition = new Vector2(75, 0);
            confirmText.text = "Refresh";
        }

        // Written on every redraw, whatever the mode, and always names the opposite side.
        if (InVillainMode())
        {
            swapArmiesText.text = "Swap Armies and Play as the Good Guys";
        }
        else
        {
            swapArmiesText.text = "Swap Armies and Play as the Bad Guys";
        }

        // The gold readout is refreshed for every mode.
        currentAmountText.text = ConvertNumberToNiceNumber(GetGameManager().GetGold());
    }

    /// <summary>
    /// Does not touch the sayings, confirmText or the texts inside the panels. It only hides things
    /// and recentres the yes button.
    /// </summary>
    public void TurnOffPanels()
    {
        notificationGoldHolder.gameObject.SetActive(false);
        beatenByBossPanel.gameObject.SetActive(false);
        offlineGoldPanel.gameObject.SetActive(false);
        swapArmiesPanel.gameObject.SetActive(false);
        unlockHeroPanel.gameObject.SetActive(false);
        generalPanel.gameObject.SetActive(false);
        membershipPanel.gameObject.SetActive(false);
        questPanel.gameObject.SetActive(false);
        noButton.gameObject.SetActive(false);
        cheatButton.gameObject.SetActive(false);
        itemPanel.gameObject.SetActive(false);
        currencyPanel.gameObject.SetActive(false);
        rankPanel.gameObject.SetActive(false);
        yesButtonTransform.anchoredPosition = new Vector2(0, 0);

        currencyGem.gameObject.SetActive(false);
        currencyCoin.gameObject.SetActive(false);
        currencyHeart.gameObject.SetActive(false);
        currencySkull.gameObject.SetActive(false);
    }
}
