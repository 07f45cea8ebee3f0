/*
 * Reads gold time, silver percentage and developers' time from DataProvider.Lvls under
 * inspector-set keys, and pushes them into GameClock and LevelManager at Start.
 */
using System.Globalization;
using UnityEngine;

public class GameClockData : MonoBehaviour {

    public string goldTimeKey;
    public string silverTimeKey;
    public string developersTimeKey;

    private float lvlGoldTime = 120f;
    private float additionalSilverTimePrecentage = 0.25f;
   
    private float developersTime = 180f;

    private void Start() {
        // InvariantCulture makes a dot the decimal separator on any device locale; float.Parse
        // throws if a value is null or malformed.
        lvlGoldTime = float.Parse(DataProvider.Lvls.GetValue(goldTimeKey), CultureInfo.InvariantCulture);
        additionalSilverTimePrecentage = float.Parse(DataProvider.Lvls.GetValue(silverTimeKey), CultureInfo.InvariantCulture);
        developersTime = float.Parse(DataProvider.Lvls.GetValue(developersTimeKey), CultureInfo.InvariantCulture);

        ObjectManager.GameClock.LvlGoldTime = lvlGoldTime;
        ObjectManager.GameClock.AdditionalSilverTimePrecentage = additionalSilverTimePrecentage;
        ObjectManager.LevelManager.DevelopersTime = developersTime;
    }
}
