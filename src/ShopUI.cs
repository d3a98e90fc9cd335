using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tab at both shops with the item and the potion of the day, their prices, a paid refresh and the
/// time left to the next free refresh.
/// </summary>
public class ShopUI : UITab
{
	public Image itemIcon, potionIcon;
	public Text itemName, potionName;
	public Text itemPrice, potionPrice; //The gold price, or "Bought"
	public Text refreshTime;

	public override void SetButtons()
	{
		UpdatePanel();
	}

	public override void UpdatePanel()
	{
		UpdateTime();
	}

	void SetSlot(bool potionSlot, Image icon, Text nameText, Text priceText)
	{
		Item item = GetItemManager().GetItemOfTheDay(potionSlot);

		if (item == null)
		{
			icon.sprite = GetUIManager().questionMark;
			nameText.text = "Sold out";
			priceText.text = string.Empty;
		}
		else
		{
			icon.sprite = item.itemIcon;
			nameText.text = item.itemName;

			if (GetItemManager().ItemOfTheDayBought(potionSlot))
			{
				priceText.text = "Bought";
			}
			else
			{
				priceText.text = ConvertNumberToNiceNumber(item.GetCost()) + " gold";
			}
		}
	}

	/// <summary>
	/// Called every second by GameManager, whichever tab is showing. A new day refreshes the shop
	/// for free, and the prices follow the distance.
	/// </summary>
	public override void UpdateTime()
	{
		GetGameManager().ManageDailyRefresh();

		SetSlot(false, itemIcon, itemName, itemPrice);
		SetSlot(true, potionIcon, potionName, potionPrice);

		refreshTime.text = "Free refresh in " + GetGameManager().ConvertIntToTime(GetGameManager().GetTimeToNextRefresh(), 20, true);
	}

	/// <summary>
	/// Buy button of a slot: opens the item details as a purchase, whose yes buys the item.
	/// </summary>
	public void PressBuyButton(bool potionSlot)
	{
		Item item = GetItemManager().GetItemOfTheDay(potionSlot);

		if (item != null && GetItemManager().ItemOfTheDayBought(potionSlot) == false)
		{
			GetUIManager().ShowItemDetailsNotification(NotificationUI.itemDetails, item, true);
		}
	}

	/// <summary>
	/// Refresh button: asks to pay gems for new items of the day.
	/// </summary>
	public void PressRefreshButton()
	{
		GetUIManager().ShowNotification(NotificationUI.refreshItemShop, 0, false);
	}
}
