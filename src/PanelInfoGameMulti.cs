/*
 * Shows the timer bar and floating messages for a two-player game. Update drains player 1's bar
 * while the game runs and copies its value into player 2's bar. When the bar runs out, Update
 * either ends the game as a loss or raises an end-of-bar event. The PanelInfoGameBase overrides
 * refill, empty and message both halves together, or one player's half. ShowInfo is the shared
 * animation that every message path goes through.
 */
using UnityEngine;
using SmartLocalization;

public class PanelInfoGameMulti : PanelInfoGameBase{
	/// <summary>
	/// Per-player message labels. Awake hides them, and ShowInfo turns them back on.
	/// </summary>
	public UILabel labInfoMiniGameP1;
	public UILabel labInfoMiniGameP2;

	public GameBarTime gameBarTimeP1;
	public GameBarTime gameBarTimeP2;

	#region Unity lifecycle
	private void Awake(){
		labInfoMiniGameP1.gameObject.SetActive(false);
		labInfoMiniGameP2.gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
		if(!GameManager.Instance.gameRuning){
			return;
		}

		// The bar drains at barSpeed per second. With barSpeed 0.1, a full bar of 1 empties in ten
		// seconds.
		gameBarTimeP1.timeBar.value -= Time.deltaTime * barSpeed ;
		gameBarTimeP2.timeBar.value = gameBarTimeP1.timeBar.value;

		// Only player 1's bar is tested, because player 2's bar mirrors it. The event is raised
		// again on every frame the bar stays at or below zero while the game is running.
		if(gameBarTimeP1.timeBar.value <= 0){
			if(castFinishOnEndBar){
				EventsManager.CastEndGame(Structs.ResultGame.Lose);
			}else{
				EventsManager.CastEndBarTime();
			}
		}
	}
	#endregion

	#region PanelInfoGameBase Members

	public override void ResetBarTime(float barSpeed){
		base.ResetBarTime(barSpeed);

		gameBarTimeP1.timeBar.value = 1;
		gameBarTimeP2.timeBar.value = 1;
	}

	/// <summary>
	/// The gesture is ignored and the base is not called. iTween.Stop() with no arguments halts
	/// every iTween in the scene before both labels restart.
	/// </summary>
	public override void ShowInfoGame (string msg, Structs.TypeGesture typeGesture){
		iTween.Stop ();
		ShowInfo(msg, labInfoMiniGameP1, -100, -800, "UpdateLabelP1");
		ShowInfo(msg, labInfoMiniGameP2, 100, 800, "UpdateLabelP2");
	}

	public override void ShowInfoGame(string msg, bool isPlayer1){
		base.ShowInfoGame(msg, isPlayer1);
		if(isPlayer1){
			ShowInfo(msg, labInfoMiniGameP1, -100, -800, "UpdateLabelP1");
		}else{
			ShowInfo(msg, labInfoMiniGameP2, 100, 800, "UpdateLabelP2");
		}
	}

	public override void EmptyBarTime(){
		base.EmptyBarTime();

		gameBarTimeP1.timeBar.value = 0f;
		gameBarTimeP2.timeBar.value = 0f;
	}

	#endregion

	/// <summary>
	/// The label snaps to y = posInit at full alpha, gets a punch scale, moves to y = posEnd over 1
	/// s and starts an alpha tween toward zero. Player 1's label moves from -100 to -800, and
	/// player 2's moves the opposite way.
	/// </summary>
	private void ShowInfo(string msg, UILabel lab, float posInit, float posEnd, string updateName){
		lab.gameObject.SetActive(true);
		lab.text = msg;
		lab.transform.localPosition = new Vector3(0f, posInit, 0f);
		lab.alpha = 1f;
		iTween.PunchScale(lab.gameObject, iTween.Hash(	"amount", Vector3.one * 0.8f,
														"time", 0.5f));
		TweenPosition.Begin(lab.gameObject, 1f, new Vector3(0f, posEnd, 0f));
		TweenAlpha.Begin(lab.gameObject, 0.5f, 0f, 1f);
	}

	private void UpdateLabelP1(float alpha){
		labInfoMiniGameP1.alpha = alpha;
	}

	private void UpdateLabelP2(float alpha){
		labInfoMiniGameP2.alpha = alpha;
	}

}
