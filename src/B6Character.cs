using UnityEngine;

/// <summary>
/// A falling minion. Landing in the box catches it; falling 2 units below the box loses the round.
/// </summary>
public class B6Character : MonoBehaviour {

	public enum B6TypeMinion {
		Good
	}

	float speed;
	B6CatchMinions minigame;
	bool finished;

	public void Setup(B6TypeMinion type, float speed, B6CatchMinions minigame) {
		this.speed = speed;
		this.minigame = minigame;
		finished = false;
	}

	void Update() {
		if(finished || !GameManager.Instance.gameRuning || GameManager.Instance.isPaused)
			return;
		transform.position += new Vector3(0, -speed * Time.deltaTime, 0);
		if(transform.position.y < minigame.box.transform.position.y - 2) {
			finished = true;
			minigame.FinishGame(false);
		}
	}

	void OnTriggerEnter(Collider col) {
		if(!finished && GameManager.Instance.gameRuning && col.gameObject.GetComponent<B6Box>() != null) {
			finished = true;
			minigame.TakeMinion();
			Destroy(gameObject);
		}
	}
}
