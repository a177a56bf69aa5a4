/*
 * Offers one random reward the player does not own yet and sells it on click. The reward is a
 * locked minigame, a character head or accessory, or the next level of a stage item. Start builds
 * the candidate list for the category saved in PlayerPrefs, LoadElement picks one at random, and
 * Setup prices it from the number of gifts already opened. When a category has no candidates,
 * LoadNextElement moves on to another category, saves it and retries until loadNextCounter reaches
 * 4, after which the button shows its fully unlocked look. OnClick pays with a free gift or with
 * happiness, writes the unlock to PlayerPrefs, then loads the next reward and reprices.
 */
using UnityEngine;
using System.Collections.Generic;
using SmartLocalization;

public class ButtonBuyItem : MonoBehaviour {
	public enum TypeButton{Minigames, Accesories, Items, Outfit }
	/// <summary>
	/// Describes one reward, and the meaning of each ID depends on typeItem. For a minigame, IDMain
	/// is the character id, IDType is the mode string and IDItem is the analytics id. For an
	/// accessory, IDMain is the character index, IDType is "H" or "A" and IDItem is a 1-based
	/// number. For an item, IDMain is the stage index, IDType is the target level and IDItem is a
	/// 1-based item number.
	/// </summary>
	public class ElementReward{
		public TypeButton typeItem;
		public int IDMain;
		public string IDType;
		public string IDItem;
	}
	public GameObject fullUnlocked, buyItems;
	public RewardItem rewardItem;
	public int currentNumGift;
	public int itemCost;
	public Color colorON, colorOFF;
	public UITexture iconMain;
	public UISprite background;
	public UILabel labCoin;
	public UISprite sprCoin;
	public UILabel labFree;
	public UITexture sprIcon;
	public Texture2D iconNormal, iconFull;
	/// <summary>
	/// Counts category switches in LoadNextElement, and at 4 the button counts as fully unlocked
	/// and ignores clicks. Start sets it to 1, which allows three switches; a purchase resets it to
	/// 0, which allows four.
	/// </summary>
	public int loadNextCounter;
	public TweenScale tweenScale;

	private bool hasNoMinigame;
	private bool hasNoAccesory;

	private ElementReward currentElement;
	private TypeButton currentTypeButton;
	private string lastTypeMinigame;
	private List<MiniGameBase> listMinigamesSingle;
	private List<MiniGameBase> listMinigamesMulti;
	private List<ElementReward> listAccReward;
	private List<ElementReward> listItemReward;
	private MiniGameBase minigame;

	/// <summary>
	/// LoadList must run before LoadElement, which picks from the lists it builds, and Setup runs
	/// last to price and colour the chosen reward.
	/// </summary>
	void Start () {
		rewardItem.Hide ();
		loadNextCounter = 1;
		fullUnlocked.SetActive (false);
		buyItems.SetActive (true);
		sprIcon.mainTexture = iconNormal;
		LoadList ();
		LoadElement ();
		Setup ();
	}

