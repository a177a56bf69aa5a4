/*
 * Refills the time bar slider to full each time the object is enabled.
 */
using UnityEngine;

public class GameBarTime : MonoBehaviour {

	public UISlider timeBar;


	private void OnEnable(){
		timeBar.value = 1;
	}
}
