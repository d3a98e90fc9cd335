/*
 * Binds a button to one proposed perk slot, shows that perk's name, description and icon, and on
 * press unlocks it for the current side if it is still locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class PerkButton : GameClass
{
    public Perk activePerk;
    public Text perkName;
    public Text perkDesc;
    public Image perkIcon;

    public void PressButton()
    {
        if(activePerk.IsUnlocked(InVillainMode()) == false)
        {
            activePerk.Unlock(InVillainMode());
        }
    }

    public void Initialize(int number)
    {
        activePerk = GetPerkManager().GetPerk(number);
        // Null when the slot's ID matches no perk; the texts then keep their old values.
        if(activePerk != null)
        {
            perkName.text = activePerk.perkName;
            perkDesc.text = activePerk.GetDesc();
            perkIcon.sprite = activePerk.perkIcon;
        }
    }
}
