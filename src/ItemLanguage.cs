/*
 * Holds a single public language string and has no behaviour of its own.
 */
using UnityEngine;
using SmartLocalization;

public class ItemLanguage : MonoBehaviour {

	public string language;
	
}
