/*
 * A profile card in the multiplayer list that works either as an add-profile button or as a
 * selectable profile. Selecting it shrinks and fades the card and passes this button to the
 * panel's OnPutProfile, and DeselectProfile brings the card back. SetupProfile turns the button
 * into a Profile button and fills it from ProfileSerializable data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SmartLocalization;

public class ButtonProfile : MonoBehaviour {
	public enum ButtonProfileType{AddProfile, Profile}
	public ButtonProfileType buttonType;
	public UILabel labName;
	public GameObject buttonEdit;
	public ProfileSerializable profile;
	public UITexture avatar;
	public UISprite selected;
	public bool isSelected;
	public UIWidget card;

	void Start(){
	}

	private void OnClick(){
		switch (buttonType) {
		case ButtonProfileType.AddProfile:
			GameManager.Instance.menuDirector.panelMultiplayer.OnAddProfile ();
			break;
		case ButtonProfileType.Profile:
			AudioManager.Instance.soundController.PsTouch ();
			SelectProfile ();
			break;
		}

	}

	private void SelectProfile(){
		// Selection is blocked when this card is already selected or while the panel is clearing a
		// slot, so one profile cannot be placed twice.
		if (!isSelected && !GameManager.Instance.menuDirector.panelMultiplayer.isCleaningProfile) {
			card.transform.localScale = Vector3.one;
			card.alpha = 1;
			iTween.ScaleTo (card.gameObject, iTween.Hash ("scale", Vector3.zero, "time", 0.4f, "easetype", iTween.EaseType.easeInBack, "name", "BP" + gameObject.name));
			TweenAlpha.Begin (card.gameObject, 0.5f, 0);
			isSelected = true;
			GameManager.Instance.menuDirector.panelMultiplayer.OnPutProfile (this);
		}
	}

	IEnumerator LoadAvatar(){
		WWW www = new WWW ("file://" + Application.persistentDataPath +"/ProfileAvatar"+ profile.ID + ".png");
		yield return www;
		avatar.mainTexture = www.texture;
	}

	public void SetupProfile(ProfileSerializable profile){
		this.profile = profile;
		buttonType = ButtonProfileType.Profile;
		labName.text = profile.Name;
		avatar.mainTexture = profile.Avatar;
		// The edit button is shown only for entries whose IsProfile flag is set.
		buttonEdit.SetActive (profile.IsProfile);
		isSelected = false;
		selected.alpha = 0;
	}

	public void OnButtonEdit(){
		TransitionManager.Instance.ShowTranstion (GameManager.Instance.menuDirector.panelMultiplayer.panel, GameManager.Instance.menuDirector.panelMultiplayer.panelManageProfile.panel, TransitionManager.TypeTransition.SlideNormal, 0);
		GameManager.Instance.menuDirector.panelMultiplayer.panelManageProfile.SetProfile (this);
	}

	/// <summary>
	/// Restores full scale and alpha that SelectProfile tweened away, and clears isSelected so the
	/// card can be picked again.
	/// </summary>
	public void DeselectProfile(){
		card.transform.localScale = Vector3.one;
		iTween.PunchScale (card.gameObject, Vector3.one * 0.5f, 0.4f);
		card.alpha = 1;
		isSelected = false;
	}
}
