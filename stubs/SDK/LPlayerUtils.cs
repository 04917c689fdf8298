// Stand-in for the maker's SDK save helper (LPlayerUtils; the SDK can't be had): ints in PlayerPrefs, saved at once.
using UnityEngine;

public static class LPlayerUtils
{
    public static int GetInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void Save(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }
}
