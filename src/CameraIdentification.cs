using UnityEngine;

/// <summary>
/// Makes its Camera the environment or GUI camera on start and posts EnvCameraSet or GuiCameraSet.
/// </summary>
public class CameraIdentification : MonoBehaviour {

    public enum CameraId {
        ENVIRONMENT,
        GUI
    }

    public CameraId cameraId;

    public static Camera EnvCamera { get; private set; }
    public static Camera GuiCamera { get; private set; }

    private void Start() {
        if (cameraId == CameraId.ENVIRONMENT) {
            EnvCamera = GetComponent<Camera>();
            NotificationCenter.DefaultCenter.PostNotification(gameObject, "EnvCameraSet");
        }
        else {
            GuiCamera = GetComponent<Camera>();
            NotificationCenter.DefaultCenter.PostNotification(gameObject, "GuiCameraSet");
        }
    }
}
