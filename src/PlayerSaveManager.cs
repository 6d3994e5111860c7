using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The player's saves: one dictionary kept in a file in the persistent data folder through
/// DataPrefs. It is read on first use and written on every AddSave.
/// </summary>
public static class PlayerSaveManager
{
    private static Dictionary<string, object> saves;
    private static string loadedPath;

    private static string SavePath
    {
        get { return Path.Combine(Application.persistentDataPath, "PlayerSave.dat"); }
    }

    private static Dictionary<string, object> Saves
    {
        get
        {
            // Read again when the data folder has changed.
            if (saves == null || loadedPath != SavePath)
            {
                loadedPath = SavePath;
                saves = DataPrefs.Load<Dictionary<string, object>>(loadedPath) ?? new Dictionary<string, object>();
            }
            return saves;
        }
    }

    public static void AddSave(string key, object value)
    {
        Saves[key] = value;
        DataPrefs.Save(loadedPath, saves);
    }

    public static bool HasKey(string key)
    {
        return Saves.ContainsKey(key);
    }

    public static T LoadSave<T>(string key)
    {
        return (T)Saves[key];
    }
}
