using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// key=value lines of a text resource; Lvls holds the levels' time limits.
/// </summary>
public class DataProvider {

    public static readonly DataProvider Lvls = new DataProvider("Lvls");

    private Dictionary<string, string> values = new Dictionary<string, string>();

    public DataProvider(string resourceName) {
        TextAsset asset = (TextAsset)Resources.Load(resourceName);
        foreach (string line in asset.text.Split('\n')) {
            int eq = line.IndexOf('=');
            if (eq > 0) {
                values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
        }
    }

    /// <summary>
    /// An unknown key gives null.
    /// </summary>
    public string GetValue(string key) {
        string value;
        values.TryGetValue(key, out value);
        return value;
    }
}
