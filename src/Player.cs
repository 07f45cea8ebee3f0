/*
 * Holds the player's name, settings and level results keyed by level index, starting at level 1. A
 * level with no stored entry reads as a fresh, unplayed LevelResult. Unlocking, the next level and
 * star money are all worked out from these results. SetLevelResult posts StarMoneyChanged only
 * when storing a result changes the star total.
 */
using System.Collections.Generic;

/// <summary>
/// The player's name, settings and level results; PlayerManager loads and saves it.
/// </summary>
public class Player {

    public static Player Instance { get; set; }

    private Dictionary<int, LevelResult> results = new Dictionary<int, LevelResult>();

    public string Name = "Player";
    public bool Relaxed;
    public bool SalonTutorialSeen;
    public int GearSeen;
    public int GearRewarded;

    public Dictionary<int, LevelResult> Results {
        get { return results; }
    }

    /// <summary>
    /// The lowest level not finished.
    /// </summary>
    public int NextLevelIndex {
        get {
            // Counts up from 1 past each finished level; with levels 1 and 2 finished and 3
            // absent, it returns 3.
            int index = 1;
            while (GetLevelResult(index).Finished) index++;
            return index;
        }
    }

    /// <summary>
    /// Each star counts its value: silver 1, gold 2.
    /// </summary>
    public int StarMoney {
        get {
            int money = 0;
            foreach (LevelResult result in results.Values) money += (int)result.Star;
            return money;
        }
    }

    public bool IsLevelUnlocked(int levelIndex) {
        return levelIndex == 1 || GetLevelResult(levelIndex - 1).Finished;
    }

    public LevelResult GetLevelResult(int levelIndex) {
        LevelResult result;
        // The fresh result for an absent level is not stored, so changing it changes nothing that
        // is kept.
        return results.TryGetValue(levelIndex, out result) ? result : new LevelResult();
    }

    public void SetLevelResult(int levelIndex, LevelResult result) {
        // The total is taken before the store, so replacing a result with one of the same star
        // posts nothing.
        int money = StarMoney;
        results[levelIndex] = result;
        if (StarMoney != money) {
            NotificationCenter.DefaultCenter.PostNotification(null, "StarMoneyChanged");
        }
    }
}
