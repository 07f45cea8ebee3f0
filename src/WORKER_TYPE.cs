/// <summary>
/// Kinds of worker: plain workers and trolls, plus NONE and ALL.
/// </summary>
public enum WORKER_TYPE {
    NONE,
    WORKER,
    TROLL,
    ALL
}
