/*
 * Assigns level requests of one worker type to its workers, choosing the idle worker closest by
 * precomputed Dijkstra distance. When requestsQueuable is set, requests wait in a first-in,
 * first-out queue that drains as WorkerIdle notifications for this type arrive. Otherwise a
 * request is handed out at once, or dropped if no worker is idle. Workers are created and disposed
 * through Services.WorkerCreator.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RequestDispatcher : MonoBehaviour {

    public WORKER_TYPE workerType;
    public bool requestsQueuable;

    private List<Worker> workers = new List<Worker>();
    private Queue<LevelControl.ILevelControlRequestSource> requests = new Queue<LevelControl.ILevelControlRequestSource>();

    private void OnEnable() {
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "WorkerIdle");
    }

    private void OnDisable() {
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "WorkerIdle");
    }

    public int GetWorkerCount() {
        return workers.Count;
    }

    /// <summary>
    /// Returns the last worker created, or null when count is 0 or less; each new worker is hidden
    /// right after it is added.
    /// </summary>
    public Worker AddWorkers(int count) {
        Worker ret = null;
        for (int i = 0; i < count; i++) {
            ret = Services.WorkerCreator.CreateWorker(workerType);
            AddWorker(ret);
            ret.Hide();
        }
        return ret;
    }

    public void AddWorker(Worker worker) {
        workers.Add(worker);
    }

    public void RemoveAllWorkers() {
        // Each worker is disposed before the list is cleared, so the dispatcher ends with none.
        foreach (Worker worker in workers) {
            Services.WorkerCreator.DisposeWorker(worker);
        }
        workers.Clear();
    }

    /// <summary>
    /// Distance comes from the DijkstraInfo on each idle worker's current vertex; returns null when
    /// no worker is idle, so callers check the idle count first.
    /// </summary>
    private Worker FindClosestIdleWorker(GraphVertex target) {
        float min = float.MaxValue;
        Worker ret = null;

        foreach (Worker worker in workers) {
            if (worker.Idle) {
                DijkstraInfo di = worker.Walker.ActualVertex.GetComponent<DijkstraInfo>();
                DijkstraInfo.DijkstraNode n = di.GetDijkstraNodeForVertex(target);
                if (n.Distance < min) {
                    min = n.Distance;
                    ret = worker;
                }
            }
        }

        return ret;
    }

    private int GetIdleWorkersCount() {
        int ret = 0;
        foreach (Worker worker in workers) {
            if (worker.Idle) {
                ret++;
            }
        }
        return ret;
    }

    public int GetHiddenWorkersCount() {
        int ret = 0;
        foreach (Worker worker in workers) {
            if (worker.Hidden) {
                ret++;
            }
        }
        return ret;
    }

    public bool CanDispatchRequestNow(LevelControl.ILevelControlRequestSource source) {
        if (!source.Requirements) {
            return true;
        }
        return GetIdleWorkersCount() >= source.RequirementsContainer.Workers;
    }

    /// <summary>
    /// Unlike CanDispatchRequestNow, a queuable dispatcher accepts a request even with no idle
    /// worker, since it can wait in the queue.
    /// </summary>
    public bool CanAcceptRequest(LevelControl.ILevelControlRequestSource source) {
        if (!source.Requirements) {
            return true;
        }
        if (requestsQueuable) {
            return true;
        }
        return GetIdleWorkersCount() >= source.RequirementsContainer.Workers;
    }

    public void DispatchRequest(LevelControl.ILevelControlRequestSource request) {
        // Requests without requirements need no worker and are ignored here.
        if (!request.Requirements) {
            return;
        }
        // Larger requests are logged and dropped, never queued.
        if (request.RequirementsContainer.Workers > 1) {
            Debug.LogError("Requirement for more than 1 worker is NOT supported! If you need it, ask for it.");
            return;
        }
        if (requestsQueuable) {
            requests.Enqueue(request);
            TryDispatchNextRequest();
        }
        else if (GetIdleWorkersCount() > 0) {
            FindClosestIdleWorker(request.Vertex).SendToAction(request);
        }
    }

    private void WorkerIdle(NotificationCenter.Notification notification) {
        Worker worker = notification.Data as Worker;
        if (worker.Type == workerType) {
            // Dispatch waits 0.1 seconds after the worker reports idle; notifications for other
            // worker types are ignored.
            StartCoroutine(TryDispatchNextRequestCoroutine());
        }
    }

    private IEnumerator TryDispatchNextRequestCoroutine() {
        yield return new WaitForSeconds(0.1f);
        TryDispatchNextRequest();
    }

    private void TryDispatchNextRequest() {
        if (GetIdleWorkersCount() > 0 && requests.Count > 0) {
            LevelControl.ILevelControlRequestSource request = requests.Dequeue();
            // Stale requests are discarded and the next one is tried recursively; this stops when
            // the queue empties or no worker is idle.
            if (request.Finished || !request.Valid) {
                TryDispatchNextRequest();
            }
            else {
                FindClosestIdleWorker(request.Vertex).SendToAction(request);
            }
        }
    }

    public void ClearActionsOfAllWorkers() {
        foreach (Worker worker in workers) {
            worker.ClearAllActions();
        }
    }

    public void RemoveAllRequests() {
        requests.Clear();
    }
}
