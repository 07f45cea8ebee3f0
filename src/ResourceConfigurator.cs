/*
 * Ensures the object carries a ResourceParam for each of ten resource types, adding missing ones
 * with a warning, and serves lookups by type. The check runs lazily on the first read of
 * ResourceParameters, so params configured in the Inspector are kept and only absent types get
 * fresh components.
 */
using UnityEngine;

public class ResourceConfigurator : MonoBehaviour {
	
    private static ResourceConfigurator instance;
    public static ResourceConfigurator Instance {
        get { return ResourceConfigurator.instance; }
    }

    private ResourceParam[] resourceParameters;
    public ResourceParam[] ResourceParameters {
        get {
            // resourceParameters stays null until then, so the first reader pays for the check.
            if (resourceParameters == null) {
                CheckParams();
            }
            return resourceParameters;
        }
    }

	private void Awake() {
        if (instance == null) {
            instance = this;
        }
        else {
            Debug.LogWarning("Only one instance of ResourceConfigurator is acceptable!");
        }
    }

    private void OnDestroy() {
        if (instance == this) instance = null;
    }

    private void CheckParams() {
        // Read first because ParamExists scans this array; components added by CreateParam are not
        // in it yet.
        resourceParameters = GetComponents<ResourceParam>();
        CheckParam(RESOURCE_TYPE.COLLECTABLE_ITEM);
        CheckParam(RESOURCE_TYPE.OBSTACLE);
        CheckParam(RESOURCE_TYPE.MINABLE_ITEM);
        CheckParam(RESOURCE_TYPE.BUILDABLE_ITEM);
        CheckParam(RESOURCE_TYPE.LUMBERABLE_ITEM);
        CheckParam(RESOURCE_TYPE.SPELL_CASTING_ITEM);
        CheckParam(RESOURCE_TYPE.FIGHTABLE_ITEM);
        CheckParam(RESOURCE_TYPE.NO_ACTION_REWARD_ON_DONE_ITEM);
        CheckParam(RESOURCE_TYPE.NO_ACTION_REWARD_ON_HOUSED_ITEM);
        CheckParam(RESOURCE_TYPE.ONE_TIME_COLLECTABLE_ITEM);
        // Re-read so the array includes the added ones: with only an OBSTACLE param present, nine
        // are added and the array holds ten.
        resourceParameters = GetComponents<ResourceParam>();
    }

    private void CheckParam(RESOURCE_TYPE type) {
        if (!ParamExists(type)) {
            CreateParam(type);
            Debug.LogWarning("New ResourceParam was created for: " + type.ToString());
        }
    }

    private bool ParamExists(RESOURCE_TYPE type) {
        foreach (ResourceParam param in resourceParameters) {
            if (param.Type == type) {
                return true;
            }
        }
        return false;
    }

    private void CreateParam(RESOURCE_TYPE type) {
        ResourceParam p = gameObject.AddComponent<ResourceParam>();
        p.Type = type;
    }
    
    public ResourceParam GetResourceParamsOfType(RESOURCE_TYPE resourceType) {
        // Going through the property triggers the check on first use.
        foreach(ResourceParam param in ResourceParameters) {
            if(param.Type == resourceType) {
                return param;
            }
        }
        // A miss logs an error and returns null.
        Debug.LogError("No ResourceParam was found for RESOURCE_TYPE: " + resourceType.ToString());
        return null;
    }
}
