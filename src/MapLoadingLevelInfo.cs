/*
 * Singleton holder for which level to load and play, plus its LightProbes; LevelManager reads
 * CurrentlyPlayingLevelIndex to fetch and store the player's result for the current level.
 */
using UnityEngine;

[RequireComponent(typeof(DontDestroyOnLoad))]
public class MapLoadingLevelInfo : MonoBehaviour {

    private static MapLoadingLevelInfo instance;
    public static MapLoadingLevelInfo Instance {
        get { return MapLoadingLevelInfo.instance; }
    }

    /// <summary>
    /// Stays -1 until something assigns a level, so without an assignment the player result lookups
    /// receive -1.
    /// </summary>
    private int currentlyPlayingLevelIndex = -1;
    private string levelToLoad;

    private LightProbes lightProbes;

    private void Awake() {
        if (instance == null) {
            instance = this;
        }
        else {
            Debug.LogError("There can NOT be more than one MapLoadingLevelInfo in the scene!");
        }
    }

    private void OnDestroy() {
        if (instance == this) instance = null;
    }

    public string LevelToLoad {
        get { return levelToLoad; }
        set { levelToLoad = value; }
    }

    public LightProbes LightProbes {
        set { lightProbes = value; }
        get { return lightProbes; }
    }

    public int CurrentlyPlayingLevelIndex {
        set { currentlyPlayingLevelIndex = value; }
        get { return currentlyPlayingLevelIndex; }
    }
}
