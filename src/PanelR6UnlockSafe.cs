/*
 * Runs the single-player safe dial. SetupUnlock sizes a target arc from the difficulty and centres
 * it on the given angle. Each running frame, Update turns the pointer one way and the arc and its
 * limits the other way at 1.1× speed. CheckUnlock tests whether the pointer lies inside the
 * limits.
 */
using UnityEngine;

public class PanelR6UnlockSafe : PanelMiniGameBase {
	public UITexture areaSafe;
	public UISprite pointer;
	public UISprite limitLow;
	public UISprite limitHigh;

	public int speed;

	private R6UnlockSafe minigame;
	private int difficulty;
	private float percent;
	private float offsetDegree;
	private float degrees;

	public float lowLimit;
	public float highLimit;

	public float posPointer;
	public float realPosPointer;


	#region Unity lifecycle
	void Update () {
		if(!GameManager.Instance.gameRuning){
			return;
		}
		float movMod = Time.deltaTime * speed;
		MoveLock(movMod);
	}
	#endregion

	private void MoveLock(float mov){
		// posPointer only decreases. realPosPointer folds it into 0–360: C# % keeps the sign, so
		// -370 becomes 360 + (-10) = 350.
		posPointer -= mov;
		if(posPointer < 0){
			realPosPointer = 360 + (posPointer % 360);
		}else{
			realPosPointer = posPointer % 360;
		}

		pointer.transform.localEulerAngles = new Vector3(0f, 0f, realPosPointer);

		// The arc and both limits turn the opposite way 10% faster, so the angle separating them
		// from the pointer changes at 2.1 × mov.
		areaSafe.transform.localEulerAngles += new Vector3(0f, 0f, mov * 1.1f);
		lowLimit += mov * 1.1f;
		lowLimit = lowLimit % 360;
		highLimit += mov * 1.1f;
		highLimit = highLimit % 360;
		limitLow.transform.localEulerAngles = new Vector3(0f, 0f, lowLimit);
		limitHigh.transform.localEulerAngles = new Vector3(0f, 0f, highLimit);


	}

	public void SetupUnlock(int degrees, int difficulty, R6UnlockSafe minigame){
		this.minigame = minigame;
		this.difficulty = difficulty;
		this.degrees = degrees;

		pointer.transform.localEulerAngles = new Vector3(0f, 0f, 360f);

		// The arc is a fraction of the full circle: 72°, 54°, 36°, 21.6° or 10.8°. Any other
		// difficulty keeps the previous percent.
		switch(difficulty){
			case 1:
				this.percent = 0.2f;
				break;
			case 2:
				this.percent = 0.15f;
				break;
			case 3:
				this.percent = 0.1f;
				break;
			case 4:
				this.percent = 0.06f;
				break;
			case 5:
				this.percent = 0.03f;
                break;
            default:
                break;
		}

		this.offsetDegree = (-360 * this.percent / 2);

		// The limits are the arc plus a 3° margin on each side. With degrees 90 and difficulty 3,
		// that gives 90 - 18 - 3 = 69 and 90 + 18 + 3 = 111.
		lowLimit = (degrees - (360 * this.percent / 2)) - 3;
		highLimit = (degrees + (360 * this.percent / 2)) + 3;

		areaSafe.fillAmount = this.percent;
		// Rotating by minus half the arc centres the filled area on degrees.
		areaSafe.transform.localEulerAngles = new Vector3(0f, 0f, degrees + this.offsetDegree);
	}

	public bool CheckUnlock(){

		// `&&` binds tighter than `||`, and `|` tighter than `&&`. The first case is a window that
		// does not cross 0. The second is a wrapped window, for example low 350 and high 20, where
		// 5 or 355 passes.
		if(lowLimit < highLimit && realPosPointer >= lowLimit && realPosPointer <= highLimit || lowLimit > highLimit && realPosPointer >= lowLimit | realPosPointer <= highLimit){
			return true;
		}
		return false;

	}

	public void WinOverlay(){
		// Plays the Spine "Win" animation once on track 0. LoseOverlay plays "Loose" the same way.
		this.minigame.skeOverlay.state.SetAnimation(0, "Win", false);
	}

	public void LoseOverlay(){
		this.minigame.skeOverlay.state.SetAnimation(0, "Loose", false);
	}

}
