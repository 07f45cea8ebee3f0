using System.Collections;
using static LevelControl;

/// <summary>
/// Walks to the vertex, works the time on the game clock, then finishes the request.
/// </summary>
public class GoHandleTaskAction : IWorkerAction {

    private ILevelControlRequestSource source;
    private GraphVertex vertex;
    private float time;
    private WORKER_ANIMATION_TYPE animation;

    public static GoHandleTaskAction Create(ILevelControlRequestSource source, GraphVertex vertex, float time, WORKER_ANIMATION_TYPE animation) {
        return new GoHandleTaskAction { source = source, vertex = vertex, time = time, animation = animation };
    }

    public IEnumerator Perform(Worker worker) {
        yield return worker.StartCoroutine(worker.Walker.WalkTo(vertex));
        yield return worker.StartCoroutine(Services.Clock.Wait(time));
        source.Finish();
    }
}
