/*
 * Keeps one scene-wide instance exposing the useNightMusic flag, which LevelManager reads to pick
 * the in-game track; a duplicate only logs an error and stays unregistered.
 */
using UnityEngine;

public class GameAudioData : MonoBehaviour {

    private static GameAudioData instance;
    public static GameAudioData Instance {
        get { return GameAudioData.instance; }
    }
    
    public bool useNightMusic;

    private void Awake() {
        if (instance == null) {
            instance = this;
        }
        else {
            Debug.LogError("There can NOT be more GameAudioData in scene!");
        }
    }

    private void OnDestroy() {
        if (instance == this) instance = null;
    }

}
