using UnityEngine;

/// <summary>
/// The single-player screen between minigames: the finish panel after each one and the game over.
/// </summary>
public class PanelGameScene : MonoBehaviour {

	public UIPanel panel;
	public PanelFinishGame panelFinishGame;
	public PanelGameOver panelGameOver;
}
