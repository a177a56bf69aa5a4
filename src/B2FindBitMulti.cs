/*
 * Connects the B2 panel to the shared mini-game flow. Start hands the difficulty level and this
 * object to the panel, and the panel later calls DoFinish on a win. A lose ends with the panel's
 * DoGameOver.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class B2FindBitMulti : MiniGameBase {

    private PanelB2FindBitMulti panel;

    void Start() {
        panel = panelBase.GetComponent<PanelB2FindBitMulti>();
        panel.Setup(this.difficultyLevel, this);
    }

    protected override IEnumerator WaitToShowWin(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Success)
    {
		yield return base.WaitToShowWin(timeWaitShow, timeWaitFinish, result);
	}

	protected override IEnumerator WaitToShowLose(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Lose)
    {
		yield return base.WaitToShowLose(timeWaitShow, timeWaitFinish, result);
		// Runs only after the base lose coroutine has finished, because yield return on a nested
		// enumerator waits for it to end.
		panel.DoGameOver();
	}

    protected override void Lose()
    {
        GameManager.Instance.gameRuning = false;
       StartCoroutine(WaitToShowLose(0f, 3f, Structs.ResultGame.Lose));
    }

    public void DoFinish()
    {
		StartCoroutine(WaitToShowWin(0f, 2f, Structs.ResultGame.Success));
		AudioManager.Instance.soundController.PsWinVoice(true);
	}
}
