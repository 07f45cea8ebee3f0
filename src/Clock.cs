using System.Collections;
using UnityEngine;

/// <summary>
/// A time source that can be paused: tpf is 0 while paused, else the frame's time.
/// </summary>
public class Clock {

    public bool Pause;

    public float tpf {
        get { return Pause ? 0f : Time.deltaTime; }
    }

    /// <summary>
    /// A coroutine that ends after the given seconds of this clock.
    /// </summary>
    public IEnumerator Wait(float seconds) {
        for (float waited = 0f; waited < seconds; waited += tpf) {
            yield return null;
        }
    }
}
