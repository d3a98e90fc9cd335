/*
 * Redraws the perk panel by filling its two buttons from proposed perk slots 1 and 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class PerkUI : UIMaster
{
    public Expandable expandable;
    public PerkButton perkButton1;
    public PerkButton perkButton2;

    public override void UpdatePanel()
    {
        perkButton1.Initialize(1);
        perkButton2.Initialize(2);
    }
}
