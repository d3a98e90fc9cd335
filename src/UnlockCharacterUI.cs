/*
 * Tab showing the hero currently purchasable and the next hero to unlock with gems. UpdatePanel
 * fetches both from the entity manager and falls back to the primary player when there is no next
 * character. The portraits use skeletons from GetSkeleton and GetNextSkeleton, which repeat the
 * same lookups. SetButtons simply calls UpdatePanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockCharacterUI : UITab
{
    public UICharacterIcon characterIcon;
    public UICharacterIcon nextCharacterIcon;
    public Text characterName;
    public Text characterDesc;
    public Transform costHolder;
    public Transform unlockedHolder;

	public Text nextCharacterName;
	public Text nextCharacterCost;
	public Text nextCharacterDesc;
    public Transform nextUnlockedHolder;
    public Transform nextCostHolder;

    /// <summary>
    /// Falls back to the primary player, matching the fallback in UpdatePanel.
    /// </summary>
    public Skeleton GetNextSkeleton()
    {
        PlayerEntity nextCharacter = GetEntityManager().GetNextPlayerCharacter();
        if (nextCharacter != null)
        {
            return nextCharacter.GetSkeleton();
        }
        else
        {
            return GetEntityManager().GetPrimaryPlayer().GetSkeleton();
        }
    }

    /// <summary>
    /// Returns null when nothing is purchasable, in which case SetImage leaves the icon unchanged.
    /// </summary>
    public Skeleton GetSkeleton()
    {
        PlayerEntity purchasableCharacter = GetEntityManager().GetPurchasableCharacter();
        if (purchasableCharacter != null)
        {
            return purchasableCharacter.GetSkeleton();
        }
        return null;
    }

    public override void SetButtons()
    {
        UpdatePanel();
    }

    public override void UpdatePanel()
    {
        PlayerEntity activeCharacter = GetEntityManager().GetPurchasableCharacter();
        PlayerEntity activeNextCharacter = GetEntityManager().GetNextPlayerCharacter();

        if (activeNextCharacter == null)
        {
            activeNextCharacter = GetEntityManager().GetPrimaryPlayer();
        }

        // With no purchasable character, the whole upper section keeps whatever it showed last.
        if (activeCharacter != null)
        {
            // Only the purchased case rewrites characterDesc. Otherwise the description keeps its
            // previous text.
            if (activeCharacter.IsPlayerPurchased())
            {
                characterDesc.text = activeCharacter.entityName + " has been freed.";
                costHolder.gameObject.SetActive(false);
                unlockedHolder.gameObject.SetActive(true);
            }
            else
            {
                costHolder.gameObject.SetActive(true);
                unlockedHolder.gameObject.SetActive(false);
            }

            characterName.text = activeCharacter.entityName;
            characterIcon.SetImage(GetSkeleton());
        }

        nextCharacterIcon.SetImage(GetNextSkeleton());

		// The else branch is reached only if the primary-player fallback is also null.
		if (activeNextCharacter != null)
		{
			// The cost is written before the branch, so it updates even when its holder is hidden.
			// A gemCost of 50 shows "-50".
			nextCharacterCost.text = "-" + activeNextCharacter.gemCost;

			// An unlocked next character, including the primary-player fallback, hides the cost
			// and clears the name.
			if (activeNextCharacter.IsUnlocked())
			{
				nextUnlockedHolder.gameObject.SetActive(true);
				nextCostHolder.gameObject.SetActive(false);
				nextCharacterDesc.text = "All your heroes have been freed.";
				nextCharacterName.text = string.Empty;
			}
			else
			{
				nextUnlockedHolder.gameObject.SetActive(false);
				nextCostHolder.gameObject.SetActive(true);
				nextCharacterDesc.text = "Unlock your next hero, now, using gems instead of gold.";
				nextCharacterName.text = activeNextCharacter.entityName;
			}
		}
		else
		{
			nextUnlockedHolder.gameObject.SetActive(true);
		}
    }
}
