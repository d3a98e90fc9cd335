/*
 * One row in the hero list for a PlayerEntity. Initialize picks the entity by order and decides
 * whether the row is visible. UpdateButton fills the level, damage or DPS text, portrait, name,
 * lock or upgrade sprite and rank badge. UpdateText sets the cost text and the pulsing highlights.
 * PressButton upgrades an unlocked hero, opens the unlock notification for a locked one, or
 * reports not enough gold.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeButton : GameClass {
    /// <summary>
    /// Set by Initialize. PressButton and PressPlayerButton use it without a null check.
    /// </summary>
    public PlayerEntity activeEntity;
    public UICharacterIcon characterIcon;
    public Text entityName;
    public Text entityLevel;
    public Text entityCost;
    public Text entityDPS;
    public Button upgradeButton;
	public Image rankSprite;
	public Expandable characterExpandable;
	public Expandable unlockExpandable;
	public Transform rankUp;

    public void UpdateText()
    {
        if (activeEntity != null)
        {
            // Gold exactly equal to the cost is affordable, as PressButton accepts it.
            if (activeEntity.GetCost() <= GetGameManager().GetGold())
            {
                entityCost.text = "-" + ConvertNumberToNiceNumber(activeEntity.GetCost());
            }
            else
            {
                // The rich-text colour tag turns the cost red when gold is below it.
                entityCost.text = "<color=#FF3D3DFF>-" + ConvertNumberToNiceNumber(activeEntity.GetCost()) + "</color>";
            }

			// The rank-up marker and the portrait's pulse are switched together.
			if (activeEntity.CanRankUp())
			{
				rankUp.gameObject.SetActive(true);
				characterExpandable.StartConstantExpand();
			}
			else
			{
				rankUp.gameObject.SetActive(false);
				characterExpandable.StopConstantExpand();
			}

			// The unlock pulse compares gold with GetUnlockCost, not GetCost, and stops once the
			// hero is unlocked.
			if (!activeEntity.IsUnlocked())
			{
                if (GetGameManager().GetGold() >= activeEntity.GetUnlockCost())
                {
                    unlockExpandable.StartConstantExpand();
                }
                else
                {
					unlockExpandable.StopConstantExpand();
                }
            }
			else
			{
				unlockExpandable.StopConstantExpand();
			}
        }
    }

	public void PressButton()
	{
		// The gold check against GetCost runs before the unlock check, so a locked hero also needs
		// at least GetCost gold to reach the unlock notification.
		if (GetGameManager().GetGold() < activeEntity.GetCost())
		{
			GetUIManager().ShowNotification(NotificationUI.notEnoughGold, 0d, false);
			return;
		}
		else if (activeEntity.IsUnlocked())
		{
			activeEntity.Upgrade();
			// Refreshes whichever panel UIManager has active, so the new level shows at once.
			GetUIManager().UpdatePanels();
		}
		else
		{
			GetUIManager().ShowUnlockHeroNotification(NotificationUI.unlockHero, activeEntity);
		}
	}

	public void PressPlayerButton()
	{
		GetUIManager().ShowPlayerUI(activeEntity);
	}

    public void UpdateButton()
    {
        if (activeEntity != null)
        {
            // Levels are zero-based internally, so GetLevel 0 shows "lvl 1".
            entityLevel.text = "<size=25>lvl </size>" + (activeEntity.GetLevel() + 1);

			// Main hero shows damage, an unpurchased hero shows a team bonus of 50 plus its level
			// percent (level 10 gives "+60%"), and any other hero shows its DPS.
			if (activeEntity.IsMain())
			{
				entityDPS.text = "<size=25>DMG </size>" + ConvertNumberToNiceNumber(activeEntity.GetDamage());
			}
			else if (!activeEntity.purchased)
			{
				entityDPS.text = "<size=25>All DPS </size>+" + (50 + activeEntity.GetLevel()).ToString("N0") + "%";
			}
			else
			{
				entityDPS.text = "<size=25>DPS </size>" + ConvertNumberToNiceNumber(activeEntity.GetDPS());
			}

			UpdateText();

			characterIcon.SetImage(activeEntity.GetSkeleton());

			entityName.text = activeEntity.entityName;

            if (activeEntity.IsUnlocked())
            {
                upgradeButton.image.sprite = GetUIManager().upgradeSprite;
            }
            else
            {
                upgradeButton.image.sprite = GetUIManager().lockSprite;
            }

			// A null rank sprite hides the badge instead of showing an empty image.
			Sprite newRankSprite = GetUIManager().GetRankSprite(activeEntity.GetRankNumber());

			if (newRankSprite != null)
			{
				rankSprite.gameObject.SetActive(true);
				rankSprite.sprite = newRankSprite;
			}
			else
			{
				rankSprite.gameObject.SetActive(false);
			}
		}
    }

    public void Initialize(int number)
    {
        activeEntity = GetEntityManager().GetPlayerEntityByOrder(number);
        PlayerEntity previousEntity = GetEntityManager().GetPlayerEntityByOrder(number - 1);

		// A row stays hidden while an existing previous hero is still locked, and the method exits
		// before touching the button.
		if (previousEntity != null) if(!previousEntity.IsUnlocked())
        {
			gameObject.SetActive(false);
			return;
        }


        if (activeEntity != null)
        {
            UpdateButton();

            if (number > 0)
            {
                if (GetEntityManager().GetPlayerEntityByOrder(number - 1).IsUnlocked())
                {
                    gameObject.SetActive(true);
                }
                else if (!GetEntityManager().GetPlayerEntityByOrder(number - 1).IsPlayerPurchased())
                {
					gameObject.SetActive(false);
				}
				else
				{
					gameObject.SetActive(true);
				}
            }
            else
            {
                gameObject.SetActive(true);
            }
        }
        else
        {
			// No entity at this order hides the row.
			gameObject.SetActive(false);
		}
    }
}
