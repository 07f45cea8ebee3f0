using UnityEngine;

/// <summary>
/// The workers' home: they are made on its vertex, and it adds workerCount of them at start.
/// </summary>
public class Shack : MonoBehaviour {

    public static Shack instance;

    public GraphVertex vertex;
    public int workerCount = 1;

    private void Awake() {
        if (instance == null) {
            instance = this;
        }
        else {
            Debug.LogError("There can NOT be more Shacks in scene!");
        }
    }

    private void OnDestroy() {
        if (instance == this) instance = null;
    }

    private void Start() {
        ObjectManager.Workers.AddWorkers(workerCount, WORKER_TYPE.WORKER);
    }
}