	private void LoadList(){
		// The saved category is stored as the enum's int value, so a missing key gives 0, which is
		// Minigames.
		currentTypeButton = (TypeButton)PlayerPrefs.GetInt ("LAST_TYPEBUTTON_BUY", 0);

		if (currentTypeButton == TypeButton.Minigames) {
			lastTypeMinigame = PlayerPrefs.GetString ("LAST_TYPE_MINIGAME_BUYMINIGAME", "SP");
			listMinigamesSingle = new List<MiniGameBase> ();
			for (int i = 0; i < GameManager.Instance.gameDirector.listMiniGames.Count; i++) {
				if (GameManager.Instance.gameDirector.listMiniGames [i].isUnlocked == false)
					listMinigamesSingle.Add (GameManager.Instance.gameDirector.listMiniGames [i]);
			}
			// Locked versus and coop minigames share one list, so any mode other than "SP" draws
			// from this same pool.
			listMinigamesMulti = new List<MiniGameBase> ();
			for (int i = 0; i < GameManager.Instance.multiGameDirector.listMiniGamesVersus.Count; i++) {
				if (GameManager.Instance.multiGameDirector.listMiniGamesVersus [i].isUnlocked == false)
					listMinigamesMulti.Add (GameManager.Instance.multiGameDirector.listMiniGamesVersus [i]);
			}
			for (int i = 0; i < GameManager.Instance.multiGameDirector.listMiniGamesCoop.Count; i++) {
				if (GameManager.Instance.multiGameDirector.listMiniGamesCoop [i].isUnlocked == false)
					listMinigamesMulti.Add (GameManager.Instance.multiGameDirector.listMiniGamesCoop [i]);
			}
		} else if (currentTypeButton == TypeButton.Accesories) {
		listAccReward = new List<ElementReward> ();
		for (int i = 0; i < GameManager.Instance.characterDirector.listCharacters.Count; i++) {
			// Heads and accessories are numbered from 1 to the amount inclusive; for example,
			// character 2 head 3 is checked under "ITEM_UNLOCKED_2_H_3".
			for (int j = 1; j <= GameManager.Instance.characterDirector.listCharacters[i].amountHeads; j++) {
				bool tempB = PlayerPrefsX.GetBool ("ITEM_UNLOCKED_" + i + "_H_" + j);
				if (tempB == false) {
					// No lo tiene
					ElementReward tempEl = new ElementReward ();
					tempEl.typeItem = currentTypeButton;
					tempEl.IDMain = i;
					tempEl.IDType = "H";
					tempEl.IDItem = j.ToString ();
					listAccReward.Add (tempEl);
				}
			}
			for (int j = 1; j <= GameManager.Instance.characterDirector.listCharacters[i].amountAccesories; j++) {
				bool tempB = PlayerPrefsX.GetBool ("ITEM_UNLOCKED_" + i + "_A_" + j);
				if (tempB == false) {
					// No lo tiene
					ElementReward tempEl = new ElementReward ();
					tempEl.typeItem = currentTypeButton;
					tempEl.IDMain = i;
					tempEl.IDType = "A";
					tempEl.IDItem = j.ToString ();
					listAccReward.Add (tempEl);
				}
			}
		}
		// ITEMS POP
		} else if (currentTypeButton == TypeButton.Items) {
			listItemReward = new List<ElementReward> ();
			// Stays 0, so only keys for stage index 0 are read and stored in IDMain.
			int tempMax = 0;
			// try to find level 1
			for (int i = 1; i <= 3; i++) {
				for (int j = 1; j <= GameManager.Instance.stageDirector.currentStage.listItems.Count; j++) {
					int tempLevel = PlayerPrefs.GetInt ("ITEM_STAGE_" + tempMax + "_" + j + "_LEVEL", 0);
					if(tempLevel < i){
						ElementReward tempEl = new ElementReward ();
						tempEl.typeItem = TypeButton.Items;
						tempEl.IDMain = tempMax;
						tempEl.IDType = i.ToString();
						tempEl.IDItem = j.ToString ();
						listItemReward.Add (tempEl);
					}
				}
				// Stops at the first level that has candidates, so items are never offered above
				// the lowest missing level.
				if (listItemReward.Count > 0)
					break;
			}
		}
	}

