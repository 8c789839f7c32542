// Stand-in for PlayerPrefsX: bools and string arrays stored in PlayerPrefs.
using UnityEngine;

public static class PlayerPrefsX
{
    // Items may hold any character but this one.
    const char Separator = '\n';

    public static bool GetBool(string name, bool defaultValue)
    {
        return PlayerPrefs.HasKey(name) ? PlayerPrefs.GetInt(name) == 1 : defaultValue;
    }

    public static void SetBool(string name, bool value)
    {
        PlayerPrefs.SetInt(name, value ? 1 : 0);
    }

    // Stored as the count, then each item, one a line, so an empty array and [""] differ.
    public static string[] GetStringArray(string key)
    {
        if (!PlayerPrefs.HasKey(key)) return new string[0];
        string[] parts = PlayerPrefs.GetString(key).Split(Separator);
        int count;
        if (!int.TryParse(parts[0], out count) || count != parts.Length - 1) return new string[0];
        string[] items = new string[count];
        System.Array.Copy(parts, 1, items, 0, count);
        return items;
    }

    public static void SetStringArray(string key, string[] stringArray)
    {
        string[] items = stringArray ?? new string[0];
        PlayerPrefs.SetString(key, items.Length + (items.Length > 0 ? Separator + string.Join(Separator.ToString(), items) : ""));
    }
}
