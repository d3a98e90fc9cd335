/*
 * Pairs an enemy id with the skeleton and traits EnemyEntity copies on spawn.
 */
using UnityEngine;

public class EnemySkin : GameClass
{
    public EnemyID enemyID;
    public Skeleton skeleton;
    public CreatureGender gender;
    public CreatureRace race;
    public CreatureRole role;

    public Skeleton GetSkeleton()
    {
        return skeleton;
    }
}
