/*
 * Stores booleans in PlayerPrefs as the ints 1 and 0. GetBool returns true only for a stored 1; a
 * missing key reads as 0, hence false, unless the overload with a default is used.
 */
using UnityEngine;

public static class PlayerPrefsBool
{
    public static void SetBool(string name, bool booleanValue)
    {
        PlayerPrefs.SetInt(name, booleanValue ? 1 : 0);
    }

    public static bool GetBool(string name)
    {
        return PlayerPrefs.GetInt(name) == 1;
    }

    public static bool GetBool(string name, bool defaultValue)
    {
        if (PlayerPrefs.HasKey(name))
        {
            return GetBool(name);
        }
        return defaultValue;
    }
}
