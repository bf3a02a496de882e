/*
 * Wraps PlayerPrefs in static helpers, and each setter or delete calls Save right away, while
 * reads do not save. A Vector3 or Quaternion is stored as separate float keys with ".x", ".y",
 * ".z" and ".w" suffixes, so each component falls back to its default on its own. A bool is stored
 * as an int 1 or 0.
 */
using UnityEngine;

public class PlayerPrefsHelper : MonoBehaviour
{
    public static void DeleteAll()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }

    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
        PlayerPrefs.Save();
    }

    public static float GetFloat(string key, float defaultValue = 0.0f)
    {
        return PlayerPrefs.GetFloat(key, defaultValue);
    }

    public static int GetInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static string GetString(string key, string defaultValue = "")
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    /// <summary>
    /// A missing key reads as false, and any nonzero stored int reads as true.
    /// </summary>
    public static bool GetBool(string key)
    {
        return PlayerPrefs.GetInt(key, 0) != 0;
    }

    public static Vector3 GetVector3(string key)
    {
        return GetVector3(key, Vector3.zero);
    }

    public static Vector3 GetVector3(string key, Vector3 defaultValue)
    {
        // For key "pos" this reads "pos.x", "pos.y" and "pos.z"; if only "pos.x" was saved, the
        // result mixes the saved x with the default y and z.
        return new Vector3() {
            x = PlayerPrefs.GetFloat(key + ".x", defaultValue.x),
            y = PlayerPrefs.GetFloat(key + ".y", defaultValue.y),
            z = PlayerPrefs.GetFloat(key + ".z", defaultValue.z)
        };
    }

    public static Quaternion GetQuaternion(string key)
    {
        return GetQuaternion(key, Quaternion.identity);
    }

    public static Quaternion GetQuaternion(string key, Quaternion defaultValue)
    {
        // Components are assigned as stored, with no normalisation, so stored values must already
        // form a valid rotation.
        return new Quaternion() {
            x = PlayerPrefs.GetFloat(key + ".x", defaultValue.x),
            y = PlayerPrefs.GetFloat(key + ".y", defaultValue.y),
            z = PlayerPrefs.GetFloat(key + ".z", defaultValue.z),
            w = PlayerPrefs.GetFloat(key + ".w", defaultValue.w)
        };
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
        PlayerPrefs.Save();
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }

    public static void SetBool(string key, bool value)
    {
        // True is written as 1 and false as 0, which GetBool and Settings.IntToBool both read back
        // correctly.
        PlayerPrefs.SetInt(key, value ? 1 : 0);
        PlayerPrefs.Save();
    }

    public static void SetVector3(string key, Vector3 value)
    {
        // All components are set before a single Save.
        PlayerPrefs.SetFloat(key + ".x", value.x);
        PlayerPrefs.SetFloat(key + ".y", value.y);
        PlayerPrefs.SetFloat(key + ".z", value.z);
        PlayerPrefs.Save();
    }

    public static void SetQuaternion(string key, Quaternion value)
    {
        PlayerPrefs.SetFloat(key + ".x", value.x);
        PlayerPrefs.SetFloat(key + ".y", value.y);
        PlayerPrefs.SetFloat(key + ".z", value.z);
        PlayerPrefs.SetFloat(key + ".w", value.w);
        PlayerPrefs.Save();
    }
}
