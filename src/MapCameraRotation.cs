/*
 * Points the sibling SmoothLookAtConstraint's up target at whichever map level button MapManager
 * currently has selected, updating each time a MapLevelButtonSelected notification arrives while
 * enabled.
 */
using UnityEngine;

public class MapCameraRotation : MonoBehaviour 
{
    private SmoothLookAtConstraint lookConstrain; 
	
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
        lookConstrain = GetComponent<SmoothLookAtConstraint>();
    }

	void MapLevelButtonSelected()
	{
		// Needs Awake to have cached the constraint and MapManager.Instance to have a selected
		// button by the time the notification is handled.
		lookConstrain.upTarget = MapManager.Instance.SelectedMapLevelButton.transform;
    }
}
