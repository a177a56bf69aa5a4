/*
 * Holds the target sprite and check widgets. Setup scales the target's size and rounds it, so a
 * width of 200 at size 1.5 becomes 300.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelB8Petanca : PanelMiniGameBase {
	public UISprite destiny;
	public UIGrid gridChecks;
	public List<UISprite> listChecks;

	public void Setup(float size){
		destiny.width = Mathf.RoundToInt(destiny.width * size);
		destiny.height = Mathf.RoundToInt(destiny.height * size);
	}
}
