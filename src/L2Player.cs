using UnityEngine;
using Spine.Unity;

public class L2Player : MonoBehaviour {

	private L2Ski minigame;
	public SkeletonAnimation ske;

	internal void Setup(L2Ski l2Ski)
	{
		minigame = l2Ski;
	}

	/// <summary>
	/// Tags route ring, out-of-bounds and finish hits; other tags are ignored.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		switch (other.gameObject.tag) {
            case "L2RingCollider":
				HandlePlayerReachesDestination();
				break;
			case "L2OuterCollider":
				HandlePlayerLost();
				break;
			case "L2VictoryCollider":
				HandleTutorialComplete();
				break;
			default:
				break;
		}
	}

	void HandlePlayerReachesDestination() {
		// Ring hits are checked against the result flags but change nothing.
		if (!minigame.playerHasLost && !minigame.playerHasWon) {

		}
	}

	void HandlePlayerLost() {
		// A win already set cannot be turned into a loss, and a fall happens once.
		if (!minigame.playerHasWon && !minigame.playerHasLost) {
			minigame.playerHasLost = true;
		}
	}

	void HandleTutorialComplete() {
		//Player wins the level.
		if (!minigame.playerHasLost && !minigame.playerHasWon){
			minigame.playerHasWon = true;
		}
	}
}
