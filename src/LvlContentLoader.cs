using System.Collections;
using UnityEngine;

/// <summary>
/// In the master level: loads the chosen level's content additively with the map's light probes,
/// posting LoadingProgressChanged each frame and ContentLoaded at the end.
/// </summary>
public class LvlContentLoader : MonoBehaviour {

    private IEnumerator Start() {
        LightmapSettings.lightProbes = MapLoadingLevelInfo.Instance.LightProbes;
        AsyncOperation op = Application.LoadLevelAdditiveAsync(MapLoadingLevelInfo.Instance.LevelToLoad);
        while (!op.isDone) {
            NotificationCenter.DefaultCenter.PostNotification(gameObject, "LoadingProgressChanged", new LoadingProgressBean { Progress = op.progress });
            yield return null;
        }
        NotificationCenter.DefaultCenter.PostNotification(gameObject, "ContentLoaded");
    }
}
