/*
 * Tracks happiness that a stage item builds up over real time and lets the player collect it.
 * Setup loads the level, stored amount and start time from PlayerPrefs keys built from iDScene and
 * iDItem, and hides level-0 items. Update then raises amountToCollect by whole elapsed hours, caps
 * it at maxAmount and saves it. A coin object appears once there is something to collect, and the
 * Happy animation shows the fill in quarter steps. OnClick pays the amount out, sometimes adds a
 * gem, and resets the stored amount and start time.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class ItemStage : MonoBehaviour {
	public int iDScene;
	public int iDItem;
	public int level;

	public TweenPosition tweenCoin;
	
	public Transform coinPosition;
	public GameObject currentHappyCollect;
	public GameObject currentHappyBackCollect;
	private bool hasCoinCollect {
		get{
			return (currentHappyCollect != null);
		}
	}

	public SkeletonAnimation skeExplosion;

	public int maxAmount;
	public int amountToCollect;

	private System.DateTime initTime;

	public SkeletonAnimation ske;

	private void Update(){
		if (level > 0 && amountToCollect < maxAmount){
			System.TimeSpan span = System.DateTime.Now - initTime;
			
			// Only whole hours count, and the amount is recomputed from initTime rather than added
			// to; e.g. 2.9 hours at level 3 gives 2 * 3 * numHappinessPerHour.
			if((int)span.TotalHours * level * BalanceManager.numHappinessPerHour > amountToCollect){
				amountToCollect = ((int)span.TotalHours * level * BalanceManager.numHappinessPerHour);	

				// Because maxAmount is level * numHappinessPerHour * maxHoursToFull, the cap is
				// reached after maxHoursToFull whole hours.
				if (amountToCollect > maxAmount){
					amountToCollect = maxAmount;
				}

				SetAnimationPercent(true);


				PlayerPrefs.SetInt("ITEM_STAGE_" + iDScene + "_" + iDItem + "_CURRENTHAPPYNESS", amountToCollect);

				// The first nonzero amount spawns the coin and plays a sound; later increases only
				// rescale the existing coin.
				if (!hasCoinCollect && amountToCollect > 0){
					CreateCoin();
					AudioManager.Instance.soundController.PsIncreasePoints(true);
				} else {
					SetScaleCoin();
				}
			}
		}
	}

	private void CreateCoin(){

		// Guarded so repeated calls never create a second coin.
		if (currentHappyCollect == null){
			currentHappyCollect = Instantiate(GameManager.Instance.stageDirector.coinStagePrefab, coinPosition, false) as GameObject;

			SetScaleCoin();

			tweenCoin.enabled = true ;
		}




	}

	private void SetAnimationPercent(bool setAnimation){
		// Maps the fill to a step from 0 to 4; e.g. 60 of 240 is 25 percent, giving Happy1, and a
		// full item gives Happy4. A zero maxAmount is forced to step 0 after the division.
		float percentage = ( (float) amountToCollect / maxAmount) * 100;
		int lvl = Mathf.FloorToInt( percentage / 25);

		if (maxAmount == 0){
			lvl = 0;
		}

		
		// Skips restarting when the matching animation is already playing, so the frequent calls
		// from Update do not reset the loop.
		if(setAnimation && !ske.state.GetCurrent(0).Animation.Name.Equals("Happy" + lvl)){
			ske.state.SetAnimation(0, "Happy" + lvl, true);
		}
	}

	private void SetScaleCoin(){
		// A full item scales the coin to 0.7 and brings up the back object; otherwise the coin
		// scales to 0.45 and the back object is hidden at zero scale.
		if (amountToCollect == maxAmount){
			iTween.ScaleTo(coinPosition.gameObject, Vector3.one * 0.7f, 0.4f);
			iTween.ScaleTo(currentHappyBackCollect.gameObject, Vector3.one * 0.4f, 0.4f);;
		} else {
			iTween.ScaleTo(coinPosition.gameObject, Vector3.one * 0.45f, 0.4f);
			currentHappyBackCollect.transform.localScale = Vector3.zero;
		}
	}

	private void OnEnable(){
		if (level > 0){
			StartCoroutine(SetSke());
		} 
	}

	/// <summary>
	/// Waits frame by frame until the skeleton exists, then applies the Lvl skin and the matching
	/// Happy animation.
	/// </summary>
	private IEnumerator SetSke(){
		while(ske.skeleton == null){
			yield return null;
		}
		
		ske.skeleton.SetSkin("Lvl" + level);
		SetAnimationPercent(true);
	}

	public void OnClick(){
		if (amountToCollect > 0){
			AudioManager.Instance.soundController.PsUiTouchB();
			AudioManager.Instance.soundController.PsHappiness();
			
			Destroy(currentHappyCollect);
			iTween.ScaleTo(currentHappyBackCollect.gameObject, Vector3.zero, 0.4f);

			GameManager.Instance.playerDirector.happiness += amountToCollect;
			GameManager.Instance.playerDirector.totalHappinessEarned += amountToCollect;

			skeExplosion.initialSkinName = "Lvl" + level ;

			// With integer arguments Random.Range excludes 100, so values 0 to 5 pass: 6 out of
			// 100, about a 6 percent chance of a bonus gem.
			if (Random.Range(0, 100) <= 5 ){
				skeExplosion.AnimationName = "Coins&Gems";
				GameManager.Instance.playerDirector.gems ++;
				GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.OnPunchGems();
			} else {
				skeExplosion.AnimationName = "Coins";
			}

			skeExplosion.Initialize(true);

			EventsManager.CastChangePlayerStats();

			GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.OnPunchHappiness();
		

			// The reported id is "0" + level + iDItem, e.g. level 2 and item 3 give "023". The
			// flag tells whether the item was full when collected.
			AnaliticsManager.HappinessCollected("0"+level + iDItem, amountToCollect == maxAmount);

			amountToCollect = 0;
			PlayerPrefs.SetInt("ITEM_STAGE_" + iDScene + "_" + iDItem + "_CURRENTHAPPYNESS", 0);

			// Resetting the start time restarts the hour count from now; the ticks are saved so
			// Setup can restore the time in a later session.
			initTime = System.DateTime.Now;
			PlayerPrefs.SetString("ITEM_STAGE_" + iDScene + "_" + iDItem + "_INITTIME", initTime.Ticks.ToString());

			SetAnimationPercent(true);



			GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.stageScreen.SetItemNotification(BalanceManager.maxHoursToFull);

			if (GameManager.Instance.tutorialDirector.isRunningFirst && GameManager.Instance.tutorialDirector.phase == TutorialDirector.TutorialPhase.Phase33){
				GameManager.Instance.tutorialDirector.NextPhase();
			}
		}
	}

	public void Setup(){
		AudioManager.Instance.soundController.PsIncreasePoints(true);


		// Level 0 hides the item and skips the rest of setup.
		level = PlayerPrefs.GetInt("ITEM_STAGE_" + iDScene + "_" + iDItem + "_LEVEL", 0);
		gameObject.SetActive(level > 0);


		if (level > 0){
			maxAmount = level * BalanceManager.numHappinessPerHour * BalanceManager.maxHoursToFull;

			amountToCollect = PlayerPrefs.GetInt("ITEM_STAGE_" + iDScene + "_" + iDItem + "_CURRENTHAPPYNESS", 0);

			// With no saved start time the current time is used and written back, so the first
			// Setup starts the clock.
			initTime = new System.DateTime(long.Parse(PlayerPrefs.GetString("ITEM_STAGE_" + iDScene + "_" + iDItem + "_INITTIME", System.DateTime.Now.Ticks.ToString())));
			PlayerPrefs.SetString("ITEM_STAGE_" + iDScene + "_" + iDItem + "_INITTIME", initTime.Ticks.ToString());

			// The back object starts hidden; SetScaleCoin shows it only when the item is full.
			currentHappyBackCollect.transform.localScale = Vector3.zero;

			if (amountToCollect > 0){
				CreateCoin();
			}

		}
	}

}
