/*
 * Points the sibling TBInputManager's raycastCamera at the environment or GUI camera chosen by
 * cameraId, refreshing it whenever EnvCameraSet or GuiCameraSet is posted.
 */
using UnityEngine;

[RequireComponent(typeof(TBInputManager))]
public class TBInputManagerLoader : MonoBehaviour {

    private TBInputManager iManager;

    public CameraIdentification.CameraId cameraId;

    private void Awake() {
        // Cached in Awake; RequireComponent guarantees the TBInputManager exists.
        iManager = GetComponent<TBInputManager>();
    }

    private void OnEnable() {
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "EnvCameraSet");
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "GuiCameraSet");
    }

    private void OnDisable() {
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "EnvCameraSet");
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "GuiCameraSet");
    }

    /// <summary>
    /// Either notification triggers the same refresh, since the chosen camera depends only on
    /// cameraId, not on which camera was set.
    /// </summary>
    private void EnvCameraSet(NotificationCenter.Notification n) {
        SetRayCastCamera();
    }

    private void GuiCameraSet(NotificationCenter.Notification n) {
        SetRayCastCamera();
    }

    public void SetRayCastCamera() {
        switch(cameraId) {
            case CameraIdentification.CameraId.ENVIRONMENT :
                iManager.raycastCamera = CameraIdentification.EnvCamera;
            break;
            case CameraIdentification.CameraId.GUI :
                iManager.raycastCamera = CameraIdentification.GuiCamera;
            break;
            // An unrecognized cameraId logs an error and leaves raycastCamera unchanged.
            default:
                Debug.LogError("Unknown CameraId: " + cameraId.ToString());
            break;
        }
    }
}
