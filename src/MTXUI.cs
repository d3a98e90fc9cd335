/*
 * Refreshes the gem shop. The new-player deal shows until it is unlocked, and then the
 * gold-doubling offer replaces it. Prices come from the in-app store, the character icons are
 * updated, and the buy buttons are disabled while a purchase or restore is running.
 */
using UnityEngine;
using UnityEngine.UI;

public class MTXUI : UIMaster
{
    public Expandable expandable;

    public Text gemAmount, gemSmallText, gemMediumText, gemLargeText, gemHugeText, newPlayerText, goldDevilText;

    public Button gemSmallButton, gemMediumButton, gemLargeButton, gemHugeButton, newPlayerButton, goldDevilButton;
    public Transform goldDevilPanel;

    public UICharacterIcon evilIcon, goodIcon;

    public Transform newPlayerDealPanel;

    /// <summary>
    /// On the main location, returns to the perk screen when the first active enemy has a
    /// TowerEntity component, and to the core UI otherwise.
    /// </summary>
    public void ReturnToGame()
    {
        if (IsMainLocation())
        {
            if (GetEntityManager().GetFirstActiveEnemy().GetComponent<TowerEntity>() != null)
            {
                GetUIManager().ShowPerkUI();
            }
            else
            {
                GetUIManager().ShowCoreUI();
            }
        }
        else
        {
            GetUIManager().ShowCoreUI();
        }
    }

    public override void UpdatePanel()
    {
        // purchasingBool is always true, so the test below checks whether purchasing or restoring
        // is in progress.
        bool purchasingBool = true;
        if (!GetGameManager().NewPlayerDealUnlocked())
        {
            newPlayerDealPanel.gameObject.SetActive(true);
            goldDevilPanel.gameObject.SetActive(false);
        }
        else
        {
            newPlayerDealPanel.gameObject.SetActive(false);
            goldDevilPanel.gameObject.SetActive(true);
        }

        gemSmallText.text = GetGameManager().inApp.GetPackagePrice(MTXBundles.smallGemsID);
        gemMediumText.text = GetGameManager().inApp.GetPackagePrice(MTXBundles.mediumGemsID);
        gemLargeText.text = GetGameManager().inApp.GetPackagePrice(MTXBundles.largeGemsID);
        gemHugeText.text = GetGameManager().inApp.GetPackagePrice(MTXBundles.hugeGemsID);
        newPlayerText.text = GetGameManager().inApp.GetPackagePrice(MTXBundles.newPlayerID);

        // Once gold is doubled, the price shows "Owned" and that button stays disabled even when
        // no purchase is running.
        if (GetGameManager().IsGoldDoubled())
        {
            goldDevilText.text = "Owned";
        }
        else
        {
            goldDevilText.text = GetGameManager().inApp.GetPackagePrice(MTXBundles.doubleGoldID);
        }

        evilIcon.SetImage(GetEntityManager().GetMTXCharacter(true).GetSkeleton());
        goodIcon.SetImage(GetEntityManager().GetMTXCharacter(false).GetSkeleton());

        if (GetGameManager().inApp.purchasing == purchasingBool || GetGameManager().inApp.restoring == purchasingBool)
        {
            gemSmallButton.interactable = false;
            gemMediumButton.interactable = false;
            gemLargeButton.interactable = false;
            gemHugeButton.interactable = false;

            newPlayerButton.interactable = false;
            goldDevilButton.interactable = false;
        }
        else
        {
            gemSmallButton.interactable = true;
            gemMediumButton.interactable = true;
            gemLargeButton.interactable = true;
            gemHugeButton.interactable = true;

            newPlayerButton.interactable = true;
            if (GetGameManager().IsGoldDoubled())
            {
                goldDevilButton.interactable = false;
            }
            else
            {
                goldDevilButton.interactable = true;
            }
        }

        // "N0" adds group separators and drops decimals, so 12345 appears as "12,345" in cultures
        // that use commas.
        gemAmount.text = GetGameManager().GetGems().ToString("N0");
    }
}
