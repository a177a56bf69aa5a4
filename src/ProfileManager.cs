/*
 * Runs the profile screen. Setup writes the player director's stats into labels, most of them
 * prefixed with a localized caption. It then applies the saved avatar and closes the avatar
 * picker. OpenAvatars sets up every AvatarItem and then repositions and resets the scroll list
 * over the next frames. Whenever the change-avatar event fires, the avatar sprite is reloaded from
 * PlayerPrefs and the picker closes. OpenLeaderboards shows the game-service leaderboards when
 * connected and otherwise only starts a connection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnionAssets.FLE;
using SA.Common.Pattern;


public class ProfileManager : MonoBehaviour {

	public UISprite avatar;
	public UILabel labMaxLevelEasy;
	public UILabel labMaxLevelMedium;
	public UILabel labMaxLevelHard;
	public UILabel labMinigamesUnlocked;	
	public UILabel labHappiness;
	public UILabel labGamesPlayed;
	public UILabel labGems;
	public UILabel labMaxStreak;	
	public UILabel labAvatars;
	public UILabel labItems;
	public UILabel labAccesories;
	public UILabel labScenes;
	public UILabel labParties;

	public GameObject avatars;
	public UITable tableAvatars;
	public UIScrollView scrollAvatars;
	public List<AvatarItem> listAvatars;

	public GameObject buttonLeaderboards;

	/// <summary>
	/// Subscribed in Start and removed in OnDestroy, so the handler also runs while the object is
	/// inactive.
	/// </summary>
	private void Start(){
		EventsManager.OnChangeAvatar += ChangeAvatar;
	}

	private void OnDestroy(){
		EventsManager.OnChangeAvatar -= ChangeAvatar;
	}

	private void ChangeAvatar(){
		// Falls back to the "NullAvatar" sprite name when no avatar has been saved.
		avatar.spriteName = PlayerPrefs.GetString("AVATAR_SELECTED", "NullAvatar");
		CloseAvatars();
	}

	/// <summary>
	/// Spreads the work over frames: the table repositions one frame after opening, and the scroll
	/// position resets one frame later.
	/// </summary>
	private IEnumerator ResetScroll(){
		yield return null;
		tableAvatars.repositionNow = true;
		yield return null;
		scrollAvatars.ResetPosition();
	}

	public void Setup(){
		labMaxLevelEasy.text = GameManager.Instance.playerDirector.maxLevelEasy.ToString();
		labMaxLevelMedium.text = GameManager.Instance.playerDirector.maxLevelMedium.ToString();
		labMaxLevelHard.text = GameManager.Instance.playerDirector.maxLevelHard.ToString();

		// The max-level labels show bare numbers, while these labels combine caption, ": " and
		// value, e.g. caption + ": " + 12.
		labMinigamesUnlocked.text = SmartLocalization.LanguageManager.Instance.GetTextValue("MProfile_MinigamesUnlocked") + ": " + GameManager.Instance.playerDirector.minigamesUnlocked;

		labHappiness.text = SmartLocalization.LanguageManager.Instance.GetTextValue("MProfile_HappinessCollected") + ": " +GameManager.Instance.playerDirector.totalHappinessEarned;

		labGamesPlayed.text =  SmartLocalization.LanguageManager.Instance.GetTextValue("MProfile_MinigamesPlayed") + ": " + GameManager.Instance.playerDirector.minigamesPlayed;

		labGems.text =  SmartLocalization.LanguageManager.Instance.GetTextValue("MProfile_GemsUsed") + ": " +GameManager.Instance.playerDirector.totalGemsSpent;

		labAvatars.text = SmartLocalization.LanguageManager.Instance.GetTextValue("MProfile_AvatarsUnlocked") + ": " + GameManager.Instance.playerDirector.avatarsUnlocked;

		labItems.text = SmartLocalization.LanguageManager.Instance.GetTextValue("MProfile_ItemsUnlocked") + ": " + GameManager.Instance.playerDirector.itemsUnlocked;

		labAccesories.text = SmartLocalization.LanguageManager.Instance.GetTextValue("MProfile_AccessoriesUnlocked") + ": " + GameManager.Instance.playerDirector.accesoriesUnlocked;

		labParties.text = SmartLocalization.LanguageManager.Instance.GetTextValue("MProfile_PartiesPlayed") + ": " +GameManager.Instance.playerDirector.partysCompleted;



		// Reuses the event handler to apply the saved avatar; the handler already closes the
		// picker.
		ChangeAvatar();
		avatars.SetActive(false);

	}

	public void OpenAvatars(){
		avatars.SetActive(true);

		foreach (AvatarItem item in listAvatars){
			item.Setup();
		}

		StartCoroutine(ResetScroll());
	}

	public void CloseAvatars(){
		avatars.SetActive(false);
	}

	/// <summary>
	/// When not connected, this call only starts a connection and does not show the leaderboards.
	/// </summary>
	public void OpenLeaderboards(){
		if (GameManager.Instance.isCenterConnected){
			AnaliticsManager.LeaderboardsButton();
			UM_GameServiceManager.Instance.ShowLeaderBoardsUI();
		} else {
			UM_GameServiceManager.Instance.Connect();
		}
	}
}
