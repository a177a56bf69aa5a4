/*
 * Loading-screen coroutine: it connects the game service, sets the language, then loads GameFinal
 * asynchronously, showing progress and switching to a random loading message every three seconds.
 * Activation is held back until loading reaches 0.9; the bar is then filled and the scene allowed
 * to activate half a second later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using SA.Common.Pattern;


public class LoadingDirector : MonoBehaviour {

    public UISlider progress;
    public UILabel labLoading;

	IEnumerator Start ()
	{
		GameManager.Instance.loadingDirector = this;
		Singleton<UM_GameServiceManager>.Instance.Connect ();
		progress.value = 0;
		
		GameManager.Instance.ActiveLanguage();
        // Integer Random.Range excludes its upper bound, so keys run from MLoading_1 to
        // MLoading_9.
        labLoading.text = SmartLocalization.LanguageManager.Instance.GetTextValue("MLoading_" + UnityEngine.Random.Range(1, 10));
        yield return new WaitForSeconds (0.2f);
        AsyncOperation async = SceneManager.LoadSceneAsync ("GameFinal", LoadSceneMode.Single);
		// With activation disabled, Unity stops progress at 0.9, which is why the loop below ends
		// there.
		async.allowSceneActivation = false;
		float timeSpent = 0;
		while (async.progress < 0.9f) {
			progress.value = async.progress;
			timeSpent += Time.deltaTime;
			if (timeSpent >= 3) {
				timeSpent = 0;
				labLoading.text = SmartLocalization.LanguageManager.Instance.GetTextValue("MLoading_" + UnityEngine.Random.Range(1,10));
			}
			yield return null;
		}
		progress.value = 1;
		yield return new WaitForSeconds (.5f);
		Debug.Log ("ACTIVAMOS");
		async.allowSceneActivation = true;
        

	}
}
