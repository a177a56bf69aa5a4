/*
 * Sets up the mirrored answer buttons for both players in the multiplayer R3 round and reveals the
 * result. SetupButtons gives one random index the true count of a random colour and stores that
 * colour on the minigame. It fills every other index with an offset count. Both players' lists are
 * written at the same index, so they stay aligned. ShowCorrectButton later grows the winning
 * player's correct button and greys the rest.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelR3HowManyMulti : PanelMiniGameBase {
	public UISprite CurtainLeft;
	public UISprite CurtainRight;

	public List<R3ButtonMulti> buttonsP1;
	public List<R3ButtonMulti> buttonsP2;

	[HideInInspector]
	public R3ButtonMulti buttonOk;

	private R3HowManyMulti minigame;

	private void ShowCorrectButton(GameObject button){
		iTween.ScaleTo(button, iTween.Hash("scale", Vector3.one * 1.2f, "time", 0.6f, "easetype", iTween.EaseType.easeInOutBack));
	}

	private void ShowErrorButton(GameObject button){
		iTween.ScaleTo(button, iTween.Hash("scale", Vector3.one * 0.8f, "time", 0.6f, "easetype", iTween.EaseType.easeInOutBack));
		TweenColor.Begin(button, 0.6f, Color.gray);
	}

	public void SetupButtons(int minions, int amountRed, int difMin, int difMax, R3HowManyMulti minigame){
		this.minigame = minigame;

		// Works on copies, so the removals below leave the inspector lists intact.
		List<R3ButtonMulti> t1 = new List<R3ButtonMulti>(this.buttonsP1);
		List<R3ButtonMulti> t2 = new List<R3ButtonMulti>(this.buttonsP2);

		// Picks an index from 0–2, so each list needs at least three buttons.
		int id = Random.Range(0, 3);
		int type = Random.Range(0, 2);

		R3HowManyMulti.R3ButtonType typeWinner;
		if(type == 1){
			t1[id].SetupMulti(R3HowManyMulti.R3ButtonType.TypeRed, amountRed, this.minigame, true, true);
			t2[id].SetupMulti(R3HowManyMulti.R3ButtonType.TypeRed, amountRed, this.minigame, true, false);
			typeWinner = R3HowManyMulti.R3ButtonType.TypeRed;
		}else{
			// Blue's true count is everything that is not red, for example 50 minions with 20 red
			// gives 30.
			t1[id].SetupMulti(R3HowManyMulti.R3ButtonType.TypeBlue, minions - amountRed, this.minigame, true, true);
			t2[id].SetupMulti(R3HowManyMulti.R3ButtonType.TypeBlue, minions - amountRed, this.minigame, true, false);
			typeWinner = R3HowManyMulti.R3ButtonType.TypeBlue;
		}
		minigame.buttonTypeWinner = typeWinner;

		t1.RemoveAt(id);
		t2.RemoveAt(id);

		while(t1.Count > 0){
			id = Random.Range(0, t1.Count);
			type = Random.Range(0, 2);
			int difSign = Random.Range(0, 2);
			int signal = 1;
			if(difSign == 0){
				signal = -1;
			}
			int amount = 0;
			// The integer overload excludes difMax, so dif ranges from difMin to difMax - 1
			// percent.
			int dif = Random.Range(difMin, difMax);
			if(type == 1){
				// Integer arithmetic: amountRed 20 with dif 25 gives 20 * 25 / 100 = 5, so 15 or
				// 25. amountRed 7 with dif 10 gives an offset of 0.
				amount = amountRed + (signal * (amountRed * dif/ 100));
				t1[id].SetupMulti(R3HowManyMulti.R3ButtonType.TypeRed, amount, this.minigame, false, true);
				t2[id].SetupMulti(R3HowManyMulti.R3ButtonType.TypeRed, amount, this.minigame, false, false);
			}else{
				amount = (minions - amountRed) + (signal * (amountRed * dif/ 100));
				t1[id].SetupMulti(R3HowManyMulti.R3ButtonType.TypeBlue, amount, this.minigame, false, true);
				t2[id].SetupMulti(R3HowManyMulti.R3ButtonType.TypeBlue, amount, this.minigame, false, false);
			}
			// The same index is removed from both copies, keeping player 1 and player 2 buttons
			// paired.
			t1.RemoveAt(id);
			t2.RemoveAt(id);
		}

	}

	/// <summary>
	/// Every index is greyed unless it holds the winner's isOk button, which grows while the other
	/// player's button at that index greys. Returns that index, or 0 when no button matches, as
	/// when the result names neither player.
	/// </summary>
	public int ShowCorrectButton(Structs.ResultGame result){
		int id = 0;
		for(int i = 0; i < this.buttonsP1.Count; i++){
			if(result == Structs.ResultGame.WinPlayer1 && buttonsP1[i].isOk){
				id = i;
				buttonOk = buttonsP1[i];
				this.ShowCorrectButton(buttonsP1[i].gameObject);
				this.ShowErrorButton(buttonsP2[i].gameObject);
			}else if(result == Structs.ResultGame.WinPlayer2 && buttonsP2[i].isOk){
				id = i;
				buttonOk = buttonsP2[i];
				this.ShowCorrectButton(buttonsP2[i].gameObject);
				this.ShowErrorButton(buttonsP1[i].gameObject);
			}else{
				this.ShowErrorButton(buttonsP1[i].gameObject);
				this.ShowErrorButton(buttonsP2[i].gameObject);
			}
		}
		return id;
	}

	private void UpdateCurtains(int val){
		CurtainLeft.width = val;
		CurtainRight.width = val;
	}

}
