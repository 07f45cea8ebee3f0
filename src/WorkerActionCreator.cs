/*
 * Registers itself in Start as both the worker and the bandit action service, and builds action
 * objects for requests. Worker actions take their duration and animation from WorkerActionParam
 * components on the same GameObject. On first access, each listed WORKER_ACTION_TYPE that lacks a
 * param gets one added with default values and a warning. Fightable sources get a hunt-and-fight
 * action aimed at the bandit's GraphWalker, and other sources get one that goes to the source's
 * vertex; the bandit-side methods forward to the matching factories.
 */
using static LevelControl;
using UnityEngine;

public class WorkerActionCreator : MonoBehaviour, IBanditActionService, IWorkerActionService
{
	/// <summary>
	/// Null until WorkerActionParams is first read; it is then filled by CheckParams and never
	/// rebuilt.
	/// </summary>
	private WorkerActionParam[] aParams = null;

	#region MonoBehaviour
	private void Start()
	{
		Services.RegisterWorkerActions(this);
		Services.RegisterBanditActions(this);
	}
	#endregion

	#region getParams
	public WorkerActionParam[] WorkerActionParams
	{
		get
		{
			if(aParams == null)
			{
				CheckParams();
			}

			return aParams;
		}
	}
	#endregion

	#region Internal methods
	private void CheckParams()
	{
		// ActionParamExists searches this first snapshot, which does not include components added
		// by the checks below.
		aParams = GetComponents<WorkerActionParam>();

		CheckParam(WORKER_ACTION_TYPE.FETCH);
		CheckParam(WORKER_ACTION_TYPE.REMOVE_EASY);
        CheckParam(WORKER_ACTION_TYPE.REMOVE_MEDIUM);
        CheckParam(WORKER_ACTION_TYPE.REMOVE_HARD);
        CheckParam(WORKER_ACTION_TYPE.MINE_EASY);
        CheckParam(WORKER_ACTION_TYPE.MINE_MEDIUM);
        CheckParam(WORKER_ACTION_TYPE.MINE_HARD);
        CheckParam(WORKER_ACTION_TYPE.BUILD_EASY);
        CheckParam(WORKER_ACTION_TYPE.BUILD_MEDIUM);
        CheckParam(WORKER_ACTION_TYPE.BUILD_HARD);
        CheckParam(WORKER_ACTION_TYPE.HARVEST_EASY);
        CheckParam(WORKER_ACTION_TYPE.HARVEST_MEDIUM);
        CheckParam(WORKER_ACTION_TYPE.HARVEST_HARD);		
		CheckParam(WORKER_ACTION_TYPE.HEAL_EASY);
		CheckParam(WORKER_ACTION_TYPE.HEAL_MEDIUM);
		CheckParam(WORKER_ACTION_TYPE.HEAL_HARD);
		CheckParam(WORKER_ACTION_TYPE.SPELL_CAST_EASY);
		CheckParam(WORKER_ACTION_TYPE.SPELL_CAST_MEDIUM);
		CheckParam(WORKER_ACTION_TYPE.SPELL_CAST_HARD);
		CheckParam(WORKER_ACTION_TYPE.FIGHT_EASY);
		CheckParam(WORKER_ACTION_TYPE.FIGHT_MEDIUM);
		CheckParam(WORKER_ACTION_TYPE.FIGHT_HARD);
		CheckParam(WORKER_ACTION_TYPE.LUMBER_EASY);
		CheckParam(WORKER_ACTION_TYPE.LUMBER_MEDIUM);
		CheckParam(WORKER_ACTION_TYPE.LUMBER_HARD);
		CheckParam(WORKER_ACTION_TYPE.MINE_WATER_EASY);
		CheckParam(WORKER_ACTION_TYPE.MINE_WATER_MEDIUM);
		CheckParam(WORKER_ACTION_TYPE.MINE_WATER_HARD);
		

		// Read again so the cached array includes every param that CheckParam just added.
		aParams = GetComponents<WorkerActionParam>();
    }

	private void CheckParam(WORKER_ACTION_TYPE actionType)
	{
		// Each listed type is checked once, so at most one param per type is added here; params
		// that already exist are left untouched.
		if(!ActionParamExists(actionType))
		{
			CreateActionParam(actionType);

			Debug.LogWarning("New WorkerActionParam was created for: " + actionType.ToString());
		}
	}

	private bool ActionParamExists(WORKER_ACTION_TYPE type)
	{
		foreach(WorkerActionParam param in aParams)
		{
			if(param.Type == type)
			{
				return true;
			}
		}

		return false;
	}

	private void CreateActionParam(WORKER_ACTION_TYPE type)
	{
		WorkerActionParam param = gameObject.AddComponent<WorkerActionParam>();

		param.Type = type;
	}

	private WorkerActionParam FindActionParams(WORKER_ACTION_TYPE actionType)
	{
		// Reading WorkerActionParams builds the cache on first use. If several params share a
		// type, the first one found is used.
		foreach (WorkerActionParam aParam in WorkerActionParams)
		{
			if (aParam.Type == actionType)
			{
				return aParam;
			}
		}

        Debug.LogError("No WorkerActionParam was found for WORKER_ACTION_TYPE: " + actionType.ToString());

		return null;
	}
	#endregion

	#region IWorkerActionService
	public float GetTimeToPerform(ILevelControlRequestSource source)
	{
		WorkerActionParam param = FindActionParams(source.ActionType);
		// FindActionParams has already logged when nothing matched, so a missing type logs two
		// errors and yields 0 seconds.
		if (param == null)
		{
			Debug.LogError("Unknown ActionType: " + source.ActionType.ToString());
			return 0.0f;
		}

		return param.TimeToPerform;
	}

	public IWorkerAction CreateWorkerAction(ILevelControlRequestSource source)
	{
		WorkerActionParam param = FindActionParams(source.ActionType);
		if (param == null)
		{
			Debug.LogError("Unknown WORKER_ACTION_TYPE: " + source.ActionType.ToString());
			return null;
		}

		if(source.Fightable)
		{
			// The source's Bandit is cast to Component, and its GraphWalker becomes the hunt
			// target; the param's TimeToPerform is passed along as well.
			GraphWalker destWalker = ((Component)source.Bandit).GetComponent<GraphWalker>();
			return HuntAndFightWorkerAction.Create(source, destWalker, param.TimeToPerform);
		}

		// Non-fightable requests walk to the source's vertex and use the param's duration and
		// animation type.
		return GoHandleTaskAction.Create(source, source.Vertex, param.TimeToPerform, param.WorkerAnimationType);
	}
	#endregion

	#region IBanditActionService
	public IWorkerAction CreateIdleGoHomeAction(float delay, bool foreverNonIdle)
	{
		// foreverNonIdle only decides which IdleWaitAndGoHomeAction factory receives the delay.
		if(foreverNonIdle)
		{
			return IdleWaitAndGoHomeAction.NonIdleForever(delay);
		}

		return IdleWaitAndGoHomeAction.FromIdleDelay(delay);
	}

	public IWorkerAction CreateGoHomeAndRewardAction(ResourceContainer reward)
	{
		return GoHomeAndRewardAction.FromReward(reward);
	}

	public IBanditAction CreateGoAndStealAction(float time)
	{
		return GoAndStealBanditAction.FromStealAmount(time);
	}

	public IBanditAction CreateFightAction(Transform targetTransform, IMicroActionTask task)
	{
		return FightBanditAction.Create(targetTransform, task);
	}
	#endregion
}
