/*
 * Turns the minute hand 45 degrees clockwise per step. idLong 0 gives -45 and idLong 2 gives -135,
 * and Reset goes straight back to -45.
 */
using UnityEngine;

public class ClockMulti : MonoBehaviour {
	public GameObject minute, hour;

	public void Reset(){
		minute.transform.localEulerAngles = new Vector3(0, 0, -45);
	}

	public void Setup(int idLong){
		int tempAngle = (idLong + 1) * -45;
		iTween.RotateTo(minute, iTween.Hash("z", tempAngle, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInOutBack));
	}
}
