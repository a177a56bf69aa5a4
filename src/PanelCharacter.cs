using UnityEngine;

/// <summary>
/// Customisation of a beach character, opened by tapping it; closing returns the camera and the
/// bottom bar.
/// </summary>
public class PanelCharacter : MonoBehaviour {

	public AvatarManager avatarManager;

	[HideInInspector]
	public bool isShowed;

	private CharacterMainMenu currentCharacter;

	public void Setup(CharacterMainMenu character){
		isShowed = true;
		currentCharacter = character;
		gameObject.SetActive (true);
		avatarManager.Setup (character.character);
	}

	public void OnClose(){
		isShowed = false;
		gameObject.SetActive (false);
		AudioManager.Instance.soundController.PsUiTouch ();
		GameManager.Instance.menuDirector.cameraMainMenuController.ResetPosition ();
		GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.ShowButtons ();
		currentCharacter.ResetAnim ();
	}
}
