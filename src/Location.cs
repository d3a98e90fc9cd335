using UnityEngine;

public enum LocationID { GoodMain, GoodHome, GoodBarracks, GoodLab, GoodShop, GoodPrison, GoodHermit, GoodTemple, GoodBattle, EvilMain, EvilHome, EvilCurses, EvilPit, EvilShop, EvilPrison, EvilHermit, EvilTemple, EvilBattle }

public class Location : GameClass
{
    [Header("Stats")]
    public LocationID locationID;
    public Sprite sky;
    public string locationName;
    public Background locationBackground;
    public AchievementID achievementID;
    public int locationDistance;
    public AudioClip locationClip;
    public Location secondLocation;

    public Vector3 startPosition = new Vector3(3.0f, 0.0f, 0.0f);

    /// <summary>
    /// Battle locations report the game's current battle distance; every other location reports its
    /// fixed field.
    /// </summary>
    public int GetLocationDistance()
    {
        if (locationID == LocationID.EvilBattle || locationID == LocationID.GoodBattle)
        {
            return GetGameManager().GetBattleDistance();
        }
        return locationDistance;
    }

    /// <summary>
    /// The save key is the location ID's enum name plus the suffix "Unlocked", and only a stored
    /// value of exactly 1 counts.
    /// </summary>
    public bool IsLocationUnlocked()
    {
        if (GetSaveManager().GetSaveData(locationID + "Unlocked") == 1)
        {
            return true;
        }
        return false;
    }

    public bool IsLocationPressed()
    {
        if (GetSaveManager().GetSaveData(locationID + "Pressed") == 1)
        {
            return true;
        }
        return false;
    }

    public void CheckAchievement()
    {
        if (IsLocationUnlocked())
        {
            // Passes 1 as the progress value once the location is unlocked.
            GetAchievementManager().CompleteAchievement(achievementID, 1);
        }
    }

    public void PressLocation()
    {
        GetSaveManager().SaveData(locationID + "Pressed", 1);
    }

    public void UnlockLocation()
    {
        GetSaveManager().SaveData(locationID + "Unlocked", 1);
        CheckAchievement();
    }

    /// <summary>
    /// Locking also clears the pressed flag, so a re-unlocked location starts unpressed.
    /// </summary>
    public void LockLocation()
    {
        GetSaveManager().SaveData(locationID + "Unlocked", 0);
        UnPressLocation();
    }

    public void UnPressLocation()
    {
        GetSaveManager().SaveData(locationID + "Pressed", 0);
    }
}