	private void LoadElement(){
		// Load first element!!
		currentElement = new ElementReward ();
		currentElement.typeItem = currentTypeButton;
		if (currentTypeButton == TypeButton.Minigames) {
			currentElement.IDType = lastTypeMinigame;
			// "SP" picks from single-player minigames and any other mode picks from the multi
			// pool; if the chosen pool is empty, it falls through to the next category.
			if(lastTypeMinigame == "SP" && listMinigamesSingle.Count > 0){
				minigame =  listMinigamesSingle [Random.Range (0, listMinigamesSingle.Count)];
				currentElement.IDMain = minigame.idCharacter;
				currentElement.IDItem = minigame.idAnalitics;
			}else if(lastTypeMinigame != "SP" && listMinigamesMulti.Count > 0){
				minigame =  listMinigamesMulti [Random.Range (0, listMinigamesMulti.Count)];
				currentElement.IDMain = minigame.idCharacter;
				currentElement.IDItem = minigame.idAnalitics;
			}else{
				LoadNextElement ();
			}
		} else if (currentTypeButton == TypeButton.Accesories) {
			// Until the accessory tutorial is finished, the offer is always head 2 of character 0,
			// whether or not it is already owned.
			if(!GameManager.Instance.tutorialDirector.isFinishedAcc){
				currentElement = new ElementReward ();
				currentElement.IDMain = 0;
				currentElement.IDType = "H";
				currentElement.IDItem = "2";
				currentElement.typeItem = TypeButton.Accesories;
			}else if (listAccReward.Count > 0) {
				currentElement = listAccReward [Random.Range (0, listAccReward.Count)];
			}else{
				LoadNextElement();
			}
		} else if (currentTypeButton == TypeButton.Items) {
			if (listItemReward.Count > 0) {
				currentElement = listItemReward [Random.Range (0, listItemReward.Count)];
			}else{
				LoadNextElement();
			}
		}
	}

	private void LoadNextElement(){
		// From a single-player minigame the rotation goes to Accessories, then to a minigame in
		// the next mode (SP becomes VS), then to Items, then back to "SP" minigames. Each switch
		// reloads the lists and may recurse here again.
		if (loadNextCounter < 4) {
			if (currentTypeButton == TypeButton.Minigames && lastTypeMinigame == "SP") {
				currentTypeButton = TypeButton.Accesories;
			} else if (currentTypeButton == TypeButton.Minigames && lastTypeMinigame != "SP") {
				currentTypeButton = TypeButton.Items;
			} else if (currentTypeButton == TypeButton.Accesories) {
				currentTypeButton = TypeButton.Minigames;
				if (lastTypeMinigame == "VS") {
					lastTypeMinigame = "CP";
				} else if (lastTypeMinigame == "CP") {
					lastTypeMinigame = "SP";
				} else if (lastTypeMinigame == "SP") {
					lastTypeMinigame = "VS";
				}
			} else if (currentTypeButton == TypeButton.Items) {
				currentTypeButton = TypeButton.Minigames;
				lastTypeMinigame = "SP";
			}
			// Saves the new category and mode so the next session starts from them.
			PlayerPrefs.SetInt ("LAST_TYPEBUTTON_BUY",(int) currentTypeButton);
			if (currentTypeButton == TypeButton.Minigames)
				PlayerPrefs.SetString ("LAST_TYPE_MINIGAME_BUYMINIGAME", lastTypeMinigame);
			loadNextCounter++;
			LoadList ();
			LoadElement ();
		} else {
			// The counter ran out, so the button switches to its full-unlock look; OnClick then
			// ignores presses because the counter is no longer below 4.
			fullUnlocked.SetActive (true);
			buyItems.SetActive (false);
			sprIcon.mainTexture = iconFull;
			iconMain.color = colorON;
			background.color = colorON;
		}
	}

