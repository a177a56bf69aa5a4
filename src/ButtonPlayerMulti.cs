/*
 * One player slot in the multiplayer panel. SetPlayer fills it from a chosen ButtonProfile, shows
 * its card with a punch animation and gives that profile the slot's colour. Clicking a filled slot
 * hands the profile back: it deselects the profile button, animates the card away, and tells the
 * panel to remove the profile.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonPlayerMulti : MonoBehaviour {
	public UILabel labName;
	public bool hasProfile;
	public UITexture avatar;
	[HideInInspector]
	public ButtonProfile buttonProfile;
	public UISprite unselected;
	public UIWidget card;
	public Color colorBase;
	public List<UISprite> listSpriteColors;

	void Start(){
		buttonProfile = null;
		hasProfile = false;
		card.transform.localScale = Vector3.zero;
		unselected.gameObject.SetActive (true);
		for (int i = 0; i < listSpriteColors.Count; i++) {
			listSpriteColors [i].color = colorBase;
		}
	}

	public void SetPlayer(ButtonProfile button){
		buttonProfile = button;
		// Writes the slot's base colour into the profile, so the profile carries the colour of the
		// slot it joined.
		button.profile.colorCard = colorBase;
		hasProfile = true;
		avatar.mainTexture = button.avatar.mainTexture;
		card.alpha = 1;
		card.transform.localScale = Vector3.one;
		iTween.PunchScale (card.gameObject, Vector3.one * 0.3f, 0.4f);
		unselected.gameObject.SetActive (false);
		labName.text = button.profile.Name;
	}

	public void OnClick(){
		// Ignores clicks while the panel is placing a profile, so a slot cannot be emptied in the
		// middle of a placement.
		if (hasProfile && !GameManager.Instance.menuDirector.panelMultiplayer.isPuttingProfile) {
			AudioManager.Instance.soundController.PsTouchReverse ();
			buttonProfile.DeselectProfile ();
			UnsetPlayer ();
			GameManager.Instance.menuDirector.panelMultiplayer.RemoveProfile ();
			// Sets the panel's cleaning flag, which ButtonProfile.SelectProfile checks before it
			// allows a new selection.
			GameManager.Instance.menuDirector.panelMultiplayer.isCleaningProfile = true;
		}
	}

	[ContextMenu("UnSet")]
	public void Reset(){
		buttonProfile = null;
		hasProfile = false;
		card.transform.localScale = Vector3.zero;
		card.alpha = 0;
		unselected.gameObject.SetActive (true);
	}
	public void UnsetPlayer(){
		buttonProfile = null;
		hasProfile = false;
		card.transform.localScale = Vector3.one;
		card.alpha = 1;
		iTween.ScaleTo (card.gameObject, iTween.Hash ("scale", Vector3.zero, "time", 0.4f, "easetype", iTween.EaseType.easeInBack, "name", "BP" + gameObject.name));
		TweenAlpha.Begin (card.gameObject, 0.3f, 0);
		unselected.gameObject.SetActive (true);
	}

}
