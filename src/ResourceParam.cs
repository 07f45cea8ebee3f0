/*
 * Holds serialized settings for one resource: its RESOURCE_TYPE, plus reward, despawn and destroy
 * flags and a despawn pool name. The flags default to true and the pool name to empty. Each
 * property only reads or writes its backing field, so inspector values and code share the same
 * storage.
 */
using System;
using UnityEngine;

public class ResourceParam : MonoBehaviour
{
	[SerializeField]
	private RESOURCE_TYPE type;

	[SerializeField]
	private bool rewardOnDone = true;

	[SerializeField]
	private bool despawnOnDone = true;

	[SerializeField]
	private string despawnPoolName = string.Empty;

	[SerializeField]
	private bool destroyOnDone = true;

	public RESOURCE_TYPE Type 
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

	public bool RewardOnDone
	{
		get
		{
			return rewardOnDone;
		}

		set
		{
			rewardOnDone = value;
		}
	}

	public bool DespawnOnDone
	{
		get
		{
			return despawnOnDone;
		}

		set
		{
			despawnOnDone = value;
		}
	}

	public string DespawnPoolName
	{
		get
		{
			return despawnPoolName;
		}

		set
		{
			despawnPoolName = value;
		}
	}

	public bool DestroyOnDone
	{
		get
		{
			return destroyOnDone;
		}

		set
		{
			destroyOnDone = value;
		}
	}
}
