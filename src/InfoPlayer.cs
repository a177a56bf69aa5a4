/*
 * Copies a profile's avatar texture and name onto the player info widgets.
 */
using UnityEngine;

public class InfoPlayer : MonoBehaviour {

	public UITexture avatar;
	public UILabel labName;


	public void Setup(ProfileSerializable profile){
		avatar.mainTexture = profile.Avatar;
		labName.text = profile.Name;
	}
	
}