	public void Setup(){
		// The price grows with the number of gifts opened, which is read back from PlayerPrefs so
		// it includes the increment OnClick has just saved.
		currentNumGift = PlayerPrefs.GetInt ("NUM_ITEM_GIFT_OPEN", 0);
		itemCost = BalanceManager.CalculateGiftItemCost (currentNumGift);

		labCoin.text = itemCost.ToString ();
		// While free gifts remain, the coin price is hidden and the free label is shown instead.
		labCoin.gameObject.SetActive (GameManager.Instance.playerDirector.freeGifts == 0);
		sprCoin.gameObject.SetActive (GameManager.Instance.playerDirector.freeGifts == 0);
		labFree.gameObject.SetActive (GameManager.Instance.playerDirector.freeGifts > 0);
		// Si no puedo comprar el item, cambiar el color del item
		if (GameManager.Instance.playerDirector.freeGifts > 0 || GameManager.Instance.playerDirector.happiness >= itemCost) {
			iconMain.color = colorON;
			background.color = colorON;
			tweenScale.enabled = true;
		} else {
			iconMain.color = colorOFF;
			background.color = colorOFF;
			tweenScale.enabled = false;
			// Resets the scale because stopping the tween can leave the button part-way through a
			// scale.
			transform.localScale = Vector3.one;
		}
	}

	public void OnClick(){
		if (loadNextCounter < 4) {
			if (GameManager.Instance.playerDirector.freeGifts > 0 || GameManager.Instance.playerDirector.happiness >= itemCost) {
				// Resetting the counter lets the LoadNextElement call below switch category up to
				// four times when looking for the next reward.
				loadNextCounter = 0;
				rewardItem.ShowCard (currentElement);
				// A free gift is used before any happiness, so happiness is only spent when
				// freeGifts is 0.
				if (GameManager.Instance.playerDirector.freeGifts > 0) {
					GameManager.Instance.playerDirector.freeGifts--;
				} else {
					GameManager.Instance.playerDirector.happiness -= itemCost;
					GameManager.Instance.playerDirector.totalHappinessSpent += itemCost;
					EventsManager.CastChangePlayerStats ();
					GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.OnPunchHappiness ();
				}
				if (currentElement.typeItem == TypeButton.Minigames) {
					GameManager.Instance.playerDirector.minigamesUnlocked++;
					// IDMain 0, 1 and 2 each add to their own per-character counter; any other
					// value only raises the total.
					if (currentElement.IDMain == 0) {
						GameManager.Instance.playerDirector.ramMinigames++;
					} else if (currentElement.IDMain == 1) {
						GameManager.Instance.playerDirector.bitMinigames++;
					} else if (currentElement.IDMain == 2) {
						GameManager.Instance.playerDirector.lightMinigames++;
					}
					EventsManager.CastChangePlayerStats ();
					// Unlocks the minigame held in the field, which is set only when LoadElement
					// picked from a minigame list.
					minigame.Unlock ();
					AnaliticsManager.MinigameBought (minigame.idAnalitics, lastTypeMinigame, GameManager.Instance.playerDirector.totalHappinessSpent);

					GameManager.Instance.menuDirector.panelProfile.achievementsManager.CheckAnyAchievementsClaimWithSetup ();
				} else if (currentElement.typeItem == TypeButton.Accesories) {
					GameManager.Instance.playerDirector.accesoriesUnlocked++;
					EventsManager.CastChangePlayerStats ();
					// Uses the same key shape that LoadList checks, so this accessory is left out
					// of later lists.
					PlayerPrefsX.SetBool ("ITEM_UNLOCKED_" + currentElement.IDMain +"_"+ currentElement.IDType +"_" + currentElement.IDItem, true);
					AnaliticsManager.AccessoryBought (currentElement.IDMain + currentElement.IDType + currentElement.IDItem, GameManager.Instance.playerDirector.totalHappinessSpent);

					GameManager.Instance.menuDirector.panelProfile.achievementsManager.CheckAnyAchievementsClaimWithSetup ();
				} else if (currentElement.typeItem == TypeButton.Items) {
					GameManager.Instance.playerDirector.itemsUnlocked++;
					GameManager.Instance.playerDirector.beachItems++;
					EventsManager.CastChangePlayerStats ();
					PlayerPrefsX.SetBool ("STAGE_ALERT", true);
					EventsManager.CastActiveStageAlert ();
					// Saves the target level from IDType, so LoadList's "level below i" check no
					// longer matches this item at that level.
					PlayerPrefs.SetInt ("ITEM_STAGE_" + currentElement.IDMain + "_" + currentElement.IDItem + "_LEVEL", int.Parse(currentElement.IDType));
					if (currentElement.IDType == "1") {
						// A newly placed item's start time is set one hour back, and its
						// notification is scheduled for maxHoursToFull minus that hour.
						System.DateTime tempDate = System.DateTime.Now.AddHours (-1);
						PlayerPrefs.SetString ("ITEM_STAGE_" + currentElement.IDMain + "_" + currentElement.IDItem + "_INITTIME", tempDate.Ticks.ToString ());
						GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.stageScreen.SetItemNotification (BalanceManager.maxHoursToFull - 1);
					}
					GameManager.Instance.stageDirector.currentStage.Setup ();
					AnaliticsManager.ItemBought (currentElement.IDMain + currentElement.IDType + currentElement.IDItem, GameManager.Instance.playerDirector.totalHappinessSpent);

					GameManager.Instance.menuDirector.panelProfile.achievementsManager.CheckAnyAchievementsClaimWithSetup ();
				}
				// Picks the next reward before the gift count is raised, and the count is saved
				// before Setup so that Setup's PlayerPrefs read prices the new reward.
				LoadNextElement ();
				currentNumGift++;
				PlayerPrefs.SetInt ("NUM_ITEM_GIFT_OPEN", currentNumGift);
				Setup ();
			}else{
				if (loadNextCounter < 4) {
					GameManager.Instance.menuDirector.ShowMessage (LanguageManager.Instance.GetTextValue ("MMain_NeedHappiness"));
					AudioManager.Instance.soundController.PsTouchReverse ();
				}
			}
		}
	}

