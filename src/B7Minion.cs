using UnityEngine;

/// <summary>
/// The minion the balls bounce on. A TouchFollow moves it after the finger.
/// </summary>
public class B7Minion : MonoBehaviour {

	public Spine.Unity.SkeletonAnimation ske;

	public void Setup() {
		ske.state.SetAnimation(0, "Idle", true);
	}
}
