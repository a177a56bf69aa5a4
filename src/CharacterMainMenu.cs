/*
 * A clickable character in the main menu. On start it loads the saved outfit, head and accessory
 * from PlayerPrefs keys prefixed with codeChar and dresses the character in them. The
 * character-change event keeps those values and keys up to date for this character only. Clicking
 * it centres the camera, opens the character panel and hides the menu buttons, and ShowText and
 * CloseText pop a speech bubble in and out.
 */
using UnityEngine;

public class CharacterMainMenu : MonoBehaviour {
	public Character character;
	public string codeChar;
	public int idCharacter;
	public string characterName;
	public string spriteTransitionMsg;
	public Texture2D textureTransition;
	public string spriteBuyBackground;
	public Transform camPosition;
	public float zoomCamera;
	public UIWidget widgetText;
	public UILabel labChat;
	public Color colorBackgrounds;

	public int amountOutfits, amountHeads, amountAccesories;
	public int idOutfit, idHead, idAcc;

	void Start () {
		idOutfit = PlayerPrefs.GetInt (codeChar + "_IDOUTFIT", 0);
		idHead = PlayerPrefs.GetInt (codeChar + "_IDHEAD", 0);
		idAcc = PlayerPrefs.GetInt (codeChar + "_IDACCESORY", 0);
		character.Setup (idCharacter);
		character.ChangeSkin (idOutfit, idHead, idAcc);
		widgetText.gameObject.SetActive (false);
	}

	void OnEnable(){
		EventsManager.OnChangeCharacter += Change;
	}

	void OnDisable(){
		EventsManager.OnChangeCharacter -= Change;
	}

	void Change(int idChar, int idOutfit, int idHead, int idAcc){
		// The event reaches every menu character, so only the one whose idCharacter matches stores
		// the new ids.
		if (idCharacter == idChar) {
			this.idOutfit = idOutfit;
			this.idHead = idHead;
			this.idAcc = idAcc;
			PlayerPrefs.SetInt (codeChar + "_IDOUTFIT", idOutfit);
			PlayerPrefs.SetInt (codeChar + "_IDHEAD", idHead);
			PlayerPrefs.SetInt (codeChar + "_IDACCESORY", idAcc);
		}
	}

	//----------------------------

	/// <summary>
	/// Cuando desactivo el gameobject el widget queda 
	/// </summary>
	private void CompleteCloseWidget(){
		widgetText.gameObject.SetActive (false);
	}

	public void OnClick () {
		// Does nothing while the character panel is already open, so a second character cannot
		// take over the camera.
		if (!GameManager.Instance.menuDirector.panelMainMenu.panelCharacter.isShowed) {
			GameManager.Instance.menuDirector.cameraMainMenuController.CenterIn (camPosition, zoomCamera);
			GameManager.Instance.menuDirector.panelMainMenu.panelCharacter.Setup (this);
			character.SetAnim ("Custom1",true, 0);
			GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.HideButtons ();
			AudioManager.Instance.soundController.PsTouch ();
		}
	}


	public void ShowText(string msg, int sizeText){
		// A "#" in the message becomes a line break.
		labChat.text = msg.Replace("#", "\n");
		widgetText.height = sizeText;
		// Restores full scale because CloseText leaves the bubble scaled down to zero.
		widgetText.transform.localScale = Vector3.one;
		widgetText.gameObject.SetActive (true);
		iTween.PunchScale (widgetText.gameObject, iTween.Hash ("amount", (Vector3.one * 0.6f), "time", 0.7f));
	}

	public void CloseText(){
		// iTween calls CompleteCloseWidget by its name when the shrink ends, which deactivates the
		// bubble; renaming that method breaks the call.
		iTween.ScaleTo (widgetText.gameObject, iTween.Hash ("scale", Vector3.zero, "time", 0.3f, "easetype", iTween.EaseType.easeInBack, "oncompletetarget", gameObject, "oncomplete", "CompleteCloseWidget"));
	}

	public void ResetAnim(){
		character.SetAnim ("Menu", true, 0);
	}
}
