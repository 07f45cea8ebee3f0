/*
 * Shows combined loading progress on one slider. Additively loading MasterLevel fills the first
 * share, LoadingProgressChanged notifications fill the rest, and ContentLoaded sets the slider
 * full.
 */
using UnityEngine;
using System.Collections;

public class LvlLoader : MonoBehaviour {

    public float inLevelLoadingPerc = 0.9f;
    private float thisLoadingPerc;
    
    private AsyncOperation op;

    public UISlider progress;

    private IEnumerator Start() {
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "LoadingProgressChanged");
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "ContentLoaded");

        // With inLevelLoadingPerc at 0.9, scene loading covers 0 to about 0.1, and an in-level
        // Progress of 0.5 shows 0.1 + 0.9 * 0.5 = 0.55.
        thisLoadingPerc = 1f - inLevelLoadingPerc;

        op = Application.LoadLevelAdditiveAsync("MasterLevel");
        
        while (!op.isDone) {
            progress.sliderValue = op.progress * thisLoadingPerc;
            yield return 0;
        }
    }

    private void OnDisable() {
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "LoadingProgressChanged");
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "ContentLoaded");
    }

    private void LoadingProgressChanged(NotificationCenter.Notification notification) {
        LoadingProgressBean data = (LoadingProgressBean)notification.Data;
        progress.sliderValue = thisLoadingPerc + inLevelLoadingPerc * data.Progress;
    }

    private void ContentLoaded(NotificationCenter.Notification notification) {
        progress.sliderValue = 1f;
    }

}
