/*
 * Keeps a single scene Wizard in Instance and cancels every FastHarvestSpell on it or its
 * children; a second Wizard only logs an error and leaves the first in place.
 */
using UnityEngine;

/// <summary>
/// Holds the level's spells as children.
/// </summary>
public class Wizard : MonoBehaviour {

    private static Wizard instance;
    public static Wizard Instance {
        get { return Wizard.instance; }
    }

    private void Awake() {
        if (instance == null) {
            instance = this;
        }
        else {
            Debug.LogError("There can NOT be more than one Wizard in the scene!");
        }
    }

    private void OnDestroy() {
        if (instance == this) instance = null;
    }

    public void CancelAllSpellEffects() {
        foreach (FastHarvestSpell spell in GetComponentsInChildren<FastHarvestSpell>()) {
            spell.Cancel();
        }
    }
}
