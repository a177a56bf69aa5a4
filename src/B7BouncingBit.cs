/*
 * Runs a bouncing-ball mini-game. Setup picks the ball count, grid spacing and gravity from the
 * difficulty, then starts a coroutine that waits for the game to run. That coroutine creates the
 * balls inside a grid, lays them out, and releases them one at a time by turning off kinematic
 * mode. FinishGame receives results and starts the win or lose sequence, after which each ball
 * plays its own win or lose reaction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class B7BouncingBit : MiniGameBase {

	public UIGrid grid;
	public B7Ball ballPrefab;
	public List<B7Ball> listBalls;
	public B7Minion minion;

	int numBalls;
	float cellWidth;
	bool yetFinished;

	PanelB7BouncingBit panel;

	void Start () {
		panel = panelBase.GetComponent<PanelB7BouncingBit> ();
		Setup ();
	}
	IEnumerator WaitToStart(){
		while(!GameManager.Instance.gameRuning){
			yield return null;
		}
		for (int i = 1; i <= numBalls; i++) {
			B7Ball ball = Instantiate(ballPrefab, grid.transform, false);
			// The random prefix does not make names unique; two balls can share a name.
			ball.name = Random.Range(1,100) + "Ball";
			ball.Setup(this);
			listBalls.Add(ball);
		}
		// Levels 1 and 2 use a width of 0 because they have only one ball.
		grid.cellWidth = cellWidth;
		grid.Reposition ();
		for(int i = 0; i < numBalls; i++) {
			// Each release waits 0.2 to 0.4 seconds, so balls start falling at staggered times.
			listBalls[i].body.isKinematic = false;
			yield return new WaitForSeconds(Random.Range(0.2f, 0.4f));
		}
	}
	void Setup() {
		switch(difficultyLevel)
		{
			case 1:
				numBalls = 1;
				cellWidth = 0;
				// Physics.gravity is a global setting, so this value applies to every rigidbody in
				// the scene.
				Physics.gravity = new Vector3(0, -20, 0);
				break;
			case 2:
				numBalls = 1;
				cellWidth = 0;
				Physics.gravity = new Vector3(0, -20, 0);
				break;
			case 3:
				numBalls = 2;
				cellWidth = 4;
				Physics.gravity = new Vector3(0, -20, 0);
				break;
			case 4:
				numBalls = 3;
				cellWidth = 3.5f;
				Physics.gravity = new Vector3(0, -20, 0);
				break;
			case 5:
				numBalls = 4;
				cellWidth = 3;
				Physics.gravity = new Vector3(0, -20, 0);
				break;
		}
		minion.Setup();
		yetFinished = false;
		listBalls = new List<B7Ball> ();
		StartCoroutine(WaitToStart());
	}

	protected override IEnumerator WaitToShowWin(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Success) {
		yield return base.WaitToShowWin(timeWaitShow, timeWaitFinish, result);
		foreach(B7Ball ball in listBalls) {
			ball.body.isKinematic = true;
			ball.DoWin();
		}
	}

	protected override IEnumerator WaitToShowLose(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Lose) {
		yield return base.WaitToShowLose(timeWaitShow, timeWaitFinish, result);
		AudioManager.Instance.soundController.PsWrong();
		foreach(B7Ball ball in listBalls) {
			// Balls already in the Win or Lose state keep that state.
			if(ball.state != B7Ball.States.Win && ball.state != B7Ball.States.Lose)
				ball.DoLose();
		}
	}

	protected override void Lose() {
		StartCoroutine(WaitToShowWin(0, 3, Structs.ResultGame.Success));
	}

	public void FinishGame(bool res) {
		if(res) {
			StartCoroutine(WaitToShowWin(0, 3, Structs.ResultGame.Success));
		}
		else if(!yetFinished) {
			yetFinished = true;
			StartCoroutine(WaitToShowLose(0, 3, Structs.ResultGame.Lose));
		}
	}
}
