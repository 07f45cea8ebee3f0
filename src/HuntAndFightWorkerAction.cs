using System.Collections;
using static LevelControl;

/// <summary>
/// Goes to where the bandit's walker stands when it starts, fights for the time, then finishes the
/// request.
/// </summary>
public class HuntAndFightWorkerAction : IWorkerAction {

    private ILevelControlRequestSource source;
    private GraphWalker bandit;
    private float time;

    public static HuntAndFightWorkerAction Create(ILevelControlRequestSource source, GraphWalker bandit, float time) {
        return new HuntAndFightWorkerAction { source = source, bandit = bandit, time = time };
    }

    public IEnumerator Perform(Worker worker) {
        return GoHandleTaskAction.Create(source, bandit.ActualVertex, time, WORKER_ANIMATION_TYPE.WALK).Perform(worker);
    }
}
