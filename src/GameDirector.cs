/*
 * Runs a single-player session as a two-phase cycle of Game and Finish, with lives, success
 * counters and difficulty. Start1PlayerSystem resets the counters to three lives and sets the
 * phase to Game. Because the phaseGame setter calls ChangePhase, each assignment sets up the
 * matching screen. FinishGame, hooked to OnFinishGame, updates counters and difficulty, destroys
 * the minigame, preloads the next index and switches to Finish, where the finish panel appears and
 * the life change is applied. preloadID links PreloadMinigame, which picks the index, with
 * SetupGame, which instantiates it. GoHome starts a curtain transition, and _GoHome cleans up at
 * its midpoint.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class GameDirector : MonoBehaviour
{

	public  enum PhaseGame
	{
		Game,
		Finish,
        /// <summary>
        /// MaxVal is the number of phases and is used as the modulus in WaitToNext, so Finish wraps
        /// back to Game.
        /// </summary>
        MaxVal
	}

	public enum TypeFinishGame
	{
		None,
		Success,
		Lose,
        Try
	}

	public List<MiniGameBase> listMiniGames;

	[HideInInspector]
	public List<MiniGameBase> listMiniGamesOrdered;

	public PanelGameScene panelGameScene;

	[HideInInspector]
	public MiniGameBase currentMiniGame;

	private PhaseGame _phaseGame;

	public TypeFinishGame typeFinishGame;

	/// <summary>
	/// The setter calls ChangePhase even when the value is unchanged, so assigning the same phase
	/// runs its setup again.
	/// </summary>
	public PhaseGame phaseGame {
		get {
			return _phaseGame;
		}
		set {
			_phaseGame = value;
			ChangePhase ();
		}
	}

	public int numRewards;

	public int initialHappiness;
	public int earnedHappiness;	
	public int gemsCosts;
	public int numVideoShow;

    public Structs.ResultGame lastResult;

    public bool bestRecordPopupShowed;

	/// <summary>
	/// lifesLeft holds the current lives, and changeLifes is a pending change applied in
	/// SetupFinish after the panel has shown the old value; for example 3 lives and a loss give
	/// changeLifes -1, the panel gets 3 and -1, then lifesLeft becomes 2.
	/// </summary>
	private int lifesLeft;
	private int changeLifes;

	/// <summary>
	/// Counts wins passed to BalanceManager.CheckChangeDifficulty; only Start1PlayerSystem resets
	/// it.
	/// </summary>
	public int numGamesChangeDificulty;
	public int numTotalGames;

	public int NumTotalGames
    {
        get{
            return numTotalGames;
        }
        set{
            numTotalGames=value;
        }
    }
	public int numGamesSuccess;

	void Awake ()
	{
		GameManager.Instance.gameDirector = this;
		panelGameScene.gameObject.SetActive (false);

        // Each minigame prefab loads its data once, at Awake.
        foreach (MiniGameBase minigame in listMiniGames)
        {
            minigame.LoadData();
        }
	}

	IEnumerator WaitToNext (float max)
	{
		float t = 0;
		// Time is counted with scaled deltaTime, so a timeScale of 0 stalls the wait. Afterwards
		// the phase advances: Game (0) becomes 1, Finish, and Finish gives (1 + 1) % 2 = 0, Game.
		while (t <= max) {
			yield return new WaitForEndOfFrame ();
			t += Time.deltaTime;
		}
		phaseGame = (PhaseGame)(((int)phaseGame + 1) % (int)PhaseGame.MaxVal);
	}

    /// <summary>
    /// Starting at -1 makes the first PreloadMinigame increment land on index 0.
    /// </summary>
    private int preloadID=-1;
	private void ChangePhase ()
	{
		if (phaseGame == PhaseGame.Game) {
            // Entering Game with no lives left shows game over instead of a new minigame.
            if(lifesLeft>0)
			    SetupGame ();
            else{
                AudioManager.Instance.musicController.PMStingerGOver();
                SetupGameOver();
                
            }
		} else if (phaseGame == PhaseGame.Finish) {
			SetupFinish ();
		}
	}
	private void SetupGame ()
	{
		// GoHome removes this subscription itself, and so do FinishGame and TryGame.
		EventsManager.OnGoHome += GoHome;
		panelGameScene.panelFinishGame.gameObject.SetActive (false);
		panelGameScene.panelGameOver.gameObject.SetActive (false);
		GameManager.Instance.menuDirector.panelMiniGame.gameObject.SetActive (true);
        
        

        // Debug and tutorial runs index listMiniGames and normal runs index the ordered list,
        // matching how PreloadMinigame chose preloadID, so that method must run first.
        if(GameManager.Instance.DebugGame)
        {

            currentMiniGame = Instantiate(listMiniGames[preloadID]) as MiniGameBase;
        }        
        else{        
            if (GameManager.Instance.tutorialDirector.isRunningFirst)
                currentMiniGame = Instantiate(listMiniGames[preloadID]) as MiniGameBase;
            else
                currentMiniGame = Instantiate (listMiniGamesOrdered [preloadID]) as MiniGameBase;

        }

        Debug.Log("CREANDO juego... ");
        currentMiniGame.difficultyLevel = GameManager.Instance.currentDifficultyLevel;
		AnaliticsManager.MiniGameStarted (GameManager.Instance.currentDifficultyLevel, currentMiniGame.idAnalitics, "SP");
		GameManager.Instance.playerDirector.minigamesPlayed++;
	}	
	private void SetupFinish ()
	{
		GameManager.Instance.menuDirector.panelMiniGame.gameObject.SetActive (false);
        panelGameScene.panelGameOver.gameObject.SetActive (false);
		
        panelGameScene.panelFinishGame.gameObject.SetActive (true);
		// The panel receives lifesLeft before changeLifes is added on the next line.
		panelGameScene.panelFinishGame.SetupFinish (lifesLeft, changeLifes, typeFinishGame, numGamesSuccess, numTotalGames); 
		lifesLeft += changeLifes;
		// The win streak wraps after five: the panel shows 5, then the counter returns to 0.
		if (numGamesSuccess == 5)
			numGamesSuccess = 0;
	}

	private void SetupGameOver ()
	{
		EventsManager.OnGoHome += GoHome;
		panelGameScene.panelFinishGame.gameObject.SetActive (false);
		panelGameScene.panelGameOver.gameObject.SetActive (true);
		panelGameScene.panelGameOver.Setup (initialHappiness, earnedHappiness, gemsCosts);
		AnaliticsManager.GameOver (GameManager.Instance.currentDifficultyLevel, numTotalGames);
	}


	private void _GoHome ()
	{
		// It unsubscribes itself so it runs once per transition.
		EventsManager.OnFinishHalfTransition -= _GoHome;
		EventsManager.CastGoHome ();
		panelGameScene.panelFinishGame.gameObject.SetActive (false);
		panelGameScene.panelGameOver.gameObject.SetActive (false);
		// A live minigame exists only in the Game phase; in Finish, NextToGame has already
		// destroyed it.
		if (phaseGame == PhaseGame.Game)
			DestroyMinigame ();
		if (GameManager.Instance.isPaused)
			GameManager.Instance.DoPause ();
	}

	public void GoHome ()
	{
		EventsManager.OnFinishHalfTransition += _GoHome;
		EventsManager.OnGoHome -= GoHome;
		// Restores normal time in case a pause left timeScale at 0.
		Time.timeScale = 1;
        if (GameManager.Instance.DebugGame)
        {
            TransitionManager.Instance.ShowTranstion(panelGameScene.panel, GameManager.Instance.menuDirector.panelMainMenuTesting.panel, TransitionManager.TypeTransition.Curtain, 0f);
        }
        else
        {
            // Stores the number of minigames won as the last level for the current difficulty
            // mode.
            if (GameManager.Instance.difficultyMode == Structs.DifficultyMode.Easy)
                GameManager.Instance.playerDirector.lastLevelEasy = numTotalGames;
            else if (GameManager.Instance.difficultyMode == Structs.DifficultyMode.Medium)
                GameManager.Instance.playerDirector.lastLevelMedium = numTotalGames;
            else if (GameManager.Instance.difficultyMode == Structs.DifficultyMode.Hard)
                GameManager.Instance.playerDirector.lastLevelHard = numTotalGames;
            TransitionManager.Instance.ShowTranstion(panelGameScene.panel, GameManager.Instance.menuDirector.panelMainMenu.panel, TransitionManager.TypeTransition.Curtain, 0f);
        }
	}


	private void NextToGame ()
	{
		DestroyMinigame ();
		// An empty ordered list is rebuilt and preloadID reset to -1, so the next preload takes
		// index 0.
		if (listMiniGamesOrdered.Count == 0) {
			UtilsSHP.LoadListOrdered(out listMiniGamesOrdered ,listMiniGames);
            preloadID=-1;
		}
        
		PreloadMinigame();
		
		// Assigning Finish runs SetupFinish through the setter.
		phaseGame = PhaseGame.Finish;
	}



    public void PreloadMinigame(){

        // Moves to the next index. On passing the end the list is rebuilt and the index restarts,
        // for example with four entries 3 becomes 4, then 0.
        preloadID++;
        if(preloadID==listMiniGamesOrdered.Count){
            UtilsSHP.LoadListOrdered(out listMiniGamesOrdered ,listMiniGames);
            preloadID=0;
        }
        
        
        if(GameManager.Instance.DebugGame)
        {
            // Debug runs use the fixed test index and tutorial runs the tutorial index, both into
            // listMiniGames; each branch also sets the character for that minigame.
            preloadID = GameManager.Instance.idTestMiniGame;
            GameManager.Instance.characterDirector.currentID = listMiniGames[preloadID].idCharacter;
            Debug.Log("Cargando juego... " + listMiniGames[preloadID] + "Dif: " + GameManager.Instance.currentDifficultyLevel);
        }
        else{
            if (GameManager.Instance.tutorialDirector.isRunningFirst){
                preloadID = GameManager.Instance.tutorialDirector.idMinigameTutorial;
                GameManager.Instance.characterDirector.currentID = listMiniGames[preloadID].idCharacter;
                Debug.Log("Cargando juego... " + listMiniGames[preloadID] + "Dif: " + GameManager.Instance.currentDifficultyLevel);
            }
            else {
                GameManager.Instance.characterDirector.currentID = listMiniGamesOrdered[preloadID].idCharacter;
                Debug.Log("Cargando juego... " + listMiniGamesOrdered[preloadID] + "Dif: " + GameManager.Instance.currentDifficultyLevel);
            }
        }
    }

	public void Start1PlayerSystem ()
	{
        // First-run tutorial sessions are not counted in gamesPlayed.
        if(!GameManager.Instance.tutorialDirector.isRunningFirst)
		    GameManager.Instance.playerDirector.gamesPlayed++;
		initialHappiness = GameManager.Instance.playerDirector.happiness;
		earnedHappiness = 0;
		gemsCosts = 5;
		numVideoShow = 3;
		
		// Assigning null removes every earlier subscriber before FinishGame is added, leaving a
		// single handler.
		EventsManager.OnFinishGame = null;
		EventsManager.OnFinishGame += FinishGame;
		lifesLeft = 3;
		changeLifes = 0;
		numTotalGames = 0;
		numGamesSuccess = 0;
		numGamesChangeDificulty = 0;
        numRewards = 0;
		typeFinishGame = TypeFinishGame.None;
        // Setting the phase runs SetupGame at once with three lives, using preloadID as it stands.
        phaseGame = PhaseGame.Game;
		bestRecordPopupShowed = false;

	}

	public void FinishGame (Structs.ResultGame result)
	{
		EventsManager.OnGoHome -= GoHome;
        GameManager.Instance.menuDirector.SetMenuBackground();
		lastResult = result;
		if (result == Structs.ResultGame.Success) {
			numGamesSuccess++;
			numTotalGames++;
			numGamesChangeDificulty++;
			// Difficulty never rises in debug mode and is held at a maximum of 5.
			if (!GameManager.Instance.DebugGame && BalanceManager.CheckChangeDifficulty (numGamesChangeDificulty)) {
				GameManager.Instance.currentDifficultyLevel++;
				if (GameManager.Instance.currentDifficultyLevel > 5)
					GameManager.Instance.currentDifficultyLevel = 5;
			}
			changeLifes = 0;
			typeFinishGame = TypeFinishGame.Success;
			AnaliticsManager.MiniGameFinished (GameManager.Instance.currentDifficultyLevel, numTotalGames, currentMiniGame.idAnalitics, "SP", true, GameManager.Instance.difficultyMode.ToString ());
		} else {
			// A loss costs one life, applied in SetupFinish.
			changeLifes = -1;
			typeFinishGame = TypeFinishGame.Lose;
			AnaliticsManager.MiniGameFinished (GameManager.Instance.currentDifficultyLevel, numTotalGames, currentMiniGame.idAnalitics, "SP", false, GameManager.Instance.difficultyMode.ToString ());
		}
        NextToGame();
	}	

	public void TryGame(){
		EventsManager.OnGoHome -= GoHome;
		// Grants one life and goes to Finish; unlike FinishGame it neither destroys the current
		// minigame nor preloads the next one.
		changeLifes = 1;
		typeFinishGame = TypeFinishGame.Try;
		phaseGame = PhaseGame.Finish;
	}

	public void DestroyMinigame ()
	{
		// Removes the minigame object and its two UI panels; nothing happens when no minigame was
		// created.
		if (currentMiniGame != null) {
			Destroy (currentMiniGame.gameObject);
			Destroy (currentMiniGame.panelBase.gameObject);
			Destroy (currentMiniGame.panelBase.panelInfo.gameObject);
		}
	}	
}
