/*
 * Type-safe access to Unity PlayerPrefs through PlayerPref descriptors that pair a key with a
 * default value. Getters return the descriptor's default when the key is absent. Ints, floats and
 * strings map directly, and bools are stored as ints through the private converters.
 */
using UnityEngine;

public static class PlayerPrefHelper
{
    public static int GetValue(PlayerPref<int> playerPref)
    {
       return UnityEngine.PlayerPrefs.GetInt(playerPref.Key, playerPref.DefaultValue);
    }

    public static float GetValue(PlayerPref<float> playerPref)
    {
        return UnityEngine.PlayerPrefs.GetFloat(playerPref.Key, playerPref.DefaultValue);
    }

    public static string GetValue(PlayerPref<string> playerPref)
    {
        return UnityEngine.PlayerPrefs.GetString(playerPref.Key, playerPref.DefaultValue);
    }

    /// <summary>
    /// The default is converted to an int, so a missing key yields the descriptor's bool default.
    /// </summary>
    public static bool GetValue(PlayerPref<bool> playerPref)
    {
        return intToBool(UnityEngine.PlayerPrefs.GetInt(playerPref.Key, boolToInt(playerPref.DefaultValue)));
    }

    public static void SetValue(PlayerPref<int> playerPref, int value)
    {
        UnityEngine.PlayerPrefs.SetInt(playerPref.Key, value);
    }

    public static void SetValue(PlayerPref<float> playerPref, float value)
    {
        UnityEngine.PlayerPrefs.SetFloat(playerPref.Key, value);
    }

    public static void SetValue(PlayerPref<string> playerPref, string value)
    {
        UnityEngine.PlayerPrefs.SetString(playerPref.Key, value);
    }

    public static void SetValue(PlayerPref<bool> playerPref, bool value)
    {
        UnityEngine.PlayerPrefs.SetInt(playerPref.Key, boolToInt(value));
    }

    private static int boolToInt(bool val)
    {
        return val ? 1 : 0;
    }

    /// <summary>
    /// Only 1 reads as true. Any other stored int, such as 2 or -1, reads as false.
    /// </summary>
    private static bool intToBool(int val)
    {
        return val == 1;
    }
}

/// <summary>
/// Describes one stored preference. The default applies only when reading, never when writing.
/// </summary>
public struct PlayerPref<T>
{
    public string Key { get; private set; }
    public T DefaultValue { get; private set; }

    /// <summary>
    /// Without a default, reads fall back to default(T), such as 0, false or null.
    /// </summary>
    public PlayerPref(string key, T defaultValue = default(T))
    {
        Key = key;
        DefaultValue = defaultValue;
    }
}
