using System;

/// <summary>
/// Counts elapsed time while active; RemainingTime is Time less what has run, so a new Time keeps
/// the elapsed part. At the end it raises TimeIsUpEvent, then stops (AutoOff) or starts a new round.
/// </summary>
public class Timer {

    private float elapsed;

    public float Time { get; set; }
    public bool AutoOff { get; set; }
    public bool Active { get; set; }

    public event Action TimeIsUpEvent;

    public float RemainingTime {
        get { return Time - elapsed; }
    }

    public void Update(float tpf) {
        if (!Active) return;
        elapsed += tpf;
        if (elapsed < Time) return;

        if (TimeIsUpEvent != null) TimeIsUpEvent();
        if (AutoOff) {
            elapsed = Time;
            Active = false;
        }
        else {
            elapsed -= Time;
        }
    }

    public void ResetTime() {
        elapsed = 0f;
    }

    public void LoadRemainingTime(float rt) {
        elapsed = Time - rt;
    }
}
