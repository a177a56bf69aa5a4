/*
 * Runs the end-of-party screen. Setup places each ranked player into a slot, hides the buttons and
 * starts the ShowPlayers coroutine. ShowPlayers reveals the slots one after another, then shows
 * the home and video buttons. ShowVideo and HandleShowResult form a subscribe, show, unsubscribe
 * cycle for one rewarded ad. That cycle is guarded by isWaitingAds, which Setup clears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SmartLocalization;

public class PanelMultiEndParty : MonoBehaviour {
	public UIPanel panel;
	public UIRoot mRoot;

	[Header("POSITION MULTI")]
	public List<PlayerEndParty> listPlayers;
	public UICenterOnChild centerOn;
	public UIGrid grid;

	public GameObject buttonHome;
	public GameObject buttonVideo;
	public GameObject buttonVideoOverlay;

	public RewardStandard reward;

	/// <summary>
	/// Counts the slots still to reveal. Setup sets it, and ShowPlayers counts it down to zero.
	/// </summary>
	private int totalPlayers;
	public void Setup(){

		AnaliticsManager.PartyFinished(GameManager.Instance.menuDirector.panelMultiplayer.idLongParty, GameManager.Instance.multiGameDirector.listProfilesPlayers.Count);

		// Each grid cell becomes one screen wide in UIRoot units, so centering on a child shows
		// one player at a time.
		grid.cellWidth = NGUITools.screenSize.x * mRoot.pixelSizeAdjustment;
		// listPlayers needs at least as many entries as there are ranked players.
		int id = GameManager.Instance.multiGameDirector.panelMultiGameScene.panelMultiInfoRound.listRankingRealPlayers.Count - 1;
		totalPlayers = id + 1;

		int pos = 1;
		// The ranking is walked from first place down while filling slots from the last index
		// down. With 3 players, first place goes to slot 2, second to slot 1 and third to slot 0.
		foreach(RankingPlayer rp in GameManager.Instance.multiGameDirector.panelMultiGameScene.panelMultiInfoRound.listRankingRealPlayers){
			listPlayers[id].Setup(GameManager.Instance.multiGameDirector.listProfilesPlayers[rp.idProfile], pos);
			pos++;
			id--;
		}

		isWaitingAds = false;
		buttonHome.SetActive(false);
		buttonVideo.SetActive(false);


		// The buttons stay hidden until this coroutine finishes.
		StartCoroutine(ShowPlayers());

	}

	/// <summary>
	/// Reveals the slots from index 0 upward, so last place appears first and the winner last. Each
	/// slot takes 1 + 0.3 + 1.8 = 3.1 s.
	/// </summary>
	private IEnumerator ShowPlayers(){
		int id = 0;
		while(totalPlayers > 0){
			centerOn.CenterOn(listPlayers[id].transform);
			listPlayers[id].ShowChar();

			yield return new WaitForSeconds(1);
			// True only for the final slot, which Setup filled with the winner.
			if(totalPlayers == 1){
				AudioManager.Instance.musicController.PMStingerGift();
			}
			listPlayers[id].ShowPosition();
			yield return new WaitForSeconds(0.3f);
			listPlayers[id].ShowName();
			yield return new WaitForSeconds(1.8f);

			id++;
			totalPlayers--;
		}
		ActiveBottonHome();
	}

	private void ActiveBottonHome(){
		buttonHome.SetActive(true);
		buttonVideo.SetActive(true);
		iTween.PunchScale(buttonHome, Vector3.one * 0.8f, 0.8f);	
		iTween.PunchScale(buttonVideo, Vector3.one * 0.8f, 0.8f);	
		// The overlay covers the video button whenever no rewarded video is loaded.
		buttonVideoOverlay.SetActive(!AdsManager.instance.isRewardedVideoLoaded());
	}

	#region Video Result
	private void HandleShowResult(AdsManager.ResponseVideoRewards result){
		Debug.Log("HANDLE MULTIPARTY " + result);

		// Unsubscribes first, so each ShowVideo subscription handles exactly one result.
		EventsManager.OnVideoRewarded -= HandleShowResult;
		switch(result){
			case AdsManager.ResponseVideoRewards.Rewarded:
				// rand ranges over 0–99. Values 0–80 give coins (81%), 81–94 give gems (14%), and
				// 95–99 give both (5%).
				int rand = UnityEngine.Random.Range(0, 100);
				int price = GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.mainScreen.buttonBuyItem.itemCost;
				// Coins are a random 20–50% of the shop item's cost, rounded. A cost of 100 gives
				// 20 to 50.
				price = Mathf.RoundToInt(UnityEngine.Random.Range(price * .2f , price * .5f));

				if(rand <= 80){
					StartCoroutine(reward.ShowReward(RewardStandard.RewardType.Coins, price));
				}else if(rand < 95){
					StartCoroutine(reward.ShowReward(RewardStandard.RewardType.Gems, 0, 3));
				}else{
					StartCoroutine(reward.ShowReward(RewardStandard.RewardType.CoinsGems, price, 3));
				}

				// After a reward, isWaitingAds stays true, so ShowVideo ignores further taps until
				// the next Setup.
				buttonVideoOverlay.SetActive(true);
				break;
			case AdsManager.ResponseVideoRewards.Failed:
				Debug.LogError ("The ad failed to be shown.");
				isWaitingAds = false;
				break;
			case AdsManager.ResponseVideoRewards.Closed:
				Debug.LogError ("The ad failed to be close.");
				isWaitingAds = false;
				break;
		}
	}
	#endregion
	#region HOME BUTTONS


	/// <summary>
	/// Counts the finished party, then switches music, resets the main-menu buttons, sends the
	/// multiplayer director home and raises the go-home event.
	/// </summary>
	private void _GoHome(){
		GameManager.Instance.playerDirector.partysCompleted++;

		AudioManager.Instance.musicController.PMGameOver(true, 3f);
		GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.mainScreen.ForceResetButtons();
		GameManager.Instance.multiGameDirector.GoHome();
		EventsManager.CastGoHome();
	}

	public void GoHome(){
		AudioManager.Instance.soundController.PsUiTouch();
		_GoHome();
	}
	#endregion

	/// <summary>
	/// Blocks a second ad request while one is pending. HandleShowResult clears it only on Failed
	/// or Closed.
	/// </summary>
	private bool isWaitingAds = false;

	#region ShowVideo
	public void ShowVideo(){
		Debug.Log(isWaitingAds);
		if(!isWaitingAds){
			AudioManager.Instance.soundController.PsUiTouch();
			if(AdsManager.instance.isRewardedVideoLoaded()){
				isWaitingAds = true;
				// Subscribes before showing, so a result raised during showRewardBasedVideo is
				// still caught.
				EventsManager.OnVideoRewarded += HandleShowResult;
				AdsManager.instance.showRewardBasedVideo ();
			}else{
				GameManager.Instance.menuDirector.ShowMessage(LanguageManager.Instance.GetTextValue("MMain_NoVideos1"));
			}
		}
	}
	#endregion
}
