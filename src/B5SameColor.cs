using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Every tap moves a minion to its next colour; the round is won when all of them show the same
/// one.
/// </summary>
public class B5SameColor : MiniGameBase {

	public List<B5Color> listMinions;

	PanelB5SameColor panel;

	void Start() {
		panel = panelBase.GetComponent<PanelB5SameColor>();
		Setup();
	}

	/// <summary>
	/// Minions and colours by level: 3 and 2, 3 and 3, 4 and 3, 4 and 4, 5 and 5. The minions not
	/// used are hidden and taken out of the list.
	/// </summary>
	void Setup() {
		int numMinions = 3;
		int numColors = 2;
		switch(difficultyLevel) {
			case 2:
				numColors = 3;
				break;
			case 3:
				numMinions = 4;
				numColors = 3;
				break;
			case 4:
				numMinions = 4;
				numColors = 4;
				break;
			case 5:
				numMinions = 5;
				numColors = 5;
				break;
		}
		for(int i = numMinions; i < listMinions.Count; i++) {
			listMinions[i].gameObject.SetActive(false);
		}
		listMinions.RemoveRange(numMinions, listMinions.Count - numMinions);

		// Skins are drawn again while they all start the same.
		List<B5Color.TypeSkins> skins = new List<B5Color.TypeSkins>();
		while(skins.Count == 0 || skins.TrueForAll(s => s == skins[0])) {
			skins.Clear();
			for(int i = 0; i < numMinions; i++) {
				skins.Add((B5Color.TypeSkins)Random.Range(0, numColors));
			}
		}
		for(int i = 0; i < numMinions; i++) {
			listMinions[i].Setup(skins[i], numColors, this, Random.Range(0, 6));
		}
	}

	public void CheckFinish() {
		if(!GameManager.Instance.gameRuning)
			return;
		foreach(B5Color minion in listMinions) {
			if(minion.typeSkin != listMinions[0].typeSkin)
				return;
		}
		StartCoroutine(WaitToShowWin(0.5f, 2f));
	}

	protected override IEnumerator WaitToShowWin(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Success) {
		yield return base.WaitToShowWin(timeWaitShow, timeWaitFinish, result);
		foreach(B5Color minion in listMinions) {
			minion.SetRandomAnim("Win");
		}
		AudioManager.Instance.soundController.PsMinionWin();
		AudioManager.Instance.soundController.PsWinFeedback(0f);
	}

	protected override IEnumerator WaitToShowLose(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Lose) {
		yield return base.WaitToShowLose(timeWaitShow, timeWaitFinish, result);
		foreach(B5Color minion in listMinions) {
			minion.SetRandomAnim("Loose");
		}
		AudioManager.Instance.soundController.PsMinionFail();
		AudioManager.Instance.soundController.PsWrong();
	}
}
