/*
 * Caches the sibling TransformConstraint once in Awake and keeps its GameObject subscribed to the
 * MapLevelButtonSelected notification only while the component is enabled; type is a public
 * GUIDE_TYPE value set per instance.
 */
using UnityEngine;

public class MapCameraGuide : MonoBehaviour 
{
    public enum GUIDE_TYPE
    {
        CAMERA_POINT = 0,
        MAP_LEVEL	 = 1
    }
    
    
    public GUIDE_TYPE type;
    private TransformConstraint constrain;


    void OnEnable () 
	{
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "MapLevelButtonSelected");
	}

    void OnDisable()
    {
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "MapLevelButtonSelected");
    }

    void Awake()
    {
        constrain = GetComponent<TransformConstraint>();
    }

	void MapLevelButtonSelected()
	{
	}
}
