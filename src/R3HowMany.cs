/*
 * Start fetches the panel and calls Setup, which takes the crowd sizes from difficultyLevel,
 * randomly picks which colour is the larger group and whether the question asks for more or fewer,
 * and stores the colour that answers it. It then spawns both groups and hands the question to the
 * panel, whose button reports back through OnButtonType. That comparison starts the base win or
 * lose coroutine, and the overrides switch every minion's animation once the base delay ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;

/// <summary>
/// A crowd of red and blue minions and one question: which colour has more, or fewer. The first
/// answer decides.
/// </summary>
public class R3HowMany : MiniGameBase {
	public enum R3GameType {
		More,
		Less
	}

	public enum R3ButtonType {
		TypeRed,
		TypeBlue
	}

	public Transform scene;
	public SkeletonAnimation minionPrefab;

	private PanelR3HowMany panel;
	private R3ButtonType buttonTypeWinner;
	private List<SkeletonAnimation> listMinions;

	void Start(){
		panel = panelBase.GetComponent<PanelR3HowMany>();
		Setup();
	}

	/// <summary>
	/// The counts are never equal: 5 against 2 at level 1, then 6-3, 7-5, 8-6 and 9-8.
	/// </summary>
	void Setup(){
		// Level 1, and any level outside 2 to 5, keeps these counts.
		int numMore = 5;
		int numLess = 2;
		switch(difficultyLevel){
			case 2:
				numMore = 6;
				numLess = 3;
				break;
			case 3:
				numMore = 7;
				numLess = 5;
				break;
			case 4:
				numMore = 8;
				numLess = 6;
				break;
			case 5:
				numMore = 9;
				numLess = 8;
				break;
		}
		R3ButtonType typeMore = Random.Range(0, 2) == 0 ? R3ButtonType.TypeRed : R3ButtonType.TypeBlue;
		R3ButtonType typeLess = typeMore == R3ButtonType.TypeRed ? R3ButtonType.TypeBlue : R3ButtonType.TypeRed;
		R3GameType gameType = Random.Range(0, 2) == 0 ? R3GameType.More : R3GameType.Less;
		// For example, Blue as the larger group and a Less question make Red the winning colour.
		buttonTypeWinner = gameType == R3GameType.More ? typeMore : typeLess;

		// The win and lose overrides walk this list, so it must exist before any answer.
		listMinions = new List<SkeletonAnimation>();
		CreateMinions(typeMore, numMore);
		CreateMinions(typeLess, numLess);
		AudioManager.Instance.soundController.PsMinionAppear();
		panel.SetupButtons(gameType, buttonTypeWinner, this);
	}

	/// <summary>
	/// Minions stand at random places within 4 units across and 3 up or down of the scene centre.
	/// </summary>
	void CreateMinions(R3ButtonType type, int amount){
		for(int i = 0; i < amount; i++){
			// Passing false keeps the prefab's local transform, so the position below is relative
			// to scene.
			SkeletonAnimation minion = Instantiate(minionPrefab, scene, false);
			minion.transform.localPosition = new Vector3(Random.Range(-4f, 4f), Random.Range(-3f, 3f), 0f);
			minion.skeleton.SetSkin(type == R3ButtonType.TypeRed ? "Red" : "Blue");
			minion.state.SetAnimation(0, "Idle", true);
			listMinions.Add(minion);
		}
	}

	public void OnButtonType(R3ButtonType type){
		// The base Decide lets only the first press set the result.
		if(type == buttonTypeWinner){
			StartCoroutine(WaitToShowWin(0.5f, 2f));
		}else{
			StartCoroutine(WaitToShowLose(0.5f, 2f));
		}
	}

	protected override IEnumerator WaitToShowWin(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Success){
		yield return base.WaitToShowWin(timeWaitShow, timeWaitFinish, result);
		// This runs after the 0.5 s wait, when the round has already stopped.
		foreach(SkeletonAnimation minion in listMinions){
			minion.state.SetAnimation(0, "Win", true);
		}
		AudioManager.Instance.soundController.PsMinionWin();
		AudioManager.Instance.soundController.PsWinFeedback(0f);
	}

	protected override IEnumerator WaitToShowLose(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Lose){
		yield return base.WaitToShowLose(timeWaitShow, timeWaitFinish, result);
		foreach(SkeletonAnimation minion in listMinions){
			minion.state.SetAnimation(0, "Loose", true);
		}
		AudioManager.Instance.soundController.PsMinionFail();
		AudioManager.Instance.soundController.PsWrong();
	}
}
