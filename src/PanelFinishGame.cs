using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shown after each single-player minigame: the hearts, the level strip and the streak reward, then
/// the next minigame (or the game over when no lives are left).
/// </summary>
public class PanelFinishGame : MonoBehaviour {

	public List<UIHeart> listHearts;
	public BarProgressLevel barProgressLevel;

	// How long the panel stays before the next minigame; the game does not say, 3 s shows the
	// hearts and the strip.
	private const float timeShow = 3f;

	/// <summary>
	/// lifesLeft is the count before changeLifes is applied: -1 after a loss, +1 after a continue.
	/// </summary>
	public void SetupFinish(int lifesLeft, int changeLifes, GameDirector.TypeFinishGame typeFinishGame, int numGamesSuccess, int numTotalGames){
		GameDirector gameDirector = GameManager.Instance.gameDirector;
		PlayerDirector playerDirector = GameManager.Instance.playerDirector;

		// Each heart plays its own idle variant, Idle1 to Idle3.
		for (int i = 0; i < listHearts.Count; i++)
			listHearts [i].Setup (i < lifesLeft, i + 1);
		if (changeLifes < 0) {
			for (int i = 0; i < listHearts.Count; i++)
				listHearts [i].LostLife (i == lifesLeft - 1);
			AudioManager.Instance.soundController.PsLife (false);
		} else if (changeLifes > 0) {
			for (int i = 0; i < listHearts.Count; i++)
				listHearts [i].GainLife (i == lifesLeft);
			AudioManager.Instance.soundController.PsLife (true);
		}

		// Every fifth win in a row pays a reward, credited at once so leaving the run keeps it.
		if (typeFinishGame == GameDirector.TypeFinishGame.Success && numGamesSuccess == 5) {
			gameDirector.numRewards++;
			int amount = BalanceManager.AmountHappiness (gameDirector.numRewards);
			gameDirector.earnedHappiness += amount;
			playerDirector.happiness += amount;
			playerDirector.totalHappinessEarned += amount;
			EventsManager.CastChangePlayerStats ();
		}

		if (GameManager.Instance.difficultyMode == Structs.DifficultyMode.Easy && numTotalGames > playerDirector.maxLevelEasy) {
			playerDirector.maxLevelEasy = numTotalGames;
			ShowBestScore ();
		} else if (GameManager.Instance.difficultyMode == Structs.DifficultyMode.Medium && numTotalGames > playerDirector.maxLevelMedium) {
			playerDirector.maxLevelMedium = numTotalGames;
			ShowBestScore ();
		} else if (GameManager.Instance.difficultyMode == Structs.DifficultyMode.Hard && numTotalGames > playerDirector.maxLevelHard) {
			playerDirector.maxLevelHard = numTotalGames;
			ShowBestScore ();
		}

		barProgressLevel.Setup (numTotalGames, gameDirector.earnedHappiness, true, true, true);

		// WaitToNext turns the Finish phase back to Game, which shows the game over instead when no
		// lives are left.
		gameDirector.StartCoroutine ("WaitToNext", timeShow);
	}

	private void ShowBestScore(){
		if (!GameManager.Instance.gameDirector.bestRecordPopupShowed) {
			GameManager.Instance.gameDirector.bestRecordPopupShowed = true;
			GameManager.Instance.menuDirector.panelShowMessage.ShowBestScore ();
		}
	}
}
