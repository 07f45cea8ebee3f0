/*
 * Serialized timing and animation settings for one WORKER_ACTION_TYPE. While enabled it listens
 * for FastHarvestSpellStarted and FastHarvestSpellEnded. For the three HARVEST types it scales
 * TimeToPerform by the spell's timeMultiplier and later restores the value captured in Start.
 */
using System;
using UnityEngine;

public class WorkerActionParam : MonoBehaviour
{
	[SerializeField]
	private WORKER_ACTION_TYPE type;

    /// <summary>
    /// Captured once in Start from the serialized value, and each spell start multiplies this base
    /// rather than the current time. For example, 2.0 with a multiplier of 0.5 gives 1.0, and a
    /// second start still gives 1.0.
    /// </summary>
    private float originalTimeToPerform;
	[SerializeField]
	private float timeToPerform = 0.1f;

	[SerializeField]
	private WORKER_ANIMATION_TYPE workerAnimationType = WORKER_ANIMATION_TYPE.WALK;

	public WORKER_ACTION_TYPE Type
	{
		get
		{
			return type;
		}

		set
		{
			type = value;
		}
	}

	public float TimeToPerform
	{
		get
		{
			return timeToPerform;
		}

		set
		{
			timeToPerform = value;
		}
	}

	public WORKER_ANIMATION_TYPE WorkerAnimationType
	{
		get
		{
			return workerAnimationType;
		}

		set
		{
			workerAnimationType = value;
		}
	}

	private void Start()
	{
        originalTimeToPerform = TimeToPerform;
	}

	private void OnEnable()
	{
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "FastHarvestSpellStarted");
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "FastHarvestSpellEnded");
	}

	private void OnDisable()
	{
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "FastHarvestSpellStarted");
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "FastHarvestSpellEnded");
	}

	private bool IsHarvest()
	{
		return Type == WORKER_ACTION_TYPE.HARVEST_EASY 
			|| Type == WORKER_ACTION_TYPE.HARVEST_MEDIUM 
			|| Type == WORKER_ACTION_TYPE.HARVEST_HARD;
	}

	private void FastHarvestSpellStarted(NotificationCenter.Notification n)
	{
		if(IsHarvest())
		{
			// The notification's Data must be a FastHarvestSpell, otherwise this cast throws.
			float multp = ((FastHarvestSpell)n.Data).timeMultiplier;
			TimeToPerform = originalTimeToPerform * multp;
		}
	}

	private void FastHarvestSpellEnded(NotificationCenter.Notification n)
	{
		if(IsHarvest())
		{
			// Resets to the Start value, which also discards any TimeToPerform set from code in
			// the meantime.
			TimeToPerform = originalTimeToPerform; 
		}
	}
}
