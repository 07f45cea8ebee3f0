/*
 * Makes the actions that bandit code runs: going-home worker actions, theft and fights.
 */
using UnityEngine;

public interface IBanditActionService {
    IWorkerAction CreateIdleGoHomeAction(float delay, bool foreverNonIdle);
    IWorkerAction CreateGoHomeAndRewardAction(ResourceContainer reward);
    IBanditAction CreateGoAndStealAction(float time);
    IBanditAction CreateFightAction(Transform targetTransform, IMicroActionTask task);
}
