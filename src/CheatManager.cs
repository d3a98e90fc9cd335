/*
 * Holds the cheat list and sprite sets, returning random sprites and finding cheats by ID or by
 * array position. The cheat tab pages through cheats by position and sizes its pages from the
 * count given here.
 */
using UnityEngine;

public class CheatManager : MonoBehaviour
{
    public Cheat[] cheats;
    public Sprite[] lightsabers;
    public Sprite[] furries;
    public Sprite crown;

    public Sprite GetRandomLightSaber()
    {
        return this.lightsabers[Random.Range(0, this.lightsabers.Length)];
    }

    public Sprite GetRandomAnimal()
    {
        return this.furries[Random.Range(0, this.furries.Length)];
    }

    public Sprite GetCrown()
    {
        return this.crown;
    }

    public void Initialize()
    {
    }

    public Cheat GetCheatByID(CheatID cheatID)
    {
        for (int i = 0; i < this.cheats.Length; i++)
        {
            if (this.cheats[i].cheatID == cheatID)
            {
                return this.cheats[i];
            }
        }
        return null;
    }

    public Cheat GetCheatByOrder(int number)
    {
        if (number >= this.cheats.Length)
        {
            return null;
        }
        if (this.cheats[number] != null)
        {
            return this.cheats[number];
        }
        return null;
    }

    /// <summary>
    /// Counts loop passes, which gives one less than the array length: 5 cheats give 4, and an
    /// empty array gives 0 because the loop never runs.
    /// </summary>
    public int GetActiveCheatNumber()
    {
        int count = 0;
        for (int i = 0; i < this.cheats.Length - 1; i++)
        {
            count++;
        }
        return count;
    }
}
