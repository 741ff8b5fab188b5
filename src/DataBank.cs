using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Holds objects under keys, and writes and reads each as a JSON file named after its key in
/// Application.persistentDataPath.
/// </summary>
public static class DataBank {
    private static Dictionary<string, object> bank = new Dictionary<string, object>();

    public static void Store(string key, object obj) {
        bank[FilePath(key)] = obj;
    }

    public static void Save(string key) {
        string path = FilePath(key);
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(path, JsonUtility.ToJson(bank[path]));
    }

    /// <summary>
    /// Reads the key's file into the holding; false when there is none.
    /// </summary>
    public static bool Load<T>(string key) {
        string path = FilePath(key);
        if(!File.Exists(path)) {
            return false;
        }
        bank[path] = JsonUtility.FromJson<T>(File.ReadAllText(path));
        return true;
    }

    public static T Get<T>(string key) where T : class {
        bank.TryGetValue(FilePath(key), out object obj);
        return obj as T;
    }

    // What is held follows the folder, so a new data folder starts with nothing held.
    private static string FilePath(string key) {
        return Path.Combine(Application.persistentDataPath, key + ".json");
    }
}
