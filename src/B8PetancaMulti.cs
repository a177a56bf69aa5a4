/*
 * Runs a two-player pétanque round in which each player swipes balls from their own spawn point
 * and scores one point per ball whose isCorrect flag is set. Setup scales the floor and the target
 * collider, then spawns one ball per side. OnSwipe launches the swiped side's current ball and
 * spawns its replacement. Update recounts both scores every frame and, once player 1's time bar
 * reaches zero, settles the result: a clear leader wins at once, and a tie is polled frame by
 * frame until the counts differ.
 */
using System.Collections;
using System.Collections.Generic;
using DigitalRubyShared;
using UnityEngine;

public class B8PetancaMulti : MiniGameBase
{
	public Transform initPositionBall1;
	public Transform initPositionBall2;
	public B8Ball ballPrefab;
	public GameObject floor;
	public SphereCollider colliderDestiny;

	[SerializeField] private float colliderSizeTuningFactor = 0.25f;
	/// <summary>
	/// Uniform local scale given to every spawned ball before its punch-scale animation.
	/// </summary>
	[SerializeField] private float ballSizeTuningFactor = 0.4f;

	private PanelB8Petanca panel;
	private PanelInfoGameMulti panelInfoGameMulti;

	private int numBalls;

	private int scorePlayer1, scorePlayer2;
	private bool timeOut;

	private bool drawState;

	/// <summary>
	/// The ball waiting at each spawn point to be swiped; CreateBall replaces it each time it
	/// spawns a ball.
	/// </summary>
	private B8Ball currentBall1, currentBall2;
	/// <summary>
	/// Every ball each player has spawned, launched or not; AmountCorrects counts over these lists.
	/// </summary>
	private List<B8Ball> listBallsP1, listBallsP2;

	private void Start()
    {
		panel = panelBase.GetComponent<PanelB8Petanca>();
		panelInfoGameMulti = (PanelInfoGameMulti) panel.panelInfo;

		Setup();
	}

	private void Setup()
	{
		// Gravity points along +Z instead of -Y, so rigidbodies are pulled along the Z axis.
		Physics.gravity = new Vector3(0f, 0f, 9f);

		// Floor width follows the screen's height-to-width ratio, e.g. 1920 / 1080 ≈ 1.78 gives an
		// X scale of about 35.6.
		float ratio = (float) Screen.currentResolution.height / Screen.currentResolution.width;
		floor.transform.localScale = new Vector3(ratio * 20f, 18f, 1f);

		float factor = 1f;
		// Levels 4–5 shrink to 0.7, levels 2–3 to 0.8, and level 1 or any other value keeps 1.
		switch (difficultyLevel)
		{
			case 4:
			case 5:
				factor = 0.7f;
				break;
			case 2:
			case 3:
				factor = 0.8f;
				break;
			case 1:
				factor = 1f;
				break;
		}

		panel.Setup(factor);

		// Scales the radius in place, so a radius of 1 at level 4 becomes 0.7.
		colliderDestiny.radius *= factor;

		listBallsP1 = new List<B8Ball>();
		listBallsP2 = new List<B8Ball>();

		StartCoroutine(CreateBall(0f, initPositionBall1));
		StartCoroutine(CreateBall(0f, initPositionBall2));
	}

	private void Update()
	{
		scorePlayer1 = AmountCorrects(listBallsP1);
		scorePlayer2 = AmountCorrects(listBallsP2);

		// The timeOut flag makes ComputeResults run only once, even though the bar stays at zero
		// on later frames.
		if (!timeOut && panelInfoGameMulti.gameBarTimeP1.timeBar.value <= 0f)
		{
			timeOut = true;
			ComputeResults();
		}
	}

	private void ComputeResults()
	{
		if (scorePlayer1 != scorePlayer2)
		{
			AudioManager.Instance.soundController.PsWinFeedback(0.7f);

			// Stops every ball before the winner is animated, so scores cannot change during the
			// result display.
			Lose();

			if (scorePlayer1 > scorePlayer2)
			{
				StartCoroutine(WaitToShowWin(0f, 2f, Structs.ResultGame.WinPlayer1));
			}
			else if (scorePlayer2 > scorePlayer1)
			{
				StartCoroutine(WaitToShowWin(0f, 2f, Structs.ResultGame.WinPlayer2));
			}
		}
		else
		{
			StartCoroutine(TieBreak());
		}
	}

	private void AnimateBallsOnTimeout(List<B8Ball> winners, List<B8Ball> losers)
	{
		foreach (var winner in winners)
		{
			winner.StopBall();
			winner.ShowWin();
		}

		foreach (var loser in losers)
		{
			loser.StopBall();
			loser.ShowLose();
		}
	}

