/*
 * Keeps a UILabel's text in the current language. On Start it subscribes to the language-change
 * event and fills the label, and on OnDestroy it unsubscribes. When hasBreakLine is set, each "#"
 * in the translated text becomes a line break.
 */
using UnityEngine;

public class LanguageAsset : MonoBehaviour {

	public string keyTranslation;
	public bool hasBreakLine;

	private UILabel lab;



	private void Start(){
		EventsManager.OnChangeLanguage += ChangeLanguage;
		lab = GetComponent<UILabel>();
		ChangeLanguage();
	}

	private void OnDestroy(){
		EventsManager.OnChangeLanguage -= ChangeLanguage;
	}

	private void ChangeLanguage(){
		string text = SmartLocalization.LanguageManager.Instance.GetTextValue(keyTranslation);
		
		if (hasBreakLine){
			lab.text = text.Replace("#", "\n");
		} else {
			lab.text = text;	
		}
	}
}
