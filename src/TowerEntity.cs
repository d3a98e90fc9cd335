/*
 * When in range, rebuilds the random perk list, shows the perk UI only while moving, then stops.
 */
using UnityEngine;

public class TowerEntity : EnemyEntity
{
    override public void InRange()
    {
        GetPerkManager().CreateRandomList();

        if (GetLevelManager().IsMoving())
        {
            GetUIManager().ShowPerkUI();
        }

        Stopped();
    }
}
