using System.Collections;
using UnityEngine;

/// <summary>
/// A tap casts it: FastHarvestSpellStarted with the spell as data, FastHarvestSpellEnded after
/// duration seconds of the game clock or when cancelled.
/// </summary>
[RequireComponent(typeof(TBTap))]
public class FastHarvestSpell : MonoBehaviour {

    public float timeMultiplier = 0.5f;
    public float duration = 10f;

    private bool running;

    private void OnTap() {
        if (!running) StartCoroutine(Cast());
    }

    private IEnumerator Cast() {
        running = true;
        NotificationCenter.DefaultCenter.PostNotification(gameObject, "FastHarvestSpellStarted", this);
        yield return StartCoroutine(Services.Clock.Wait(duration));
        End();
    }

    public void Cancel() {
        if (!running) return;
        StopAllCoroutines();
        End();
    }

    private void End() {
        running = false;
        NotificationCenter.DefaultCenter.PostNotification(gameObject, "FastHarvestSpellEnded", this);
    }
}
