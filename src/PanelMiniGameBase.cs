/*
 * Base for mini-game panels. Awake spawns the info-panel prefab under the CameraAllOver object. It
 * then either copies this panel's timer settings into that panel or, during the first tutorial
 * run, hides the timer and the pause button. Last, it can show localized intro text.
 */
using UnityEngine;
using SmartLocalization;

public class PanelMiniGameBase : MonoBehaviour {
	[Header("BASE FIELDS")]
	public PanelInfoGameBase panelInfoGamePrefab;
	public string CodeGame;
	public float barSpeed;
	public bool showInfoInit;
	public bool castFinishOnEndBar;
	public Structs.TypeGesture typeGesture;

	[HideInInspector]
	public PanelInfoGameBase panelInfo;
	public bool hasTimeOut = true;
	#region Unity lifecycle
	private void Awake(){
		panelInfo = Instantiate<PanelInfoGameBase>(panelInfoGamePrefab);
		// Reparenting keeps the world scale, so localScale is forced back to one.
		panelInfo.transform.parent = GameObject.Find("CameraAllOver").transform;
		panelInfo.transform.localScale = Vector3.one;

		// R2 keeps its timer even in the first tutorial run; there it only loses the pause button.
		if(!GameManager.Instance.tutorialDirector.isRunningFirst || CodeGame == "R2"){
			panelInfo.barSpeed =  barSpeed;
			panelInfo.hasTimeOut = hasTimeOut;
			panelInfo.castFinishOnEndBar = castFinishOnEndBar;
			panelInfo.useTime = true;

			if(GameManager.Instance.tutorialDirector.isRunningFirst && CodeGame == "R2"){
				panelInfo.buttonPause.SetActive(false);
			}
		}else{
			panelInfo.barTime.SetActive(false);
			panelInfo.buttonPause.SetActive(false);
			panelInfo.useTime = false;
		}

		if(showInfoInit){
			// The text key is CodeGame plus "_Info", for example "R3_Info".
			panelInfo.ShowInfoGame(LanguageManager.Instance.GetTextValue(CodeGame + "_Info"), typeGesture);
		}
	}
	#endregion
}
