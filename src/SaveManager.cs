/*
 * Thin wrapper over Prime31's P31Prefs key-value store for ints, floats, strings and doubles.
 * Doubles have no native slot, so they are stored as text and parsed back.
 */
using UnityEngine;
using Prime31;
using System;

public class SaveManager : GameClass {
	public void SaveData(string saveString, int saveValue)
	{
		P31Prefs.setInt(saveString, saveValue);
    }

    public int GetSaveData(string saveString)
    {
        return P31Prefs.getInt(saveString);
    }

    public void SaveDataDouble(string saveString, double value)
    {
        P31Prefs.setString(saveString, value.ToString());
    }

    public double GetSaveDataDouble(string saveString)
    {
        // An empty stored string reads as 0 rather than being parsed.
        if(P31Prefs.getString(saveString) == string.Empty)
        {
            return 0d;
        }else
        {
            return Convert.ToDouble(P31Prefs.getString(saveString));
        }
    }

    public void SaveDataString(string saveString, string saveValue)
    {
        P31Prefs.setString(saveString, saveValue);
    }

    public string GetSaveDataString(string saveString)
    {
        return P31Prefs.getString(saveString);
    }

    public void SaveDataFloat(string saveString, float saveValue)
    {
        P31Prefs.setFloat(saveString, saveValue);
    }

    public float GetSaveDataFloat(string saveString)
    {
        return P31Prefs.getFloat(saveString);
    }
}
