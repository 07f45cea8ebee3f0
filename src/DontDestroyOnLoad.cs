using UnityEngine;

/// <summary>
/// Keeps its object across scene loads.
/// </summary>
public class DontDestroyOnLoad : MonoBehaviour {

    private void Awake() {
        DontDestroyOnLoad(gameObject);
    }
}
