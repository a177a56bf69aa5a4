/*
 * Main menu root panel. Awake shows the button panel and hides the character panel. OnActiveDebug
 * stores a debug flag and tutorial phase values in PlayerPrefs, unlocks every minigame held by the
 * directors on the "UIDirector" object, then reloads the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PanelMainMenu : MonoBehaviour
{

	public UIPanel panel;
	public PanelMainMenuButtons panelMainMenuButtons;
	public PanelCharacter panelCharacter;

	void Awake () 
	{
		panelMainMenuButtons.gameObject.SetActive (true);
		panelCharacter.gameObject.SetActive (false);
	}

	public void OnActiveDebug()
	{
		PlayerPrefsX.SetBool("IS_DEBUG", true);
		GameManager.Instance.DebugGame = true;
		PlayerPrefs.SetInt("CURRENT_TUTORIAL_PHASE", 40);
		PlayerPrefs.SetInt("CURRENT_TUTORIAL_GEMS_PHASE", 9);
		PlayerPrefs.SetInt("CURRENT_TUTORIAL_ACHIEV_PHASE", 13);
		PlayerPrefs.SetInt("CURRENT_TUTORIAL_MEDIUM_PHASE", 10);
		// Both GameDirector and MultiGameDirector are read from the same "UIDirector" object.
		// GameObject.Find returns null if no object has that name.
		GameDirector sceneDirector = GameObject.Find("UIDirector").GetComponent<GameDirector>();
		foreach (MiniGameBase miniGame in sceneDirector.listMiniGames) 
		{
			miniGame.Unlock();
		}
		MultiGameDirector sceneMultiDirector = GameObject.Find("UIDirector").GetComponent<MultiGameDirector>();
		foreach (MiniGameBase miniGame in sceneMultiDirector.listMiniGamesCoop) 
		{
			miniGame.Unlock();
		}
		foreach (MiniGameBase miniGame in sceneMultiDirector.listMiniGamesVersus) 
		{
			miniGame.Unlock();
		}
		// Reloading the scene makes every object start again with the new prefs and unlocks.
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}
}
