using UnityEngine;

/// <summary>
/// Grants a request when requests are enabled and both the resources and the workers can meet it,
/// then applies it to both, resources first.
/// </summary>
public class LevelControl : MonoBehaviour {

    public interface ILevelControlRequestSource {
        bool Requirements { get; }
        ResourceContainer RequirementsContainer { get; }
        GraphVertex Vertex { get; }
        bool Finished { get; }
        bool Valid { get; }
        WORKER_ACTION_TYPE ActionType { get; }
        bool Fightable { get; }
        object Bandit { get; }
        WORKER_TYPE WorkerType { get; }
        void Finish();
    }

    private bool requestsDisabled;
    public bool RequestsDisabled {
        get { return requestsDisabled; }
        set { requestsDisabled = value; }
    }

    public bool Request(ILevelControlRequestSource source) {
        if (RequestsDisabled || !ObjectManager.Resources.RequirementsMet(source) || !ObjectManager.Workers.RequirementsMet(source)) {
            return false;
        }
        ObjectManager.Resources.ApplyRequirements(source);
        ObjectManager.Workers.ApplyRequirements(source);
        return true;
    }
}
