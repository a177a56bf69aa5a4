/*
 * Base for in-game info panels. It opens the pause panel and pauses the game, forwards info
 * messages to the transition panel, and slides a timeout banner in. Subclasses override the time
 * bar and two-player hooks, which here do nothing or only store the speed.
 */
using UnityEngine;

public class PanelInfoGameBase : MonoBehaviour {

	public PanelPause panelPause;
	public float barSpeed;
	public bool castFinishOnEndBar = false;
	public bool hasTimeOut;
	public GameObject barTime;
	public GameObject buttonPause;
	public bool useTime = false;

	[Header("TIME OUT")]
	public GameObject backTimeOut;
	public GameObject labTimeOut;
	
	/// <summary>
	/// Hidden by alpha rather than deactivated, so the pause panel stays active and OnPause only
	/// has to make it visible.
	/// </summary>
	void Start(){
		panelPause.panel.alpha = 0;
	}
	public void OnPause(){
		panelPause.panel.alpha = 1;
		GameManager.Instance.DoPause ();
		AudioManager.Instance.soundController.PsUiTouch ();
	}
	public virtual void ShowInfoGame(string msg, Structs.TypeGesture typeGesture){
		TransitionManager.Instance.panelShowTransition.ShowInfoGame (msg, typeGesture);
	}
	public virtual void ShowInfoGame(string msg, bool isPlayer1){
	}
	public virtual void ResetBarTime(float barSpeed){
		this.barSpeed = barSpeed;
	}
	public virtual void EmptyBarTime(){
	}

	/// <summary>
	/// Example: a screen height of 1080 gives posX 1290. The back then starts at -1290 and the
	/// label at +1080, both times pixelSize, and both tween to x 0 over one second.
	/// </summary>
	public void ShowTimeOut(){
		if (hasTimeOut) {
			float posX = NGUITools.screenSize.y / 2 + 750;
			float pixelSize = UIRoot.GetPixelSizeAdjustment(backTimeOut);
			backTimeOut.transform.localPosition = new Vector3 (-posX * pixelSize, 0, 0);
			labTimeOut.transform.localPosition = new Vector3 (NGUITools.screenSize.y * pixelSize, 0, 0);
			iTween.MoveTo (backTimeOut.gameObject, iTween.Hash ("x", 0, "time", 1f, "islocal", true, "easetype", iTween.EaseType.easeOutExpo, "delay", 0));
			iTween.MoveTo(labTimeOut.gameObject, iTween.Hash("x", 0, "time", 1f, "islocal", true, "easetype", iTween.EaseType.easeOutExpo, "delay", 0));
		}
	}
}
