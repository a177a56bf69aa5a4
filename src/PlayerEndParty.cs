/*
 * Shows one player's result at the end of a party. Setup stores the profile and finishing
 * position, and fills the name and position labels. It picks a colour and localized caption for
 * places 1 to 3, with a shared fourth style for any other place, dresses the character and hides
 * both badges. ShowChar, ShowPosition and ShowName then reveal the parts in turn, and they rely on
 * the position that Setup stored.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerEndParty : MonoBehaviour {

	[Header("ASSETS")]
	public UISprite backPosition;
	public UILabel labPosition;
	public UILabel labMiniPosition;
	public UISprite backName;
	public UILabel labName;
	public Character character;
	public List<GameObject> listConfetti;

	[Header("COLORS")]
	public Color colorPos1;
	public Color colorPos2;
	public Color colorPos3;
	public Color colorPos4;

	private ProfileSerializable profile;
	private int position;

	public void Setup(ProfileSerializable profile, int pos){
		this.profile = profile;
		this.position = pos;

		labName.text = profile.Name;
		backName.color = profile.colorCard;
		labPosition.text = pos.ToString();

		if (pos == 1){
			labMiniPosition.text = SmartLocalization.LanguageManager.Instance.GetTextValue("MParty_Position1");
			backPosition.color = colorPos1;
		} else if (pos == 2){
			labMiniPosition.text = SmartLocalization.LanguageManager.Instance.GetTextValue("MParty_Position2");
			backPosition.color = colorPos2;
		} else if (pos == 3){
			labMiniPosition.text = SmartLocalization.LanguageManager.Instance.GetTextValue("MParty_Position3");
			backPosition.color = colorPos3;
		} else {
			labMiniPosition.text = SmartLocalization.LanguageManager.Instance.GetTextValue("MParty_Position4");
			backPosition.color = colorPos4;
		}

		character.Setup(profile.idMainCharacter);
		character.ChangeSkin(profile.idOutfit,profile.idHead,profile.idAccesory);

		// The badges start hidden so ShowPosition and ShowName can reveal them with a punch scale.
		backPosition.gameObject.SetActive(false);
		backName.gameObject.SetActive(false);
	}

	public void ShowChar(){
		
		// Places 1 to 3 play Win1 once; any lower place plays the Menu animation.
		if (position > 3){
			character.SetAnim("Menu", false,0);
		} else {
			character.SetAnim("Win1", false,0);
		}
	}

	public void ShowPosition(){
		backPosition.gameObject.SetActive(true);
		iTween.PunchScale(backPosition.gameObject, Vector3.one * .5f, 0.5f);
		// listConfetti needs at least four entries and position must be at least 1. Places 1 to 3
		// use entries 0 to 2 (e.g. place 2 uses entry 1), and every later place uses entry 3.
		if (position <= 3){
			Instantiate(listConfetti[position-1], this.transform, false);
		} else {
			Instantiate(listConfetti[3], this.transform, false);
		}

	}

	public void ShowName(){
		backName.gameObject.SetActive(true);
		iTween.PunchScale(backName.gameObject, Vector3.one * .5f, 0.5f);
	}
}
