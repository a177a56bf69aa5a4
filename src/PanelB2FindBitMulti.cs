/*
 * Runs a two-player matching round. Player 1 cycles accessory sprites and player 2 cycles hat
 * sprites, each trying to confirm the pair worn by both characters. A correct confirm locks that
 * player until the partner confirms too, and two correct confirms score one goal; three goals
 * finish the game. A wrong confirm locks both players and spins the characters away, then the
 * round is rebuilt with fresh picks. The canTap and isCorrect flags are the round state that
 * CheckCorrect reads.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelB2FindBitMulti : PanelMiniGameBase {
	[Header("CHARACTER")]
	public B2CharacterMulti characterPrefab;
	public Transform posMainCharP1;
	public Transform posMainCharP2;

	[Header("ELEMENTS")]
	public UISprite sprAcc;
	public UISprite sprHat;
	public List<string> listAcc;
	public List<string> listHat;

	[Header("BUTTONS")]
	public UISprite buttonAcc;
	public TweenScale tweenButtonAcc;
	public TweenScale tweenButtonHat;
	public UISprite buttonHat;

	[Header("CHECKS")]
	public UISprite check1;
	public UISprite check2;
	public UISprite check3;

	B2FindBitMulti minigame;
	B2CharacterMulti characterP1;
	B2CharacterMulti characterP2;

	/// <summary>
	/// Index of the correct accessory in the shuffled listTempAcc. idCurrentAcc is the index on
	/// display, and a confirm succeeds when the two are equal.
	/// </summary>
	int idAcc;
	int idCurrentAcc;
	int maxElements;

	int idHat;
	int idCurrentHat;

	List<string> listTempAcc;
	List<string> listTempHat;

	bool canTapP1;
	bool canTapP2;

	bool isCorrectP1;
	bool isCorrectP2;

	int numGoals;
	/// <summary>
	/// Once DoGameOver has run, every rebuild of the round replays it, so a round that respawns
	/// after game over stays locked.
	/// </summary>
	bool isSetGameOver;

	/// <summary>
	/// Difficulty sets how many accessories and hats are offered, 5, 10 or 13; levels above 3 offer
	/// 13.
	/// </summary>
	public void Setup(int difficulty, B2FindBitMulti minigame){
		this.minigame = minigame;

		switch (difficulty) {
		case 1:
			maxElements = 5;
			break;
		case 2:
			maxElements = 10;
			break;
		default:
			maxElements = 13;
			break;
		}
		// Goals are reset before SetChecks so all three checks start on the back sprite.
		numGoals = 0;
		isSetGameOver = false;
		SetChecks ();
		CreateCharacters ();
	}

	public void ChangeAcc(){
		if (GameManager.Instance.gameRuning && canTapP1) {
			idCurrentAcc ++;
			// Wraps to the start: with 5 entries, index 4 steps back to 0.
			if(idCurrentAcc >= listTempAcc.Count){
				idCurrentAcc = 0;
			}
			sprAcc.spriteName = "B2" + listTempAcc[idCurrentAcc];
			sprAcc.MakePixelPerfect();
			AudioManager.Instance.soundController.PsRotate ();
		}
	}

	public void ChangeHat(){
		if (GameManager.Instance.gameRuning && canTapP2) {
			idCurrentHat ++;
			if(idCurrentHat >= listTempHat.Count){
				idCurrentHat = 0;
			}
			sprHat.spriteName = "B2" + listTempHat[idCurrentHat];
			sprHat.MakePixelPerfect();
			AudioManager.Instance.soundController.PsRotate ();
		}
	}

	public void ButtonAcc(){
		if (GameManager.Instance.gameRuning && canTapP1) {
			// Clearing the flag first makes repeat taps do nothing. A wrong answer also locks
			// player 2, so neither player can act while the round resets.
			canTapP1 = false;
			if(idCurrentAcc == idAcc){
				isCorrectP1 = true;
				buttonAcc.gameObject.SetActive(false);
				CheckCorrect();
			}else{
				canTapP2 = false;
				ShowError(buttonAcc);
			}
		}
	}

	public void ButtonHat(){
		if (GameManager.Instance.gameRuning && canTapP2) {
			canTapP2 = false;
			if(idCurrentHat == idHat){
				isCorrectP2 = true;
				buttonHat.gameObject.SetActive(false);
				CheckCorrect();
			}else{
				canTapP1 = false;
				ShowError(buttonHat);
			}
		}
	}

	public void DoGameOver(){
		canTapP1 = false;
		canTapP2 = false;
		isSetGameOver = true;
		characterP1.DoLose ();
		characterP2.DoLose ();
		AudioManager.Instance.soundController.PsWinVoice (false);
	}

	void SetChecks(){
		check1.spriteName = "R6CheckBack";
		check2.spriteName = "R6CheckBack";
		check3.spriteName = "R6CheckBack";
		if(numGoals >= 1)check1.spriteName = "R6Check";
		if(numGoals >= 2)check2.spriteName = "R6Check";
		// The third check lights only at exactly three goals, the finishing count.
		if(numGoals == 3)check3.spriteName = "R6Check";
	}

	void CreateCharacters(){
		tweenButtonAcc.enabled = true;
		tweenButtonHat.enabled = true;
		buttonAcc.gameObject.SetActive (true);
		buttonHat.gameObject.SetActive (true);

		// Works on fresh copies each round, so the serialized lists keep every entry for later
		// rounds.
		listTempAcc = new List<string> (listAcc);
		listTempHat = new List<string> (listHat);

		UtilsSHP.ReduceList (listTempAcc, maxElements);
		UtilsSHP.ReduceList (listTempHat, maxElements);

		// The correct entry comes from the first seven indices at most: 0 to 6 with 13 elements, 0
		// to 4 with 5.
		string correctAcc = listTempAcc [Random.Range (0, maxElements > 7 ? 7 : maxElements)];
		string correctHat = listTempHat [Random.Range (0, maxElements > 7 ? 7 : maxElements)];

		// Each list loses any entry equal to the other list's correct pick. This has an effect
		// only where an accessory and a hat share a name.
		listTempAcc.Remove (correctHat);
		listTempHat.Remove (correctAcc);

		UtilsSHP.Shuffle (listTempAcc);
		// IndexOf must follow the shuffle so the stored index matches the displayed order.
		idAcc = listTempAcc.IndexOf (correctAcc);
		UtilsSHP.Shuffle (listTempHat);
		idHat = listTempHat.IndexOf (correctHat);

		characterP1 = CreateCharacter (posMainCharP1, correctAcc, correctHat);
		characterP2 = CreateCharacter (posMainCharP2, correctAcc, correctHat);
		
		// Starting indices are random and can already equal the answer.
		idCurrentAcc = Random.Range (0, listTempAcc.Count);
		idCurrentHat = Random.Range (0, listTempHat.Count);

		sprAcc.spriteName = "B2" + listTempAcc [idCurrentAcc];
		sprAcc.MakePixelPerfect ();
		sprHat.spriteName = "B2" + listTempHat [idCurrentHat];
		sprHat.MakePixelPerfect ();

		canTapP1 = true;
		canTapP2 = true;

		isCorrectP1 = false;
		isCorrectP2 = false;

		if (isSetGameOver) {
			DoGameOver();
		}
	}

	void CompleteHide(){
		buttonAcc.spriteName = "B2Playable";
		buttonHat.spriteName = "B2Playable";

		Destroy (characterP1.gameObject);
		Destroy (characterP2.gameObject);
		CreateCharacters ();
	}

	void HideCharacters(){
		// Only player 1's rotation carries the completion callback, which is named by string.
		// CompleteHide and the rebuild therefore run once per hide.
		iTween.RotateTo (characterP1.gameObject, iTween.Hash("z", 720, "time", 1f, "easetype", iTween.EaseType.easeInBack, "oncompletetarget", gameObject, "oncomplete", "CompleteHide"));
		iTween.RotateTo (characterP2.gameObject, iTween.Hash("z", 720, "time", 1f, "easetype", iTween.EaseType.easeInBack));
		iTween.ScaleTo (characterP1.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.8f, "delay", 0.2f, "easetype", iTween.EaseType.easeInBack));
		iTween.ScaleTo (characterP2.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.8f, "delay", 0.2f, "easetype", iTween.EaseType.easeInBack));;
	}

	void ShowError(UISprite button){
		AudioManager.Instance.soundController.PsWrongItem ();
		button.spriteName = "B2Wrong";
		// CreateCharacters turns this tween back on for the next round.
		button.GetComponent<TweenScale> ().enabled = false;
		iTween.ShakePosition (button.transform.parent.gameObject, iTween.Hash("x" , 0.1f, "time", 1f));
		HideCharacters ();
	}

	/// <summary>
	/// Scores only after both players have confirmed correctly. After the first correct tap the
	/// partner can still tap, so this returns without effect until the second correct confirm
	/// arrives.
	/// </summary>
	void CheckCorrect(){
		if (!canTapP1 && !canTapP2 && isCorrectP1 && isCorrectP2) {
			numGoals ++;
			SetChecks();
			if(numGoals < 3){
				HideCharacters();
			}else{
				characterP1.DoWin();
				characterP2.DoWin();
				minigame.DoFinish();
			}
			AudioManager.Instance.soundController.PsWinFeedback(0f);
		}
	}

	B2CharacterMulti CreateCharacter(Transform pos, string acc, string hat){
		B2CharacterMulti character = Instantiate (characterPrefab);
		character.transform.parent = pos;
		character.transform.localScale = Vector3.one;
		character.transform.localPosition = Vector3.zero;
		character.transform.localEulerAngles = Vector3.zero;
		character.Setup (acc, hat);
		iTween.PunchScale (character.gameObject, Vector3.one, 0.5f);
		return character;
	}
}
