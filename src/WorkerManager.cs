/*
 * Routes requests to one of two RequestDispatchers by WORKER_TYPE: WORKER to
 * workerRequestDispatcher and TROLL to trollRequestDispatcher. Per-type queries and commands
 * forward to the chosen dispatcher, while the clear-and-remove methods act on both. ALL, NONE and
 * unknown types log an error and map to no dispatcher.
 */
using System;
using static LevelControl;
using UnityEngine;

public class WorkerManager : MonoBehaviour 
{
	public RequestDispatcher workerRequestDispatcher;
	public RequestDispatcher trollRequestDispatcher;

	#region ILevelControlDestination
	public bool RequirementsMet(ILevelControlRequestSource source)
	{
		// The source's WorkerType must be WORKER or TROLL; for any other value
		// GetRequestDispatcher returns null and this call fails after the error log.
		return GetRequestDispatcher(source.WorkerType).CanAcceptRequest(source);
	}

	public void ApplyRequirements(ILevelControlRequestSource source)
	{
		GetRequestDispatcher(source.WorkerType).DispatchRequest(source);
	}

	public void ApplyReward(ILevelControlRequestSource source)
	{
		// Only logs a warning; no reward is given.
		Debug.LogWarning("Rewarding by workers is NOT supported!");
	}
	#endregion

	#region Public methods
	public int GetWorkerCount(WORKER_TYPE type)
	{
		return GetRequestDispatcher(type).GetWorkerCount();
	}

	public int GetHiddenWorkersCount(WORKER_TYPE type)
	{
		return GetRequestDispatcher(type).GetHiddenWorkersCount();
	}

	public bool CanDispatchRequestNow(ILevelControlRequestSource source)
	{
		return GetRequestDispatcher(source.WorkerType).CanDispatchRequestNow(source);
	}

	public void ClearAllActionsOfAllWorkers()
	{
		workerRequestDispatcher.ClearActionsOfAllWorkers();
		trollRequestDispatcher.ClearActionsOfAllWorkers();
	}

	public void RemoveAllWorkers()
	{
		workerRequestDispatcher.RemoveAllWorkers();
		trollRequestDispatcher.RemoveAllWorkers();
	}

	public Worker AddWorkers(int count, WORKER_TYPE type)
	{
		Worker worker = GetRequestDispatcher(type).AddWorkers(count);

		// WorkersAdded is posted after the dispatcher has added the workers, whatever the count;
		// the returned Worker comes straight from the dispatcher.
		NotificationCenter.DefaultCenter.PostNotification(gameObject, "WorkersAdded");

		return worker;
	}

	public void AddWorker(Worker worker)
	{
		// The worker's own Type picks the dispatcher it joins.
		GetRequestDispatcher(worker.Type).AddWorker(worker);
	}
	#endregion

	#region Internal methods
	private RequestDispatcher GetRequestDispatcher(WORKER_TYPE type)
	{
		switch(type)
		{
			case WORKER_TYPE.WORKER:
				return workerRequestDispatcher;
			case WORKER_TYPE.TROLL:
				return trollRequestDispatcher;
			case WORKER_TYPE.ALL:
				Debug.LogError("WORKER_TYPE.ALL is not possible!");
				return null;
			case WORKER_TYPE.NONE:
				Debug.LogError("WORKER_TYPE.NONE is not possible!");
				return null;
			default:
				Debug.LogError("Unknown WORKER_TYPE: " + type.ToString());
				return null;
		}		
	}
	#endregion

	public void RemoveAllRequests()
	{
		workerRequestDispatcher.RemoveAllRequests();
		trollRequestDispatcher.RemoveAllRequests();
	}
}
