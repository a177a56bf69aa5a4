/*
 * Drains a single timer bar by barSpeed each frame while the game runs and useTime is set. It ends
 * the game as a loss once the bar reaches zero.
 */
using UnityEngine;
using SmartLocalization;


public class PanelInfoGameSingle : PanelInfoGameBase {

	public GameBarTime gameBarTime;

	#region Unity lifecycle
	private void Awake(){
	}

	// Update is called once per frame
	void Update () {
		// PanelMiniGameBase clears useTime when it hides the bar during the first tutorial run,
		// which freezes the drain.
		if(!GameManager.Instance.gameRuning || !useTime){
			return;
		}


		gameBarTime.timeBar.value -= Time.deltaTime * barSpeed;

		if(gameBarTime.timeBar.value <= 0){
			EventsManager.CastEndGame(Structs.ResultGame.Lose);
		}
	}
	#endregion

	#region PanelInfoGameBase Members

	public override void ShowInfoGame (string msg, Structs.TypeGesture typeGesture){
		base.ShowInfoGame(msg, typeGesture);
	}

	#endregion

}
