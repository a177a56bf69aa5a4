/*
 * A click handler whose OnClick does nothing.
 */
using UnityEngine;

public class ButtonClickSound : MonoBehaviour {

	public void OnClick(){
	}
}
