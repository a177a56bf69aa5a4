/*
 * Sets up one minigame slot. Setup looks the minigame up by mode, code and number, and shows the
 * slot only if one is found. It then shows either the normal icon or its "Off" variant, depending
 * on the minigame's unlocked flag, and turns on the multiplayer badge for any mode other than
 * Single.
 */
using UnityEngine;

public class ItemMiniGame : MonoBehaviour {

	public UISprite icon;
	public UISprite iconOff;
	public UISprite iconMP;
	public bool isUnlocked;
	public bool isActive;

	private MiniGameBase minigame;
	private bool readyToUnlock;

	public void Setup (string code, int number, Structs.ModeGame mode){
		minigame = null;

		iconMP.gameObject.SetActive(mode != Structs.ModeGame.Single);
		minigame = UtilsIXROVEL.FindMinigame(mode, code, number);

		if (minigame != null){
			this.gameObject.SetActive(true);
			icon.spriteName = minigame.idAnalitics;
			// The locked sprite name is always the unlocked sprite name with "Off" appended.
			iconOff.spriteName = icon.spriteName + "Off" ;

			isUnlocked = minigame.isUnlocked;

			icon.gameObject.SetActive(isUnlocked);
			iconOff.gameObject.SetActive(!isUnlocked);

			isActive = true;
		} else {
			this.gameObject.SetActive(false);
			isUnlocked = false;
			isActive = false;
		}
	}
	
}
