/*
 * Runs the co-op safe minigame by handing its setup to the panel and answering the result. Start
 * passes the panel the difficulty and this component. FinishWin starts the win sequence only while
 * the game is running. Each result override lets the base sequence finish before it plays the R6
 * voice and the feedback sound.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Co-op safe: the panel runs the locks and the taps; three locks opened by both players win.
/// </summary>
public class R6UnlockSafeMulti : MiniGameBase {
	private PanelR6UnlockSafeMulti panel;

	void Start(){
		panel = panelBase.GetComponent<PanelR6UnlockSafeMulti>();
		panel.SetupUnlock(difficultyLevel, this);
	}

	public void FinishWin(){
		if(GameManager.Instance.gameRuning){
			// 0.5 and 2 seconds go to the base sequence as its show and finish waits, the same
			// values the single-player safe uses.
			StartCoroutine(WaitToShowWin(0.5f, 2f));
		}
	}

	protected override IEnumerator WaitToShowWin(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Success){
		yield return base.WaitToShowWin(timeWaitShow, timeWaitFinish, result);
		AudioManager.Instance.soundController.PsR6Voice(true);
		AudioManager.Instance.soundController.PsWinFeedback(0f);
	}

	protected override IEnumerator WaitToShowLose(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Lose){
		yield return base.WaitToShowLose(timeWaitShow, timeWaitFinish, result);
		AudioManager.Instance.soundController.PsR6Voice(false);
		AudioManager.Instance.soundController.PsWrong();
	}
}
