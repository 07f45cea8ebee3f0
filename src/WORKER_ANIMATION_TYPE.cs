/// <summary>
/// Kinds of worker animation; walking is the only one.
/// </summary>
public enum WORKER_ANIMATION_TYPE {
    WALK
}
