using UnityEngine;
using System.Collections;

/// <summary>
/// Versus tennis on a court seen from above: player 1 at the bottom, player 2 at the top, each
/// dragging their own character sideways. The first point wins the match.
/// </summary>
public class L8TennisMulti : MiniGameBase
{
	public L8Ball ball;
	public Transform player1;
	public Transform player2;

	private void Start()
	{
		Setup();
	}

	private void Setup()
	{
		// Gravity is global; along +z it holds the ball on the court, as in the other top-down games.
		Physics.gravity = new Vector3(0f, 0f, 9f);
		ball.Setup(this);
		StartCoroutine(Serve());
	}

	/// <summary>
	/// The serve goes to a random player, at 6 units per second on level 1 and 2 more per level.
	/// </summary>
	private IEnumerator Serve()
	{
		while (!GameManager.Instance.gameRuning)
		{
			yield return null;
		}
		float speed = 4f + 2f * difficultyLevel;
		ball.ballRigidBody.velocity = new Vector3(0f, Random.Range(0, 2) == 0 ? -speed : speed, 0f);
	}

	private void OnFingerDown(FingerDownEvent e)
	{
		if (e.Selection != null)
		{
			MovePlayer(e.Selection.transform, e.Raycast.Hit3D.point.x);
		}
	}

	private void OnDrag(DragGesture gesture)
	{
		if (gesture.Selection != null)
		{
			MovePlayer(gesture.Selection.transform, gesture.Raycast.Hit3D.point.x);
		}
	}

	private void MovePlayer(Transform player, float x)
	{
		if (GameManager.Instance.gameRuning && !GameManager.Instance.isPaused && (player == player1 || player == player2))
		{
			player.position = new Vector3(x, player.position.y, player.position.z);
		}
	}

	public void PlayerWin(string player)
	{
		if (GameManager.Instance.gameRuning)
		{
			ball.ballRigidBody.isKinematic = true;
			StartCoroutine(WaitToShowWin(0f, 2f, player == "Player1" ? Structs.ResultGame.WinPlayer1 : Structs.ResultGame.WinPlayer2));
		}
	}

	protected override IEnumerator WaitToShowWin(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Success)
	{
		yield return base.WaitToShowWin(timeWaitShow, timeWaitFinish, result);
		AudioManager.Instance.soundController.PsWinFeedback(0f);
	}

	protected override IEnumerator WaitToShowLose(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Lose)
	{
		ball.ballRigidBody.isKinematic = true;
		yield return base.WaitToShowLose(timeWaitShow, timeWaitFinish, result);
		AudioManager.Instance.soundController.PsWrong();
	}
}
