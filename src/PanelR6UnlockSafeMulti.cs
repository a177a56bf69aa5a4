/*
 * Runs the two-player safe round, where both players must tap while the current lock is open.
 * CreateNewLock slides a fresh lock in and enables tapping. Each player's tap records whether
 * CheckUnlock passed. Once both have tapped, CheckCorrect scores the lock, updates the three check
 * rows and either calls FinishWin after three successes or sends the lock out and creates the next
 * one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class PanelR6UnlockSafeMulti : PanelMiniGameBase {
	public R6LockMulti lockPrefab;

	public List<UISprite> listCheck1;
	public List<UISprite> listCheck2;
	public List<UISprite> listCheck3;

	public R6LockMulti currentLock;

	/// <summary>
	/// Multiplies after every successful lock and is never reset here. Speed 100 with factor 1.2
	/// gives 144 after two successes.
	/// </summary>
	public float currentFactor = 1;
	public float speed;

	private R6UnlockSafeMulti minigame;
	private int difficulty;

	private bool canTap;
	private bool p1Tap;
	private bool p1TapCorrect;
	private bool p2Tap;
	private bool p2TapCorrect;

	private int numSuccess;

	private CheckState checkLock1;
	private CheckState checkLock2;
	private CheckState checkLock3;

	/// <summary>
	/// The displayed state of one check row. SetupCheck maps each state to a sprite name.
	/// </summary>
	private enum CheckState{
		None,
		Correct,
		Error
	}

	#region Check
	private void SetupCheck(List<UISprite> list, CheckState state){
		foreach(UISprite s in list){
			if(state == CheckState.None){
				s.spriteName = "R6CheckBack";
			}else if(state == CheckState.Correct){
				s.spriteName = "R6Check";
			}else if(state == CheckState.Error){
				s.spriteName = "R6CheckBad";
			}
		}
	}

	private void SetupChecks(){
		SetupCheck(listCheck1, checkLock1);
		SetupCheck(listCheck2, checkLock2);
		SetupCheck(listCheck3, checkLock3);
	}
	#endregion

	#region Logic
	private IEnumerator CreateNewLock(float waitTime, bool success){
		yield return new WaitForSeconds(waitTime);

		// Each lock is a new instance parented to this panel, starting at x = 1300 and sliding to
		// x = 0 after a 0.6 s delay.
		currentLock = Instantiate(lockPrefab) as R6LockMulti;
		currentLock.transform.parent = this.transform;
		currentLock.transform.localScale = Vector3.one;

		currentLock.transform.localPosition = new Vector3(1300, 0, 0);
		currentLock.SetupLock(this.difficulty, this);

		// Only the first lock is created with success false. Later locks speed up only when the
		// previous lock succeeded.
		if(success){
			currentFactor *= currentLock.factor;
		}

		currentLock.speed = speed * currentFactor;

		iTween.MoveTo(currentLock.gameObject, iTween.Hash(	"x", 0, "time", 0.8f, "islocal", true, 
															"easetype", iTween.EaseType.easeOutBack, "delay", 0.6f));

		// Tapping opens 1 s after the slide is scheduled.
		yield return new WaitForSeconds(1);
		this.canTap = true;
		currentLock.ActiveLock(true);
	}

	/// <summary>
	/// Resets the tap flags and the success count and marks all three rows as None. It then spawns
	/// the first lock with no wait.
	/// </summary>
	public void SetupUnlock(int difficulty, R6UnlockSafeMulti minigame){
		this.minigame = minigame;
		this.difficulty = difficulty;
		this.numSuccess = 0;
		this.canTap = false;

		p1Tap = false;
		p2Tap = false;
		p1TapCorrect = false;
		p2TapCorrect = false;
		checkLock1 = CheckState.None;
		checkLock2 = CheckState.None;
		checkLock3 = CheckState.None;
		SetupChecks();

		StartCoroutine(this.CreateNewLock(0, false));
	}

	public void OnPushP1(){
		// Each player gets one tap per lock, and the result is sampled at the moment of the tap.
		if(this.canTap && !p1Tap){
			AudioManager.Instance.soundController.PsTouch();
			p1Tap = true;
			p1TapCorrect = currentLock.CheckUnlock();
			Debug.Log("RES P1: " + p1TapCorrect);

			currentLock.check1Time = true;
			CheckLock();
		}
	}

	public void OnPushP2(){
		if(this.canTap && !p2Tap){
			AudioManager.Instance.soundController.PsTouch();
			p2Tap = true;
			p2TapCorrect = currentLock.CheckUnlock();
			Debug.Log("RES P2: " + p2TapCorrect);

			currentLock.check1Time = true;
			CheckLock();
		}
	}

	/// <summary>
	/// A lock counts only when both taps were correct. The first, second and third success fill
	/// rows 1, 2 and 3.
	/// </summary>
	public void CheckCorrect(){
		if(p1TapCorrect && p2TapCorrect){
			numSuccess++;
			if(numSuccess == 1){
				checkLock1 = CheckState.Correct;
			}else if(numSuccess == 2){
				checkLock2 = CheckState.Correct;
			}else if(numSuccess == 3){
				checkLock3 = CheckState.Correct;
			}
			currentLock.WinOverlay();
		}else{
			currentLock.LoseOverlay();
		}

		SetupChecks();

		if(numSuccess == 3){
			minigame.FinishWin();
		}else{
			// The old lock leaves after 1 s while the new one is created after 1 s. Until then
			// currentLock still points at the old lock, which is what the resets below act on.
			iTween.MoveTo(currentLock.gameObject, iTween.Hash(	"x", -1300, "time", 0.8f, "islocal", true, 
															"easetype", iTween.EaseType.easeInBack, "delay", 1));

			StartCoroutine(this.CreateNewLock(1, p1TapCorrect && p2TapCorrect));
		}

		// Clearing the flags and tapping lets the next lock accept one fresh tap from each player.
		p1Tap = false;
		p2Tap = false;
		p1TapCorrect = false;
		p2TapCorrect = false;

		currentLock.check1Time = false;
		this.canTap = false;
		currentLock.ActiveLock(false);

	}

	public void CheckLock(){
		if(p1Tap && p2Tap){
			CheckCorrect();
		}
	}

	#endregion
}