	/// <summary>
	/// Grants item 4 of stage 0 at level 1 as a scripted purchase: it charges itemCost in
	/// happiness, whatever the free-gift count, and writes the same keys as OnClick.
	/// </summary>
	public void OnClickTutorial(bool showReward){
		GameManager.Instance.playerDirector.itemsUnlocked++;
		GameManager.Instance.playerDirector.beachItems++;
		EventsManager.CastChangePlayerStats ();
		GameManager.Instance.playerDirector.happiness -= itemCost;
		GameManager.Instance.playerDirector.totalHappinessSpent += itemCost;
		EventsManager.CastChangePlayerStats ();
		GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.OnPunchHappiness ();
		// Notificaciones ITEM
		PlayerPrefsX.SetBool ("STAGE_ALERT", true);
		EventsManager.CastActiveStageAlert ();

		ElementReward tempRE = new ElementReward ();
		tempRE.typeItem = TypeButton.Items;
		tempRE.IDMain = 0;
		tempRE.IDType = "1";
		tempRE.IDItem = "4";
		PlayerPrefs.SetInt ("ITEM_STAGE_" + tempRE.IDMain + "_" + tempRE.IDItem + "_LEVEL", int.Parse(tempRE.IDType));
		// The start time is set eight hours back, so the item has already been running for eight
		// hours.
		System.DateTime tempDate = System.DateTime.Now.AddHours (-8);
		PlayerPrefs.SetString ("ITEM_STAGE_" + tempRE.IDMain + "_" + tempRE.IDItem + "_INITTIME", tempDate.Ticks.ToString ());
		// Refreshes the stage item at list index 3 so it reads the level and time that were just
		// saved.
		GameManager.Instance.stageDirector.currentStage.listItems [3].Setup ();

		AnaliticsManager.ItemBought (tempRE.IDMain + tempRE.IDType + tempRE.IDItem, GameManager.Instance.playerDirector.totalHappinessSpent);

		currentNumGift++;
		PlayerPrefs.SetInt ("NUM_ITEM_GIFT_OPEN", currentNumGift);
		Setup ();
		// The caller decides whether the reward card is shown, but the item is granted either way.
		if (showReward) {
			rewardItem.ShowCard (tempRE);
		}
	}
}
