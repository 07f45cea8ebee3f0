/*
 * Keeps the first LevelGUIManager that wakes in instance and logs an error for any later one. It
 * clears instance only when that kept one is destroyed.
 */
using UnityEngine;

public class LevelGUIManager : MonoBehaviour {

    public static LevelGUIManager instance;

    private void Awake() {
        if (instance == null) {
            instance = this;
        }
        else {
            Debug.LogError("There can NOT be more LevelGUIManagers in scene!");
        }
    }

    private void OnDestroy() {
        if (instance == this) instance = null;
    }
}
