/*
 * Empty component with no fields or logic beyond GameClass.
 */
using UnityEngine;

public class CoinCollector : GameClass
{
    public CoinCollector()
    {
    }
}
