using System.Collections;

/// <summary>
/// What a worker does, run as a coroutine on it.
/// </summary>
public interface IWorkerAction {
    IEnumerator Perform(Worker worker);
}
