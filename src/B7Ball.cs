using UnityEngine;

/// <summary>
/// A falling ball. The minion's head sends it back up; touching the floor (tag "B7Floor") loses the
/// round.
/// </summary>
public class B7Ball : MonoBehaviour {

	public enum States {
		Idle,
		Win,
		Lose
	}

	public Rigidbody body;
	public Spine.Unity.SkeletonAnimation ske;
	[HideInInspector]
	public States state;

	B7BouncingBit minigame;

	public void Setup(B7BouncingBit minigame) {
		this.minigame = minigame;
		body.isKinematic = true;
		state = States.Idle;
		ske.state.SetAnimation(0, "Idle", true);
	}

	void OnCollisionEnter(Collision col) {
		if(state != States.Idle || !GameManager.Instance.gameRuning)
			return;
		if(col.gameObject.GetComponent<B7Minion>() != null) {
			// Every bounce sends the ball straight up at 15 units per second.
			body.velocity = new Vector3(0, 15, 0);
			AudioManager.Instance.soundController.PsBoing();
		} else if(col.gameObject.CompareTag("B7Floor")) {
			DoLose();
			minigame.FinishGame(false);
		}
	}

	public void DoWin() {
		state = States.Win;
		ske.state.SetAnimation(0, "Win", true);
	}

	public void DoLose() {
		state = States.Lose;
		body.isKinematic = true;
		ske.state.SetAnimation(0, "Loose", true);
	}
}
