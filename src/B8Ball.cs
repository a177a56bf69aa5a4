using UnityEngine;
using Spine.Unity;

/// <summary>
/// A bocce ball thrown by a swipe. isCorrect is true while it lies inside the game's target.
/// </summary>
public class B8Ball : MonoBehaviour {

	public enum State {
		Idle,
		Waiting,
		Start,
		Rolling
	}

	public Rigidbody body;
	public SkeletonAnimation ske;
	public float maxVelocity = 3000;
	public State state;
	public bool isCorrect;

	Collider colliderDestiny;

	public void Setup(State state, B8Petanca single, B8PetancaMulti multi) {
		this.state = state;
		colliderDestiny = single != null ? single.colliderDestiny : multi.colliderDestiny;
		isCorrect = false;
		ske.state.SetAnimation(0, "Idle", true);
	}

	/// <summary>
	/// As B1Ball: the swipe speed, capped at maxVelocity, times 0.02 is the launch impulse.
	/// </summary>
	public void Move(Vector2 dir, float velocity) {
		if(velocity > maxVelocity)
			velocity = maxVelocity;
		body.isKinematic = false;
		body.AddForce((Vector3)dir * velocity * 0.02f, ForceMode.Impulse);
		ske.state.SetAnimation(0, "Throw", true);
		state = State.Rolling;
		AudioManager.Instance.soundController.PsGolf();
		AudioManager.Instance.soundController.PsMvoices();
	}

	void OnTriggerEnter(Collider col) {
		if(col == colliderDestiny)
			isCorrect = true;
	}

	void OnTriggerExit(Collider col) {
		if(col == colliderDestiny)
			isCorrect = false;
	}

	void OnCollisionEnter(Collision col) {
		if(col.gameObject.GetComponent<B8Ball>() != null)
			AudioManager.Instance.soundController.PsHitBall();
	}

	public void StopBall() {
		body.velocity = Vector3.zero;
		body.isKinematic = true;
	}

	public void ShowWin() {
		ske.state.SetAnimation(0, "Win", true);
	}

	public void ShowLose() {
		ske.state.SetAnimation(0, "Loose", true);
	}
}
