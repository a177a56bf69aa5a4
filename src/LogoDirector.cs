/*
 * Splash coroutine: it sets the language, waits two seconds and loads the Loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class LogoDirector : MonoBehaviour
{
	IEnumerator Start () {
        GameManager.Instance.ActiveLanguage();

		yield return new WaitForSeconds (2);

		SceneManager.LoadScene ("Loading");
	}
}
