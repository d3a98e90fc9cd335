/*
 * Shows the prestige tab: battle distance, prestige level, gold and DPS bonuses as percentages,
 * the first player skeleton icon, and the next victory item with the current victory count against
 * its cost. SetButtons simply redraws the panel. When no victory item remains, placeholder text
 * and the question mark icon replace the item fields, and the item button stays disabled. Pressing
 * the item button opens the details of that same next item.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrestigeUI : UITab
{
    public UICharacterIcon characterIcon;
    public Text victoryCount;
    public Text goldBonus;
    public Text dpsBonus;
    public Text levelText;
    public Text battleDistance;
    public Image itemIcon;
    public Text itemName;
    public Text itemDesc;
    public Text itemRarity;
    public Text itemType;
    public Button itemButton;
    public Button resetButton;

    public override void SetButtons()
    {
        UpdatePanel();
    }

    public override void UpdatePanel()
    {
        // The reset button is disabled only when the battle distance is exactly 300.
        if(GetGameManager().GetBattleDistance() == 300)
        {
            resetButton.interactable = false;
        }
        else
        resetButton.interactable = true;

        battleDistance.text = GetGameManager().GetBattleDistance().ToString("N0") + " <size=30>steps</size>";
        levelText.text = "<size=40>lvl</size> " + GetGameManager().GetPrestigeLevel().ToString("N0");
        // The gold bonus is a multiplier, so 1.25 shows as +25%. The DPS bonus below is a
        // fraction, so 0.4 shows as +40%.
        goldBonus.text = "+" + ((GetGameManager().GetPrestigeGoldBonus() * 100) - 100).ToString("N0") + "%";
        dpsBonus.text = "+" + (GetGameManager().GetPrestigeDPSBonus() * 100).ToString("N0") + "%";
        characterIcon.SetImage(GetEntityManager().GetFirstPlayerSkeleton(InVillainMode()));
        Item nextPrestigeItem = GetItemManager().GetNextPrestigeItem();
        // Disabled first, so with no next item the button stays off; otherwise affordability
        // decides.
        itemButton.interactable = false;

        if (nextPrestigeItem != null)
        {
            // Shows progress as victories over the item's cost, for example 12/20.
            victoryCount.text = GetGameManager().GetVictoryCount(InVillainMode()).ToString("N0") + "/" + nextPrestigeItem.itemCost;
            itemIcon.sprite = nextPrestigeItem.itemIcon;
            itemName.text = nextPrestigeItem.itemName;
            itemDesc.text = nextPrestigeItem.GetDesc();
            itemButton.interactable = nextPrestigeItem.CanAfford();
            itemRarity.text = nextPrestigeItem.GetRarityText();
            itemType.text = nextPrestigeItem.GetActiveText();
        }
        else
        {
            itemIcon.sprite = GetUIManager().questionMark;
            itemName.text = "Coming Soon...";
            itemDesc.text = "You've unlocked all victory items for now...";
            victoryCount.text = GetGameManager().GetVictoryCount(InVillainMode()).ToString("N0");
            itemRarity.text = "All unlocked";
            itemType.text = string.Empty;
        }
    }

    /// <summary>
    /// Victory item button: claims the next victory item through the item details, as a purchase.
    /// </summary>
    public void PressItemButton()
    {
        Item nextPrestigeItem = GetItemManager().GetNextPrestigeItem();

        if (nextPrestigeItem != null)
        {
            GetUIManager().ShowItemDetailsNotification(NotificationUI.itemDetails, nextPrestigeItem, true);
        }
    }
}
