/*
 * Keeps a single PlayerManager in a static field. On Awake it sets Player.Instance from player.txt
 * in the persistent data path, or to a new Player if the file is absent. SaveCurrentPlayer writes
 * Player.Instance as space-separated lines, and LoadPlayer reads them back in the same order, so
 * the two must change together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads the player from a text file in Application.persistentDataPath, or makes a new one, and
/// saves it. Kept across scene loads.
/// </summary>
[RequireComponent(typeof(DontDestroyOnLoad))]
public class PlayerManager : MonoBehaviour {

    private static PlayerManager instance;
    public static PlayerManager Instance {
        get { return PlayerManager.instance; }
    }

    private string PlayerFile {
        get { return Path.Combine(Application.persistentDataPath, "player.txt"); }
    }

    private void Awake() {
        // A second manager only logs an error, leaving the first instance and the loaded player in
        // place.
        if (instance == null) {
            instance = this;
            Player.Instance = File.Exists(PlayerFile) ? LoadPlayer() : new Player();
        }
        else {
            Debug.LogError("There can NOT be more than one PlayerManager in the scene!");
        }
    }

    /// <summary>
    /// Clears the static field only for the kept instance, so destroying a duplicate leaves it set.
    /// </summary>
    private void OnDestroy() {
        if (instance == this) instance = null;
    }

    /// <summary>
    /// Line 1: the name; line 2: relaxed, tutorial seen, gear seen, gear rewarded; then one line a
    /// level: index, played, finished, star, time.
    /// </summary>
    public void SaveCurrentPlayer() {
        Player player = Player.Instance;
        List<string> lines = new List<string>();
        lines.Add(player.Name);
        // Bools are written as True or False and the star as its enum name, which bool.Parse and
        // Enum.Parse read back.
        lines.Add(string.Join(" ", player.Relaxed, player.SalonTutorialSeen, player.GearSeen, player.GearRewarded));
        foreach (KeyValuePair<int, LevelResult> pair in player.Results) {
            LevelResult r = pair.Value;
            lines.Add(string.Join(" ", pair.Key, r.Played, r.Finished, r.Star, r.TimeScore));
        }
        File.WriteAllLines(PlayerFile, lines.ToArray());
    }

    private Player LoadPlayer() {
        string[] lines = File.ReadAllLines(PlayerFile);
        string[] flags = lines[1].Split(' ');
        Player player = new Player();
        player.Name = lines[0];
        player.Relaxed = bool.Parse(flags[0]);
        player.SalonTutorialSeen = bool.Parse(flags[1]);
        player.GearSeen = int.Parse(flags[2]);
        player.GearRewarded = int.Parse(flags[3]);
        // Level lines begin at index 2, after the name and settings lines; a line starting with 3
        // sets Results[3].
        for (int i = 2; i < lines.Length; i++) {
            string[] f = lines[i].Split(' ');
            player.Results[int.Parse(f[0])] = new LevelResult {
                Played = bool.Parse(f[1]),
                Finished = bool.Parse(f[2]),
                Star = (LEVEL_STAR)Enum.Parse(typeof(LEVEL_STAR), f[3]),
                TimeScore = float.Parse(f[4])
            };
        }
        return player;
    }
}