	/// <summary>
	/// Waits for the delay, then spawns a ball under the given spawn transform and registers it as
	/// that side's current ball. The spawn transform picks the side: initPositionBall1 gives a blue
	/// ball, and any other transform gives a red ball turned 180° to face the other way.
	/// </summary>
	private IEnumerator CreateBall(float delay, Transform pos)
	{
		yield return new WaitForSeconds(delay);
		B8Ball ball = Instantiate(ballPrefab);
		ball.transform.parent = pos.transform;
		ball.transform.localScale = Vector3.one * ballSizeTuningFactor;
		ball.transform.localPosition = Vector3.zero;
		iTween.PunchScale(ball.gameObject, iTween.Hash("amount", Vector3.one * 2f, "time", 0.6f));
		ball.Setup(B8Ball.State.Idle, null, this);
		if (pos == initPositionBall1)
		{
			ball.ske.skeleton.SetSkin("Blue");

			currentBall1 = ball;
			listBallsP1.Add(ball);
		}
		else
		{
			ball.ske.skeleton.SetSkin("Red");
			ball.transform.localEulerAngles = new Vector3(0f, 0f, 180f);

			currentBall2 = ball;
			listBallsP2.Add(ball);
		}
	}

	#region [ Swipe Input ]

	private void OnSwipe(SwipeGesture gesture)
	{
		Debug.Log("DETECTAMOS SWIPE");
		if (GameManager.Instance.gameRuning && !GameManager.Instance.isPaused && gesture.StartSelection != null)
		{
			// The tag of the object where the swipe started chooses the side; any tag other than
			// InitPosition2 resolves to player 1's ball.
			B8Ball ball = gesture.StartSelection.CompareTag("InitPosition2") ? currentBall2 : currentBall1;
			if(ball.state == B8Ball.State.Idle || ball.state == B8Ball.State.Start)
			{

				Debug.Log("ENTRAMOS EN EL IF");
				switch (gesture.StartSelection.tag)
				{


					case "InitPosition1":
						Debug.Log("INITPOSITION1");
						// A swipe with zero velocity still launches, using the ball's maxVelocity
						// instead.
						if (gesture.Velocity > 0f)
						{
							currentBall1.Move(gesture.Move.normalized, gesture.Velocity);
						}
						else
						{
							currentBall1.Move(gesture.Move.normalized, currentBall1.maxVelocity);
						}

						// The replacement appears 0.2 s after the launch and then becomes
						// currentBall1.
						StartCoroutine(CreateBall(0.2f, initPositionBall1));
						break;
					case "InitPosition2":
                        Debug.Log("INITPOSITION2");
						if (gesture.Velocity > 0f)
						{
							currentBall2.Move(gesture.Move.normalized, gesture.Velocity);
						}
						else
						{
							currentBall2.Move(gesture.Move.normalized, currentBall1.maxVelocity);
						}

						StartCoroutine(CreateBall(0.2f, initPositionBall2));
						break;
				}
			}
		}
	}

	#endregion

	/// <summary>
	/// Sets the winners' and losers' ball animations before handing off to the base result
	/// sequence.
	/// </summary>
	protected override IEnumerator WaitToShowWin(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Success)
	{
		if(result == Structs.ResultGame.WinPlayer1)
		{
			AnimateBallsOnTimeout(listBallsP1, listBallsP2);
		}
		else if(result == Structs.ResultGame.WinPlayer2)
		{
			AnimateBallsOnTimeout(listBallsP2, listBallsP1);
		}
		yield return base.WaitToShowWin(timeWaitShow, timeWaitFinish, result);
	}

	protected override IEnumerator WaitToShowLose(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Lose)
	{
		yield return base.WaitToShowLose(timeWaitShow, timeWaitFinish, result);
	}

	/// <summary>
	/// Only stops every ball on both sides; ComputeResults starts the win sequence itself after
	/// calling this.
	/// </summary>
	protected override void Lose()
	{
		foreach (var ball in listBallsP1)
		{
			ball.StopBall();
		}

		foreach (var ball in listBallsP2)
		{
			ball.StopBall();
		}
	}

	/// <summary>
	/// Returns how many balls in the list have isCorrect set; an empty list gives 0.
	/// </summary>
	private int AmountCorrects(List<B8Ball> ballList)
	{
		int corrects = 0;

		foreach (var ball in ballList)
		{
			if (ball.isCorrect)
			{
				corrects++;
			}
		}

		return corrects;
	}

	/// <summary>
	/// Recounts once per frame and leaves the loop only when the two counts differ. It then starts
	/// the matching win sequence. These locals hide the score fields of the same names.
	/// </summary>
	private IEnumerator TieBreak()
	{
		int scorePlayer1 = AmountCorrects(listBallsP1);
		int scorePlayer2 = AmountCorrects(listBallsP2);

		while (scorePlayer1 == scorePlayer2)
		{
			yield return null;

			scorePlayer1 = AmountCorrects(listBallsP1);
			scorePlayer2 = AmountCorrects(listBallsP2);
		}

		if (scorePlayer1 > scorePlayer2)
		{
			yield return StartCoroutine(WaitToShowWin(0f, 2f, Structs.ResultGame.WinPlayer1));
		}
		else if (scorePlayer2 > scorePlayer1)
		{
			yield return StartCoroutine(WaitToShowWin(0f, 2f, Structs.ResultGame.WinPlayer2));
		}
	}
}
