using UnityEngine;
using System.Collections;

/// <summary>
/// One tap decides: the safe opens if the pointer is inside the arc at that moment.
/// </summary>
public class R6UnlockSafe : MiniGameBase {
	public Spine.Unity.SkeletonAnimation skeOverlay;

	private PanelR6UnlockSafe panel;

	void Start(){
		panel = panelBase.GetComponent<PanelR6UnlockSafe>();
		// The arc is centred between 45 and 315 degrees, so it never starts under the pointer,
		// which begins at 360.
		panel.SetupUnlock(Random.Range(45, 315), difficultyLevel, this);
	}

	void OnTap(TapGesture gesture){
		if(GameManager.Instance.gameRuning && !GameManager.Instance.isPaused){
			AudioManager.Instance.soundController.PsTouch();
			if(panel.CheckUnlock()){
				StartCoroutine(WaitToShowWin(0.5f, 2f));
			}else{
				StartCoroutine(WaitToShowLose(0.5f, 2f));
			}
		}
	}

	protected override IEnumerator WaitToShowWin(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Success){
		panel.WinOverlay();
		yield return base.WaitToShowWin(timeWaitShow, timeWaitFinish, result);
		AudioManager.Instance.soundController.PsR6Voice(true);
		AudioManager.Instance.soundController.PsWinFeedback(0f);
	}

	protected override IEnumerator WaitToShowLose(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Lose){
		panel.LoseOverlay();
		yield return base.WaitToShowLose(timeWaitShow, timeWaitFinish, result);
		AudioManager.Instance.soundController.PsR6Voice(false);
		AudioManager.Instance.soundController.PsWrong();
	}
}
