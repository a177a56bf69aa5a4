using UnityEngine;

/// <summary>
/// The single-player game over: the happiness of the run flies in as coins, and the player can
/// continue with gems or go home.
/// </summary>
public class PanelGameOver : MonoBehaviour {

	public GameObject containerHappiness;
	public UILabel labHappiness;
	public GameObject containerGems;
	public UILabel labGems;
	public UILabel labGemsCost;
	public BarProgressLevel barProgressLevel;
	public CoinHappy coinPrefab;
	public Transform coinOrigin;

	private int currentHappiness;
	private int gemsCosts;

	// Gems bought while the screen is up show at once.
	void OnEnable(){
		EventsManager.OnChangePlayerStats += PunchGems;
	}

	void OnDisable(){
		EventsManager.OnChangePlayerStats -= PunchGems;
	}

	/// <summary>
	/// The run's happiness was credited as it was earned; here it is only counted up on screen.
	/// </summary>
	public void Setup(int initialHappiness, int earnedHappiness, int gemsCosts){
		this.gemsCosts = gemsCosts;
		currentHappiness = initialHappiness;
		labHappiness.text = currentHappiness.ToString ();
		labGems.text = GameManager.Instance.playerDirector.gems.ToString ();
		labGemsCost.text = gemsCosts.ToString ();
		barProgressLevel.Setup (GameManager.Instance.gameDirector.numTotalGames, earnedHappiness, false, false, true);

		// One coin carries the whole amount; CoinHappy.CompleteMov adds it when it lands.
		if (earnedHappiness > 0) {
			CoinHappy coin = Instantiate<CoinHappy> (coinPrefab);
			coin.transform.parent = coinOrigin;
			coin.transform.localScale = Vector3.one;
			coin.transform.localPosition = Vector3.zero;
			coin.amountHappiness = earnedHappiness;
			iTween.MoveTo (coin.gameObject, iTween.Hash ("position", containerHappiness.transform.position, "time", 1f, "oncomplete", "CompleteMov"));
		}

		if (!GameManager.Instance.tutorialDirector.isFinishedGems)
			GameManager.Instance.tutorialDirector.StartTutorialGems ();
	}

	public void IncreaseHappiness(int amount){
		currentHappiness += amount;
		labHappiness.text = currentHappiness.ToString ();
	}

	public void PunchGems(){
		labGems.text = GameManager.Instance.playerDirector.gems.ToString ();
		iTween.PunchScale (containerGems, Vector3.one, 0.5f);
	}

	/// <summary>
	/// Continue: pays gemsCosts for one more life, or offers gems when there are not enough.
	/// </summary>
	public void OnLife(){
		if (GameManager.Instance.playerDirector.gems >= gemsCosts) {
			GameManager.Instance.playerDirector.gems -= gemsCosts;
			GameManager.Instance.playerDirector.totalGemsSpent += gemsCosts;
			EventsManager.CastChangePlayerStats ();
			AudioManager.Instance.soundController.PsCristal ();
			GameManager.Instance.gameDirector.TryGame ();
		} else {
			AudioManager.Instance.soundController.PsUiTouch ();
			GameManager.Instance.menuDirector.panelShowMessage.ShowBuyGems ();
		}
	}

	public void OnHome(){
		AudioManager.Instance.soundController.PsUiTouch ();
		EventsManager.CastGoHome ();
	}
}
