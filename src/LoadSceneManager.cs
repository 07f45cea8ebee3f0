/*
 * Starts an asynchronous load of sceneToLoad at Start and mirrors the operation's progress on a
 * UISlider each frame until it completes; with log set, each frame's progress is written to the
 * console.
 */
using UnityEngine;
using System.Collections;

public class LoadSceneManager : MonoBehaviour {
    public string sceneToLoad = "Map";
	private AsyncOperation asyncLoad;
	public UISlider progress;
	public bool log;

    private void Start() {
		StartCoroutine(LoadScene());
	}

	IEnumerator LoadScene() {

		progress.sliderValue = 0;

		asyncLoad = Application.LoadLevelAsync(sceneToLoad);

		while (asyncLoad != null  && !asyncLoad.isDone) {
			progress.sliderValue = asyncLoad.progress;
			if(log) Debug.Log("Loading progress: " + asyncLoad.progress);
            yield return null;
        }
		if (log)
			Debug.Log("Loading done");
    }
}
