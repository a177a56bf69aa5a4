using UnityEngine;

/// <summary>
/// The box the minions fall into. It only plays animations; B6CatchMinions moves it.
/// </summary>
public class B6Box : MonoBehaviour {

	public Spine.Unity.SkeletonAnimation ske;

	public void Setup() {
		ske.state.Complete += OnComplete;
		ske.state.SetAnimation(0, "Idle", true);
	}

	void OnComplete(Spine.TrackEntry track) {
		if(track.Animation.Name == "Hit")
			ske.state.SetAnimation(0, "Idle", true);
	}

	public void Hit() {
		ske.state.SetAnimation(0, "Hit", false);
	}

	public void Win() {
		ske.state.SetAnimation(0, "Win", true);
	}

	public void Lose() {
		ske.state.SetAnimation(0, "Loose", true);
	}
}
