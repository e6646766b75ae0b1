/*
 * Loads a target scene asynchronously behind a persistent loading screen whose visuals come from
 * subclass hooks. A static LoadScene call stores the target and callback in static fields and
 * calls the registered instance's Init. Init shows SceneThings, hooks sceneUnloaded and starts
 * LoadAsync. LoadAsync holds activation at 90%, reports progress, then hands FinishOperation to
 * ShowCompletionVisuals. waitForFinish waits delay seconds, runs BeforeStart, activates the scene
 * and lets AfterStart hide the screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using System;

/// <summary>
/// Subclasses supply the five visual hooks. Awake registers the object only when it is a
/// LoadingScreenManager, because otherwise the cast yields null.
/// </summary>
public abstract class LoadingScreenManager_Template : MonoBehaviour {
	[SerializeField] private GameObject SceneThings;

	/// <summary>
	/// Index of the target scene; -1 marks none, and Init refuses a negative index when byIndex is
	/// set.
	/// </summary>
	public static int sceneToLoad = -1;
	private static bool byIndex = false;
	public static string SceneToLoadName;

	public static void LoadScene(int loadingSceneIndex, int sceneToLoadIndex, System.Action callback = null) {
		// The request is ignored when no instance is registered or while isLoading is true, so a
		// second request during a load is dropped, not queued.
		if (instance == null || instance.isLoading) { return; }
		byIndex = true;
		sceneToLoad = sceneToLoadIndex;
		_staticCallback = callback;
		instance.Init();
	}

	public static void LoadScene(string loadingSceneName, int sceneToLoadIndex, System.Action callback = null) {
		if (instance == null || instance.isLoading) { return; }
		byIndex = true;
		sceneToLoad = sceneToLoadIndex;
		_staticCallback = callback;
		instance.Init();
	}

	public static void LoadScene(string loadingSceneName, string sceneToLoadName, System.Action callback = null) {
		if (instance == null || instance.isLoading) { return; }
		byIndex = false;
		SceneToLoadName = sceneToLoadName;
		_staticCallback = callback;
		instance.Init();
	}

	public static void LoadScene(int loadingSceneIndex, string sceneToLoadName, System.Action callback = null) {
		if (instance == null || instance.isLoading) { return; }
		byIndex = false;
		SceneToLoadName = sceneToLoadName;
		_staticCallback = callback;
		instance.Init();
	}
	//INSTANCE
	private static LoadingScreenManager instance;
	private static System.Action _staticCallback;
	private AsyncOperation operation = null;
	private System.Action localCallback;
	/// <summary>
	/// Unity stops progress at 0.9 while activation is held, so dividing by .9 maps it to 0..1; for
	/// example 0.45 becomes 0.5.
	/// </summary>
	protected float operationProgress { get { return operation == null ? 0 : Mathf.Clamp01(operation.progress / .9f); } }
	/// <summary>
	/// Stays true until the AfterStart continuation both hides SceneThings and clears operation.
	/// </summary>
	public bool isLoading { get { return (operation != null || SceneThings.activeSelf); } }


	private void Awake() {
		DontDestroyOnLoad(gameObject);
		SceneThings.SetActive(false); //Ensure we start hidden
		if (instance == null) {
			instance = this as LoadingScreenManager;
		}
	}

	protected abstract void BeforeStart();
	protected abstract void AfterStart(System.Action Continua);
	protected abstract void ShowLoadingVisuals();
	protected abstract void LoadingVisualsUpdate(float progress);
	protected abstract void ShowCompletionVisuals(System.Action callback);

	[Header("Esperar tras carga")]
	[SerializeField] protected float delay = 1f;

	public void Init() {

		if ((byIndex && sceneToLoad < 0)) { return; }
		if ((!byIndex && SceneToLoadName == string.Empty)) { return; }

		// Takes ownership of the pending callback and clears the static field, so a later load
		// cannot reuse it.
		localCallback = _staticCallback;
		_staticCallback = null;
		SceneManager.sceneUnloaded += Firecallback;
		SceneThings.SetActive(true);
		StartCoroutine(LoadAsync());
	}

	/// <summary>
	/// Runs once, when the old scene unloads after activation, then unsubscribes itself.
	/// </summary>
	private void Firecallback(Scene sc) {
		if (localCallback != null) {
			localCallback.Invoke();
		}
		SceneManager.sceneUnloaded -= Firecallback;
	}

	IEnumerator LoadAsync() {
		Trace.Log("LoadingScreen: InitiateLoading");

		ShowLoadingVisuals(); //Show them BEFORE starting operation
		yield return null; //Wait a frame to allow visuals to display

		//That first frame tends to be laggy, so give it a little time to prevent instant progress
		yield return null;
		yield return null;

		//Begin Loading of Scene
		if (byIndex) {
			StartOperation(sceneToLoad);
		} else {
			StartOperation(SceneToLoadName);
		}
		float lastProgress = 0f;
		//Wait until done
		while (!DoneLoading()) {
			yield return null;
			// Visuals update only when the raw progress changes, not on every frame.
			if (!Mathf.Approximately(operation.progress, lastProgress)) {
				lastProgress = operation.progress;
				LoadingVisualsUpdate(operationProgress);
			}
			if (DoneLoading()) {
				break;
			}
		}

		// The subclass must invoke FinishOperation, or the scene is never activated.
		ShowCompletionVisuals(FinishOperation);
	}

	void FinishOperation() {
		if (operation != null) {
			StartCoroutine(waitForFinish());
		}
	}

	IEnumerator waitForFinish() {

		yield return new WaitForSeconds(delay);

		BeforeStart();

		operation.allowSceneActivation = true; // finalize load
		yield return null; //Wait another frame to prevent atll the lagg
		// The subclass must call this continuation. Until it does, isLoading stays true and new
		// LoadScene calls return early.
		AfterStart(() => {
			SceneThings.SetActive(false);
			operation = null;
			return;
		});
	}
	void StartOperation(int levelNum) {
		Application.backgroundLoadingPriority = ThreadPriority.Low; // Prevent lockup on load
		operation = SceneManager.LoadSceneAsync(levelNum);
		// Holding activation keeps progress at 0.9, so DoneLoading can end the wait without
		// switching scenes.
		operation.allowSceneActivation = false;
	}
	void StartOperation(string sceneName) {
		Application.backgroundLoadingPriority = ThreadPriority.Low; // Prevent lockup on load
		operation = SceneManager.LoadSceneAsync(sceneName);
		operation.allowSceneActivation = false;
	}

	bool DoneLoading() {
		return (operation.progress >= 0.9f);
	}

}
