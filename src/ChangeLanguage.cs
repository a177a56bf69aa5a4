/*
 * Switches the game language: it plays a sound, saves the choice under CURRENT_LANGUAGE, applies
 * it to LanguageManager and raises the language-change event.
 */
using UnityEngine;
using SmartLocalization;

public class ChangeLanguage : MonoBehaviour {

	public void OnChange(string language){
		AudioManager.Instance.soundController.PsUiTouch ();
		GameManager.Instance.currentLanguage = language;
		PlayerPrefs.SetString ("CURRENT_LANGUAGE", GameManager.Instance.currentLanguage);
		LanguageManager.Instance.ChangeLanguage (GameManager.Instance.currentLanguage);
		EventsManager.CastChangeLanguage ();
	}
}
