using UnityEngine;

/// <summary>
/// One lock of the co-op safe: the pointer turns one way and the target arc the other way, 1.1
/// times faster, while the lock is active and the round runs.
/// </summary>
public class R6LockMulti : MonoBehaviour {
	public UITexture areaSafe;
	public UISprite pointer;
	public Spine.Unity.SkeletonAnimation skeOverlay;

	// Each lock opened by both players makes the next ones 1.2 times faster.
	public float factor = 1.2f;

	[HideInInspector]
	public float speed;
	[HideInInspector]
	public bool check1Time;

	private bool isActive;
	private float posPointer;
	private float lowLimit;
	private float highLimit;

	void Update(){
		if(!isActive || !GameManager.Instance.gameRuning){
			return;
		}
		float mov = Time.deltaTime * speed;
		posPointer = (posPointer - mov + 360) % 360;
		lowLimit = (lowLimit + mov * 1.1f) % 360;
		highLimit = (highLimit + mov * 1.1f) % 360;
		pointer.transform.localEulerAngles = new Vector3(0f, 0f, posPointer);
		areaSafe.transform.localEulerAngles += new Vector3(0f, 0f, mov * 1.1f);
	}

	/// <summary>
	/// The arc is sized as in the single game, with 3 degrees of slack on each side, and centred
	/// between 45 and 315 degrees so it never starts under the pointer at 0.
	/// </summary>
	public void SetupLock(int difficulty, PanelR6UnlockSafeMulti panel){
		float percent = 0.2f;
		switch(difficulty){
			case 2:
				percent = 0.15f;
				break;
			case 3:
				percent = 0.1f;
				break;
			case 4:
				percent = 0.06f;
				break;
			case 5:
				percent = 0.03f;
				break;
		}
		int degrees = Random.Range(45, 315);
		posPointer = 0;
		lowLimit = degrees - 180 * percent - 3;
		highLimit = degrees + 180 * percent + 3;
		pointer.transform.localEulerAngles = Vector3.zero;
		areaSafe.fillAmount = percent;
		areaSafe.transform.localEulerAngles = new Vector3(0f, 0f, degrees - 180 * percent);
	}

	public void ActiveLock(bool active){
		isActive = active;
	}

	public bool CheckUnlock(){
		if(lowLimit < highLimit){
			return posPointer >= lowLimit && posPointer <= highLimit;
		}
		return posPointer >= lowLimit || posPointer <= highLimit;
	}

	public void WinOverlay(){
		skeOverlay.state.SetAnimation(0, "Win", false);
	}

	public void LoseOverlay(){
		skeOverlay.state.SetAnimation(0, "Loose", false);
	}
}
