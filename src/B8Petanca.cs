/*
 * Runs a throwing mini-game. Setup turns gravity along the z axis, stretches the floor to the
 * screen's aspect ratio, and scales the target collider and the ball size by difficulty before
 * spawning the first ball. An upward swipe that starts on an object tagged Element throws the
 * current ball and immediately spawns the next one. Finish stops every ball and counts those
 * flagged correct; reaching numBalls gives the win sequence, otherwise the lose sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class B8Petanca : MiniGameBase {

	public Transform initPositionBall1;
	public Transform initPositionBall;
	public B8Ball ballPrefab;
	public GameObject floor;
	public SphereCollider colliderDestiny;

	PanelB8Petanca panel;
	int numBalls;
	B8Ball currentBall;
	float ballScaleFactor;
	List<B8Ball> listBalls;

	[SerializeField] private float colliderSizeTuningFactor = 0.25f;

	void Start () {
		panel = panelBase.GetComponent<PanelB8Petanca>();
		Setup();
	}

	void Setup() {
		// Gravity along +z pulls thrown balls across the floor instead of down.
		Physics.gravity = new Vector3(0, 0, 9);
		// For a 1080-high, 1920-wide resolution, 1080/1920*20 gives a floor x scale of 11.25.
		float scale = (Screen.currentResolution.height / (float)Screen.currentResolution.width) * 20;
		floor.transform.localScale = new Vector3 (scale, 18, 1);
		float colliderScale = 1;
		float ballScale = 1;
		numBalls = 1;
		switch(difficultyLevel) {
			case 1:
				colliderScale = 1.2f;
				ballScale = 0.8f;
				break;
			case 2:
				colliderScale = 0.9f;
				ballScale = 0.8f;
				break;
			case 3:
				colliderScale = 0.9f;
				break;
			case 4:
				colliderScale = 0.7f;
				break;
			case 5:
				colliderScale = 0.55f;
				break;
		}

		panel.Setup(colliderScale);
		ballScaleFactor = ballScale;
		// The scale multiplies the current radius, so a radius of 1 becomes 0.55 at level 5.
		colliderDestiny.radius *= colliderScale;
		listBalls = new List<B8Ball>();
		// StartCoroutine runs CreateBall up to its first yield before returning, so currentBall is
		// already set on the next line.
		StartCoroutine(CreateBall (0.2f));
		// This shrinks the target by a fraction of the ball's collider radius; for example, 0.55
		// minus 0.5*0.25 gives 0.425.
		colliderDestiny.radius -= currentBall.GetComponent<SphereCollider>().radius * colliderSizeTuningFactor;
	}
	IEnumerator CreateBall(float delay){
		currentBall = Instantiate(ballPrefab);
		currentBall.transform.parent =  initPositionBall.transform;
		currentBall.transform.localScale = Vector3.one * ballScaleFactor;
		currentBall.transform.localPosition = Vector3.zero;
		iTween.PunchScale (currentBall.gameObject, iTween.Hash ("amount", Vector3.one * 2, "time", 0.6f));
		currentBall.Setup (B8Ball.State.Idle, this, null);
		listBalls.Add(currentBall);
		yield return null;
	}
	void OnSwipe (SwipeGesture gesture)
	{
		if (GameManager.Instance.gameRuning && !GameManager.Instance.isPaused)
		{
			if (gesture.StartSelection != null && gesture.StartSelection.CompareTag("Element"))
			{
				// Only a ball in the Idle or Waiting state can be thrown.
				if(currentBall.state == B8Ball.State.Idle || currentBall.state == B8Ball.State.Waiting){
					// Only swipes with a non-negative y component throw; a non-positive velocity
					// falls back to the ball's maxVelocity.
					if(gesture.Move.y >= 0)
					{
						Debug.Log(gesture.Velocity);
						if(gesture.Velocity>0){
							currentBall.Move(gesture.Move.normalized, gesture.Velocity);
						}
						else
							currentBall.Move(gesture.Move.normalized, currentBall.maxVelocity);
						// Every throw readies a new ball, which is also added to listBalls.
						StartCoroutine(CreateBall(0.2f));
					}
				}
			}
		}

	}

	protected override IEnumerator WaitToShowWin(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Success) {
		yield return base.WaitToShowWin(timeWaitShow, timeWaitFinish, result);
		foreach (B8Ball b in listBalls)
		{
			b.ShowWin(); 
		}
	}

	protected override IEnumerator WaitToShowLose(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Lose) {
		yield return base.WaitToShowLose(timeWaitShow, timeWaitFinish, result);
		foreach (B8Ball b in listBalls)
		{
			b.ShowLose(); 
		}
	}

	public void Finish()	{
		Lose ();
	}
	protected override void Lose() {	
		foreach(B8Ball bal in listBalls)
		{
			bal.StopBall ();
		}
		// Lose decides both outcomes; since numBalls is 1, a single correct ball is enough for the
		// win.
		if (AmountCorrects () >= numBalls)
		{
			AudioManager.Instance.soundController.PsWinFeedback(0.7f);
			StartCoroutine (WaitToShowWin (0, 2, Structs.ResultGame.Success));
		} 
		else
		{
			AudioManager.Instance.soundController.PsWrong();
			StartCoroutine (WaitToShowLose (0, 2, Structs.ResultGame.Lose));
		}
	}

	/// <summary>
	/// Counts every ball in listBalls with isCorrect set, including the unthrown one.
	/// </summary>
	int AmountCorrects()
	{
		int count = 0;
		foreach(B8Ball b in listBalls)
		{
			if (b.isCorrect) 
			{
				count++;
			}
		}
		return count;
	}

	public void SetChecks()
	{
		Debug.LogWarning ("Dingdingding!");
	}
}
