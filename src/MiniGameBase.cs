using System.Collections;
using UnityEngine;

/// <summary>
/// Base of every minigame. It creates the minigame's panel in Awake, starts the round once the
/// curtain and the info message are gone, and reports the result through EventsManager.
/// Subclasses declare their own Start and Update, so the base only uses Awake and OnDestroy.
/// </summary>
public class MiniGameBase : MonoBehaviour {
	[Header("BASE FIELDS")]
	public PanelMiniGameBase panelPrefab;
	public Structs.ModeGame modeGame;
	public string idAnalitics;
	public int idCharacter;
	public Color mainColorBackground;

	[HideInInspector]
	public int difficultyLevel;
	[HideInInspector]
	public PanelMiniGameBase panelBase;
	[HideInInspector]
	public bool isUnlocked;

	private bool isDecided;
	private bool isTimeOut;

	/// <summary>
	/// The key PlayerDirector writes for the pre-unlocked games, e.g. "B3Versus_UNLOCKED".
	/// </summary>
	private string keyUnlocked {
		get { return idAnalitics + modeGame.ToString () + "_UNLOCKED"; }
	}

	#region Unity lifecycle
	private void Awake(){
		GameManager.Instance.gameRuning = false;

		panelBase = Instantiate<PanelMiniGameBase> (panelPrefab);
		panelBase.transform.parent = GameManager.Instance.menuDirector.panelMiniGame.transform;
		panelBase.transform.localScale = Vector3.one;

		EventsManager.CastChaneBackgroundColor (mainColorBackground);
		EventsManager.OnEndGame += EndGame;
		EventsManager.OnPauseGame += OnPause;

		StartCoroutine (WaitToStart ());
	}

	private void OnDestroy(){
		EventsManager.OnEndGame -= EndGame;
		EventsManager.OnPauseGame -= OnPause;
		GameManager.Instance.gameRuning = false;
	}
	#endregion

	public void LoadData(){
		isUnlocked = PlayerPrefsX.GetBool (keyUnlocked, false);
	}

	public void Unlock(){
		isUnlocked = true;
		PlayerPrefsX.SetBool (keyUnlocked, true);
	}

	/// <summary>
	/// The round starts once the curtain has left and the info message has been read (0.5 s). The
	/// first tutorial starts its minigames itself.
	/// </summary>
	private IEnumerator WaitToStart(){
		yield return null;
		while (TransitionManager.Instance.panelShowTransition.backCollider.activeSelf)
			yield return null;
		if (panelBase.showInfoInit)
			yield return new WaitForSeconds (0.5f);
		if (!isDecided && !GameManager.Instance.tutorialDirector.isRunningFirst)
			GameManager.Instance.gameRuning = true;
	}

	/// <summary>
	/// The time bar casts this on every frame while it is empty, so only the first one counts.
	/// </summary>
	private void EndGame(Structs.ResultGame result){
		if (!GameManager.Instance.gameRuning || isDecided || isTimeOut)
			return;
		isTimeOut = true;
		panelBase.panelInfo.ShowTimeOut ();
		Lose ();
	}

	/// <summary>
	/// Decides the round once and stops it at the call, then returns after timeWaitShow so the
	/// override can show its effects; the result is reported timeWaitFinish seconds later.
	/// </summary>
	protected virtual IEnumerator WaitToShowWin(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Success){
		return Decide (timeWaitShow, timeWaitFinish, result);
	}

	protected virtual IEnumerator WaitToShowLose(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Lose){
		return Decide (timeWaitShow, timeWaitFinish, result);
	}

	private IEnumerator Decide(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result){
		if (isDecided)
			return WaitShow (0f);
		isDecided = true;
		GameManager.Instance.gameRuning = false;
		StartCoroutine (WaitToFinish (timeWaitShow + timeWaitFinish, result));
		return WaitShow (timeWaitShow);
	}

	private IEnumerator WaitShow(float timeWaitShow){
		if (timeWaitShow > 0)
			yield return new WaitForSeconds (timeWaitShow);
	}

	/// <summary>
	/// In the first tutorial the result goes to the tutorial, which destroys the minigame itself.
	/// </summary>
	private IEnumerator WaitToFinish(float time, Structs.ResultGame result){
		yield return new WaitForSeconds (time);
		if (GameManager.Instance.partyGame == Structs.PartyGame.Single && GameManager.Instance.tutorialDirector.isRunningFirst) {
			GameManager.Instance.gameDirector.lastResult = result;
			GameManager.Instance.tutorialDirector.NextPhase ();
		} else {
			EventsManager.CastFinishGame (result);
		}
	}

	protected virtual void Lose(){
		GameManager.Instance.gameRuning = false;
		StartCoroutine (WaitToShowLose (0.5f, 2f));
	}

	protected virtual void OnPause(bool isPaused){
	}
}
