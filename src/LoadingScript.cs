/*
 * Runs the startup sequence in a coroutine: it starts analytics, ads and IAS, then loads the menu
 * scene asynchronously, updating a status label at each step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadingScript : MonoBehaviour {
	public UILabel ProgressPercent;

	private void Start() {
		StartCoroutine(LoadGameScene());
	}

	private IEnumerator LoadGameScene() {
		float TimeWaited = 0.0f;

		ProgressPercent.text = "Loading Analytics";
		GoogleAnalytics.Instance.Init();
		// Each end-of-frame wait gives the label a chance to render before the next start-up step
		// runs.
		yield return new WaitForEndOfFrame();
		ProgressPercent.text = "Loading AdMob";
		AdMob_Manager.Instance.Init();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

		ProgressPercent.text = "Loading IAS";
		TimeWaited = 0.0f;
		IAS_Manager.Instance.Init();

		// Waits for IAS to report ready, but for no more than three seconds of unscaled time, so a
		// slow service cannot hold up loading.
		while (!IAS_Manager.Instance.Ready && TimeWaited < 3f) {
			TimeWaited += Time.unscaledDeltaTime;
			yield return null;
		}

		TimeWaited = 0.0f;
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

		ProgressPercent.text = "Loading Map";
		yield return new WaitForEndOfFrame();
		AsyncOperation LoadLevelAsync = SceneManager.LoadSceneAsync("scene_menu");

		while (!LoadLevelAsync.isDone) {
			// Unity reports async progress up to 0.9 before activation, and adding a tenth makes
			// that show as 99%. For example, 0.5 becomes 0.55, which shows as 55%.
			ProgressPercent.text = "Loading Map (" + Mathf.RoundToInt(Mathf.Clamp(LoadLevelAsync.progress + (LoadLevelAsync.progress / 10), 0.0f, 1.0f) * 100) + "%)";
			yield return null;
		}
	}
}
