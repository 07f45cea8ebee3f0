/*
 * Static access point for scene services. Four of them are inspector references on the one
 * registered ObjectManager, while the rest forward to each class's own static instance.
 */
using UnityEngine;

public class ObjectManager : MonoBehaviour {

    public PrefabManager prefabManager;
    public LevelControl levelControl;
    public WorkerManager workers;
    public ResourceManager resources;
    
	private static ObjectManager instance;

    /// <summary>
    /// True only while an ObjectManager has registered and has not been destroyed.
    /// </summary>
    public static bool Initialized {
        get { return instance != null; }
    }

    /// <summary>
    /// These four dereference instance, so reading them with no ObjectManager registered throws a
    /// NullReferenceException.
    /// </summary>
    public static PrefabManager		    Prefabs             { get { return instance.prefabManager;} }
    public static LevelControl	        LevelControl        { get { return instance.levelControl; } }
    public static WorkerManager		    Workers		        { get { return instance.workers; } }
    public static ResourceManager	    Resources	        { get { return instance.resources; } }
    
    /// <summary>
    /// These read the other classes' singletons directly and return null when those are absent,
    /// even without an ObjectManager.
    /// </summary>
    public static Shack	                Shack	            { get { return global::Shack.instance; } }
    public static GameClock	            GameClock	        { get { return global::GameClock.instance; } }
    public static GameAudioData         GameAudioData       { get { return global::GameAudioData.Instance; } }
    public static LevelManager	        LevelManager        { get { return global::LevelManager.instance; } }
    public static GoalManager           GoalManager         { get { return global::GoalManager.Instance; } }
    public static Wizard Wizard {
        get { return global::Wizard.Instance; }
    }
    public static LevelGUIManager LevelGUIManager {
        get { return global::LevelGUIManager.instance; }
    }

    private void Awake() {
        if (instance == null) {
            instance = this;
        }
        else {
            // A duplicate only logs; the static accessors keep using the first one.
            Debug.LogError("There can NOT be more than one ObjectManager in the scene!");
        }
    }

    private void OnDestroy() {
        if (instance == this) instance = null;
    }
}
