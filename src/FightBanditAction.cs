using UnityEngine;

/// <summary>
/// A bandit's fight with a target; a bandit, outside this code, runs it.
/// </summary>
public class FightBanditAction : IBanditAction {

    public Transform TargetTransform { get; private set; }
    public IMicroActionTask Task { get; private set; }

    public static FightBanditAction Create(Transform targetTransform, IMicroActionTask task) {
        return new FightBanditAction { TargetTransform = targetTransform, Task = task };
    }
}
