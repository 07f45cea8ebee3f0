using System.Collections;
using UnityEngine;

/// <summary>
/// A worker or troll: sent to a request, it runs the action made for it and is idle again after,
/// posting WorkerIdle with itself as data.
/// </summary>
[RequireComponent(typeof(GraphWalker))]
public class Worker : MonoBehaviour {

    public WORKER_TYPE type = WORKER_TYPE.WORKER;

    private bool idle = true;
    private bool hidden;

    public WORKER_TYPE Type {
        get { return type; }
    }

    public GraphWalker Walker {
        get { return GetComponent<GraphWalker>(); }
    }

    public bool Idle {
        get { return idle; }
    }

    public bool Hidden {
        get { return hidden; }
    }

    public void Hide() {
        hidden = true;
    }

    public void SendToAction(LevelControl.ILevelControlRequestSource source) {
        StartCoroutine(PerformAction(Services.WorkerActions.CreateWorkerAction(source)));
    }

    private IEnumerator PerformAction(IWorkerAction action) {
        idle = false;
        hidden = false;
        yield return StartCoroutine(action.Perform(this));
        idle = true;
        NotificationCenter.DefaultCenter.PostNotification(gameObject, "WorkerIdle", this);
    }

    public void ClearAllActions() {
        StopAllCoroutines();
        idle = true;
    }
}
