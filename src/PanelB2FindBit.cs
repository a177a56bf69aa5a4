/*
 * Builds a find-the-match round. A main character gets a random animation, accessory and hat, one
 * matching copy goes to a random slot, and numWrong decoys fill further slots. The decoys vary in
 * hat, in accessory or in both. Each slot is taken out of listPositions as it is filled. At the
 * end the panel reports the result to minigame, then plays the win or slides the decoys away and
 * plays the lose.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelB2FindBit : PanelMiniGameBase {
	B2FindBit minigame;
	public B2Character characterPrefab;
	[HideInInspector]
	public B2Character mainCharacter;
	public Transform posMainChar;
	public List<Transform> listPositions;
	[HideInInspector]
	public List<B2Character> listCharacters;
	public List<int> listAcc;
	public List<int> listHat;
	public int idAcc;
	public int idHat;

	public void Setup(int difficulty, B2FindBit minigame){
		this.minigame = minigame;

		// Difficulty 3 gives 16 decoys: the first 3 get a new hat, the next 3 a new accessory and
		// the last 10 both. A difficulty outside 1 to 5 leaves all three counts at zero, so only
		// the main character and its match appear.
		int numWrong = 0;
		int numAcc = 0;
		int numHats = 0;

		switch (difficulty) {
		case 1:
			numWrong = 12;
			numAcc = 0;
			numHats = 0;
			break;
		case 2:
			numWrong = 14;
			numAcc = 3;
			numHats = 0;
			break;
		case 3:
			numWrong = 16;
			numAcc = 3;
			numHats = 3;
			break;
		case 4:
			numWrong = 18;
			numAcc = 6;
			numHats = 6;
			break;
		case 5:
			numWrong = 20;
			numAcc = 10;
			numHats = 9;
			break;
		}

		// Random.Range on ints excludes the upper bound, so ids run from 1 to Count-1. Index 0 is
		// never picked, here or in the decoy picks below.
		idAcc = Random.Range (1, listAcc.Count);
		idHat = Random.Range (1, listHat.Count);

		int idAnim = Random.Range (0, 4);

		mainCharacter = CreateCharacter (posMainChar, idAnim, idAcc, idHat, false, this, true);

		listCharacters = new List<B2Character> ();
		int pos = Random.Range(0, listPositions.Count);
		listCharacters.Add(CreateCharacter (listPositions [pos], idAnim, idAcc, idHat, true, this));
		// Removing the used slot keeps each slot for one character. listPositions therefore needs
		// at least numWrong+1 entries.
		listPositions.RemoveAt (pos);
		// Remove drops the first entry whose value equals the id, so the decoy picks below draw
		// from a list without that value.
		listAcc.Remove (idAcc);
		listHat.Remove (idHat);
		
		for(int i = 0; i < numWrong; i++){
			pos = Random.Range(0, listPositions.Count);
			idAnim = Random.Range (0, 4);
			if(numHats > 0){
				listCharacters.Add(CreateCharacter (listPositions [pos], idAnim, idAcc, listHat[Random.Range(1, listHat.Count)], false, this));
				numHats--;
			}
			else if(numAcc > 0){
				listCharacters.Add(CreateCharacter (listPositions [pos], idAnim, listAcc[Random.Range(1, listAcc.Count)], idHat, false, this));	
				numAcc--;
			}else{
				listCharacters.Add(CreateCharacter (listPositions [pos], idAnim, listAcc[Random.Range(1, listAcc.Count)], listHat[Random.Range(1, listHat.Count)], false, this));	
			}
			listPositions.RemoveAt (pos);
		}	
	}

	void MoveAllIncorrectChar(bool showWin){
		foreach (B2Character character in listCharacters) {
			if(!character.isCorrect){
				float side = 1f;
				// Decoys left of centre (negative parent x) leave toward x -1200, and the rest
				// toward +1200.
				if(character.transform.parent.localPosition.x < 0){
					side = -1f;
				}
				iTween.MoveTo(character.gameObject, iTween.Hash("x", 1200f * side, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInBack));
			}else if(showWin){
				character.DoWin();
			}else{
				character.DoLose();
			}
		}
	}
	/// <summary>
	/// Reports a loss only while the game is still running.
	/// </summary>
	public void FinishError(){
		if (GameManager.Instance.gameRuning) {
			minigame.FinishGame (false);
		}
	}
	public void ShowError(){
		MoveAllIncorrectChar (false);
		mainCharacter.DoLose ();
	}
	public void FinishCorrect(){
		minigame.FinishGame (true);
		mainCharacter.DoWin ();
	}
	public void ShowWin(){
		MoveAllIncorrectChar (true);
	}

	B2Character CreateCharacter(Transform pos, int idAnim, int idAcc, int idHat, bool isCorrect, PanelB2FindBit panel, bool isMain = false){
		B2Character character = Instantiate (characterPrefab);
		character.transform.parent = pos;
		character.transform.localPosition = Vector3.zero;
		character.transform.localScale = Vector3.one;
		character.Setup (idAnim, idAcc, idHat, isCorrect, panel, isMain);
		return character;
	}
}
