using UnityEngine;

public class BonusTypeLvlDesignator : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Needs LevelManager already set up in Awake; it is read in Start.
        ObjectManager.LevelManager.BonusTypeLvl = true;
        Destroy(gameObject);
	}
}
