using UnityEngine;

/// <summary>
/// A tappable thing in the level that a worker handles: a tap asks LevelControl once, and Finish
/// pays the reward and removes it as the ResourceParam of its type says.
/// </summary>
[RequireComponent(typeof(TBTap))]
public class ResourceItem : MonoBehaviour, LevelControl.ILevelControlRequestSource {

    public RESOURCE_TYPE resourceType;
    public WORKER_ACTION_TYPE actionType;
    public WORKER_TYPE workerType = WORKER_TYPE.WORKER;
    public ResourceContainer requirements;
    public ResourceContainer reward;
    public GraphVertex vertex;

    private bool requested;
    private bool finished;

    public bool Requirements { get { return requirements != null; } }
    public ResourceContainer RequirementsContainer { get { return requirements; } }
    public GraphVertex Vertex { get { return vertex; } }
    public bool Finished { get { return finished; } }
    public bool Valid { get { return this != null; } }
    public WORKER_ACTION_TYPE ActionType { get { return actionType; } }
    public bool Fightable { get { return resourceType == RESOURCE_TYPE.FIGHTABLE_ITEM; } }
    public object Bandit { get { return this; } }
    public WORKER_TYPE WorkerType { get { return workerType; } }

    private void OnTap() {
        if (!requested) {
            requested = ObjectManager.LevelControl.Request(this);
        }
    }

    public void Finish() {
        finished = true;
        ResourceParam param = ObjectManager.Resources.GetResourceParamsOfType(resourceType);
        if (param.RewardOnDone && reward != null) {
            ObjectManager.Resources.ApplyResourceContainer(reward);
        }
        if (param.DestroyOnDone) {
            Destroy(gameObject);
        }
    }
}
