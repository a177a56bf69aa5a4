/*
 * Holds the scene's multiplayer sub-panels. Other panels, such as the end-party panel, reach the
 * round ranking through here.
 */
using UnityEngine;
using SmartLocalization;

public class PanelMultiGameScene : MonoBehaviour {
	[Header("MultiGame Panels")]
	public UIPanel panel;
	public PanelMultiInfoRound panelMultiInfoRound;
	public PanelMultiInfoPlayers panelMultiInfoPlayers;
	public PanelMultiReady panelMultiReady;
	public PanelMultiResult panelMultiResult;
	public PanelMultiEndParty panelMultiEndParty;
}
