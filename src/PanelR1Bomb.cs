/*
 * Mini-game panel with one extra step: UpInfo slides the info object to local y 711 over 0.5 s.
 */
using UnityEngine;

public class PanelR1Bomb : PanelMiniGameBase {
	public UILabel labInfo;
	public GameObject info;

	public void UpInfo(){
		iTween.MoveTo(info, iTween.Hash("y", 711, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutSine));
	}
}
