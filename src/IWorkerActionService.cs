/*
 * Gives a request source's work time and the worker action that handles it.
 */
using static LevelControl;

public interface IWorkerActionService {
    float GetTimeToPerform(ILevelControlRequestSource source);
    IWorkerAction CreateWorkerAction(ILevelControlRequestSource source);
}
