using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the menu-stage characters, indexed by character id, and the one whose art the next
/// transition shows.
/// </summary>
public class CharacterDirector : MonoBehaviour {

	public int currentID;
	public List<CharacterMainMenu> listCharacters;

	void Awake () {
		GameManager.Instance.characterDirector = this;
	}
}
