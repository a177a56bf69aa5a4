using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;

/// <summary>
/// Versus counting game: both players see the same crowd and race to tap the button with the
/// right colour and count. A wrong tap hands the match to the other player.
/// </summary>
public class R3HowManyMulti : MiniGameBase {
	public enum R3ButtonType {
		TypeRed,
		TypeBlue
	}

	public Transform scene;
	public SkeletonAnimation minionPrefab;

	[HideInInspector]
	public R3ButtonType buttonTypeWinner;

	private PanelR3HowManyMulti panel;
	private List<SkeletonAnimation> listMinions;

	void Start(){
		panel = panelBase.GetComponent<PanelR3HowManyMulti>();
		Setup();
	}

	/// <summary>
	/// Red is 40% to 60% of the crowd, so every wrong count differs from the true one and no count
	/// goes below 1.
	/// </summary>
	void Setup(){
		int minions = 10;
		int difMin = 40;
		int difMax = 60;
		switch(difficultyLevel){
			case 2:
				minions = 14;
				difMin = 30;
				difMax = 50;
				break;
			case 3:
				minions = 18;
				difMin = 25;
				difMax = 40;
				break;
			case 4:
				minions = 22;
				difMin = 20;
				difMax = 30;
				break;
			case 5:
				minions = 26;
				difMin = 15;
				difMax = 25;
				break;
		}
		int amountRed = Random.Range(minions * 2 / 5, minions * 3 / 5 + 1);

		listMinions = new List<SkeletonAnimation>();
		for(int i = 0; i < minions; i++){
			SkeletonAnimation minion = Instantiate(minionPrefab, scene, false);
			minion.transform.localPosition = new Vector3(Random.Range(-4f, 4f), Random.Range(-3f, 3f), 0f);
			minion.skeleton.SetSkin(i < amountRed ? "Red" : "Blue");
			minion.state.SetAnimation(0, "Idle", true);
			listMinions.Add(minion);
		}
		AudioManager.Instance.soundController.PsMinionAppear();
		panel.SetupButtons(minions, amountRed, difMin, difMax, this);
	}

	public void OnButtonMulti(bool isOk, bool isP1){
		StartCoroutine(WaitToShowWin(0.5f, 2f, isOk == isP1 ? Structs.ResultGame.WinPlayer1 : Structs.ResultGame.WinPlayer2));
	}

	protected override IEnumerator WaitToShowWin(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Success){
		panel.ShowCorrectButton(result);
		yield return base.WaitToShowWin(timeWaitShow, timeWaitFinish, result);
		foreach(SkeletonAnimation minion in listMinions){
			minion.state.SetAnimation(0, "Win", true);
		}
		AudioManager.Instance.soundController.PsWinFeedback(0f);
	}

	protected override IEnumerator WaitToShowLose(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Lose){
		panel.ShowCorrectButton(result);
		yield return base.WaitToShowLose(timeWaitShow, timeWaitFinish, result);
		AudioManager.Instance.soundController.PsWrong();
	}
}
