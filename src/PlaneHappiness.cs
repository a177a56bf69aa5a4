/*
 * Plays a touch sound and passes the click to the plane director's action.
 */
using UnityEngine;

public class PlaneHappiness : MonoBehaviour {

	public void OnClick(){
		AudioManager.Instance.soundController.PsUiTouch();
		GameManager.Instance.planeDirector.DoAction();
	}
}
