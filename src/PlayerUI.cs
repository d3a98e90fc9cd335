/*
 * Shows the selected hero's rank, level requirement, gold cost and side, and lets the player buy
 * the next rank. SetActivePlayer must be called first, because IncreaseRank and UpdatePanel both
 * do nothing while activePlayer is null. IncreaseRank spends gold, stores the new rank through the
 * hero and then asks the UI manager to refresh its panels. All rank numbers come from the hero's
 * cached rank, which the hero's Initialize loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerUI : UIMaster
{
    public Expandable expandable;
    /// <summary>
    /// Stays null until SetActivePlayer assigns it; ShowRankHistory passes it on without checking.
    /// </summary>
    public PlayerEntity activePlayer;
    public Text playerName;
    public Text playerDesc;
    public Text playerClass;
    public Text playerRankText;
    public Text cost;
    public Text levelRequirement;
    public Text playerSide;
    public UICharacterIcon characterIcon;
    public Image currentRankIcon;
    public Image nextRankIcon;
    public Button nextRankButton;
    public Text rankDesc;

    /// <summary>
    /// Repeats the CanRankUp checks so it can tell the player which requirement is unmet; gold is
    /// taken before the rank is saved.
    /// </summary>
    public void IncreaseRank()
    {
        if(activePlayer != null)
        {
            // ranks.Length - 1 is the highest rank index, so a hero with 4 ranks can buy up to
            // rank 3; at max rank the method returns without any notification.
            if (activePlayer.ranks.Length - 1 > activePlayer.GetRankNumber())
            {
                // Compares the shown level, stored level plus 1, so a requirement of 5 passes at
                // stored level 4.
                if (activePlayer.GetLevel() + 1 >= activePlayer.GetRankLevelRequirement(activePlayer.GetRankNumber() + 1))
                {
                    if (GetGameManager().GetGold() >= activePlayer.GetRankGoldCost(activePlayer.GetRankNumber() + 1))
                    {
                        GetGameManager().AddGold(activePlayer.GetRankGoldCost(activePlayer.GetRankNumber() + 1) * -1);
                        // SetRankNumber writes both the save and the cache, so the GetRankNumber
                        // calls during the refresh already return the new rank.
                        activePlayer.SetRankNumber(activePlayer.GetRankNumber() + 1);
                        GetUIManager().UpdatePanels();
                    }
                    else
                    {
                        GetUIManager().ShowNotification(NotificationUI.notEnoughGold, 0, false);
                    }
                }
                else
                {
                    GetUIManager().ShowNotification(NotificationUI.rankLevels, 0, false);
                }
            }
        }
    }

    public void ShowRankHistory()
    {
        GetUIManager().ShowUnlockHeroNotification(NotificationUI.rankHistory, activePlayer);
    }

    public void SetActivePlayer(PlayerEntity newPlayerEntity)
    {
        activePlayer = newPlayerEntity;
    }

    public void ReturnToGame()
    {
        // The core view opens only when TryToShowMessage returns false.
        if (GetGameManager().TryToShowMessage() == false)
        {
            GetUIManager().ShowCoreUI();
        }
    }

    public override void UpdatePanel()
    {
        if(activePlayer != null)
        {
            // Rank 0 has no current-rank icon, so the image is hidden rather than left showing a
            // sprite.
            if (activePlayer.GetRankNumber() == 0)
            {
                currentRankIcon.gameObject.SetActive(false);
            }
            else
            {
                currentRankIcon.gameObject.SetActive(true);
            }

            // The last rank index is ranks.Length-1; at that rank the next-rank controls are
            // disabled instead of reading past the arrays.
            if (activePlayer.ranks.Length - 1 <= activePlayer.GetRankNumber())
            {
                levelRequirement.text = "Max";
                cost.text = "N/A";
                rankDesc.text = "Hero is at max Rank";
                nextRankIcon.gameObject.SetActive(false);
                nextRankButton.interactable = false;
            }
            else
            {
                nextRankIcon.gameObject.SetActive(true);
                levelRequirement.text = "Lvl " + activePlayer.GetRankLevelRequirement(activePlayer.GetRankNumber() + 1);
                nextRankIcon.sprite = GetUIManager().GetRankSprite(activePlayer.GetRankNumber() + 1);
                cost.text = ConvertNumberToNiceNumber(activePlayer.GetRankGoldCost(activePlayer.GetRankNumber() + 1));
                rankDesc.text = activePlayer.GetRankDescription(1);
                nextRankButton.interactable = true;
            }

            // The sprite is assigned even at rank 0, while its image stays hidden.
            currentRankIcon.sprite = GetUIManager().GetRankSprite(activePlayer.GetRankNumber());
            playerName.text = activePlayer.entityName;
            playerDesc.text = activePlayer.GetPlayerDesc();
            playerClass.text = activePlayer.GetPlayerClass();
            characterIcon.SetImage(activePlayer.GetSkeleton());

            // The side label comes from the hero's own IsEvil, not from the current villain mode.
            if (activePlayer.IsEvil() == true)
            {
                playerSide.text = "Only affects Evil";
            }
            else
            {
                playerSide.text = "Only affects Good";
            }
        }
    }
}
