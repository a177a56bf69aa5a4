/*
 * Shows one labyrinth: every entry is deactivated, then the one at id is activated; id must be a
 * valid index.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelB4BitHole : PanelMiniGameBase {
	public List<GameObject> listLaberynth;

	public void ActiveLab(int id){
		foreach (GameObject laberynth in listLaberynth) {
			laberynth.SetActive(false);
		}
		listLaberynth [id].SetActive (true);
	}
}
