/*
 * Runs a multiplayer party as a repeating cycle of phases: round info, player info, ready, the
 * minigame and its result, after which the phase wraps back to round. Assigning phaseGame calls
 * ChangePhase, which shows a panel, starts a timed advance or assigns the phase again to skip
 * ahead, so one assignment can pass through several phases. LoadFileTurns reads the party schedule
 * from a text file into turns of matches. Only SetupResult advances currentIdTurn and
 * currentIdMatch through that schedule. Minigames are created and destroyed around curtain
 * transitions through EventsManager events, and FinishGame scores the players before moving to the
 * result phase.
 */
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MultiGameDirector : MonoBehaviour
{
    /// <summary>
    /// Awake loads data for each prefab here. In debug mode SetGame instantiates straight from this
    /// unordered list, using idTestMiniGame as the index.
    /// </summary>
    public List<MiniGameBase> listMiniGamesVersus;
    public List<MiniGameBase> listMiniGamesCoop;

    /// <summary>
    /// Filled by PreselectIdGame from the source list for the current mode. Outside debug mode,
    /// CreateGame instantiates entry currentIdGame of the matching list.
    /// </summary>
    [HideInInspector] public List<MiniGameBase> listMiniGamesSingleOrdered;
    [HideInInspector] public List<MiniGameBase> listMiniGamesVersusOrdered;
    [HideInInspector] public List<MiniGameBase> listMiniGamesCoopOrdered;

    public PanelMultiGameScene panelMultiGameScene;
    /// <summary>
    /// Holds the prefab chosen by PreselectIdGame until SetGame replaces it with the spawned
    /// instance, which DestroyMinigame later removes.
    /// </summary>
    public MiniGameBase currentMiniGame;
    private PhaseGame _phaseGame;
    public PhaseGame phaseGame
    {
        get
        {
            return this._phaseGame;
        }
        set
        {
            // Every assignment runs ChangePhase, even one that repeats the current value.
            // ChangePhase may assign again, so a single set can jump forward more than one phase.
            this._phaseGame = value;
            this.ChangePhase();
        }
    }

    public int currentIdGame;
    public int idProfilePlayer1;
    public int idProfilePlayer2;

    public List<ProfileSerializable> listProfilesPlayers;
    public enum PhaseGame
    {
        /// <summary>
        /// MaxVal is not a playable phase. It is the count (5) that WaitToNext uses to wrap Result
        /// back to Round.
        /// </summary>
        Round,InfoPlayers,Ready,Game,Result,MaxVal
    }

    private bool isPaused;

    /// <summary>
    /// Counts turns finished since the difficulty was last raised, and goes back to zero whenever
    /// it reaches numTurnsChangeDificulty.
    /// </summary>
    private int numTurnsPlayed;
    private int numTurnsChangeDificulty;

    /// <summary>
    /// Stored by FinishGame and handed to the result panel by SetupResult.
    /// </summary>
    private Structs.ResultGame lastResult;

    private void Awake()
    {
        GameManager.Instance.multiGameDirector = this;

        // Only the versus and coop lists are loaded here, because single-player matches take their
        // minigames from gameDirector.listMiniGames.
        foreach (MiniGameBase miniGame in this.listMiniGamesVersus)
        {
            miniGame.LoadData();
        }
        foreach (MiniGameBase miniGame in this.listMiniGamesCoop)
        {
            miniGame.LoadData();
        }
    }

    /// <summary>
    /// Adds up scaled frame time, so while Time.timeScale is 0 the counter stops and the wait lasts
    /// until play resumes. After at least max seconds it moves to the next phase. For example,
    /// Result (4) plus one is 5, and 5 % 5 wraps to Round (0).
    /// </summary>
    IEnumerator WaitToNext(float max)
    {
        float counter = 0;
        while (counter <= max)
        {
            yield return new WaitForEndOfFrame();
            counter = counter + Time.deltaTime;
        }
        this.phaseGame = (PhaseGame)(((int)this.phaseGame + 1) % (int)PhaseGame.MaxVal);
    }

    void ChangePhase()
    {
        if (this.phaseGame == PhaseGame.Round)
        {
            // A round panel appears at the start of each turn (match index 0) and once every turn
            // is played. Otherwise the next match of the same turn goes straight to player info.
            if (currentIdTurn == listTurns.Count || currentIdMatch == 0)
            {
                SetupRound();
            } else
                this.phaseGame = PhaseGame.InfoPlayers;
        }
        else if (this.phaseGame == PhaseGame.InfoPlayers)
        {
            SetupInfo();
        }
        else if (this.phaseGame == PhaseGame.Ready)
        {
            // Single-player matches skip the ready panel, so the curtain in SetupGame then starts
            // from the player info panel.
            if(GameManager.Instance.modeGame!= Structs.ModeGame.Single)
                SetupReady();
            else
                this.phaseGame = PhaseGame.Game;
        }
        else if (this.phaseGame == PhaseGame.Game)
        {
            SetupGame();
        }
        else if (this.phaseGame == PhaseGame.Result)
        {
            SetupResult();
        }
    }

    void DisablePanels()
    {
        this.panelMultiGameScene.panelMultiInfoRound.gameObject.SetActive(false);
        this.panelMultiGameScene.panelMultiInfoPlayers.gameObject.SetActive(false);
        this.panelMultiGameScene.panelMultiReady.gameObject.SetActive(false);
        this.panelMultiGameScene.panelMultiResult.gameObject.SetActive(false);
        this.panelMultiGameScene.panelMultiEndParty.gameObject.SetActive(false);
    }

    /// <summary>
    /// Unlike SetupInfo and SetupResult, this method starts no WaitToNext.
    /// </summary>
    void SetupRound()
    {
        DisablePanels();
        this.panelMultiGameScene.panelMultiInfoRound.gameObject.SetActive(true);
        this.panelMultiGameScene.panelMultiInfoRound.Setup();
    }

    /// <summary>
    /// Panel visible just before the minigame starts. SetupGame and SetupResult use it as the
    /// source panel of their transitions.
    /// </summary>
    UIPanel previusPanelGame;
    void SetupInfo()
    {
        DisablePanels();
        this.previusPanelGame = this.panelMultiGameScene.panelMultiInfoPlayers.panel;
        this.panelMultiGameScene.panelMultiInfoPlayers.gameObject.SetActive(true);

        // Debug mode ignores the schedule and always pairs profiles 0 and 1 in the debug mode.
        if (GameManager.Instance.DebugGame)
        {
            GameManager.Instance.modeGame = GameManager.Instance.modeGameDebug;
            this.idProfilePlayer1 = 0;
            this.idProfilePlayer2 = 1;
        }
        else
        {
            // Copies the current match into the active mode and the two profile indices. For
            // single-player matches idProfilePlayer2 holds 0, because LoadFileTurns sets it only
            // for CP and VS.
            GameManager.Instance.modeGame = this.listTurns[currentIdTurn].listMatches[currentIdMatch].modeGame;
            this.idProfilePlayer1 = this.listTurns[currentIdTurn].listMatches[currentIdMatch].idProfilePlayer1;
            this.idProfilePlayer2 = this.listTurns[currentIdTurn].listMatches[currentIdMatch].idProfilePlayer2;
        }

        switch (GameManager.Instance.modeGame)
        {
            case Structs.ModeGame.Single:
                PreselectIdGame(GameManager.Instance.gameDirector.listMiniGames, out this.listMiniGamesSingleOrdered);
                break;

            case Structs.ModeGame.Versus:
                PreselectIdGame(this.listMiniGamesVersus, out this.listMiniGamesVersusOrdered);
                break;

            case Structs.ModeGame.Cooperative:
                PreselectIdGame(this.listMiniGamesCoop, out this.listMiniGamesCoopOrdered);
                break;
        }

        this.panelMultiGameScene.panelMultiInfoPlayers.ClearScreen();
        this.panelMultiGameScene.panelMultiInfoPlayers.InitAnimations();

        // Player info stays up 2 seconds for one player and 4.5 seconds for two before WaitToNext
        // moves on to Ready.
        if (GameManager.Instance.modeGame == Structs.ModeGame.Single)
        {
            StartCoroutine(WaitToNext(2.0f));
        }
        else
            StartCoroutine(WaitToNext(04.5f));
    }

    /// <summary>
    /// As with SetupRound, no WaitToNext is started here.
    /// </summary>
    void SetupReady()
    {
        DisablePanels();
        this.previusPanelGame = this.panelMultiGameScene.panelMultiReady.panel;
        this.panelMultiGameScene.panelMultiReady.gameObject.SetActive(true);

        TransitionManager.Instance.ShowTranstion(this.panelMultiGameScene.panelMultiInfoPlayers.panel,this.panelMultiGameScene.panelMultiReady.panel,
            TransitionManager.TypeTransition.SlideNormal, 0f);

        this.panelMultiGameScene.panelMultiReady.Setup();
    }
   

    /// <summary>
    /// Builds the ordered list for one mode and points currentIdGame and currentMiniGame at the
    /// game to play; outside debug mode that is entry 0 of the ordered list. In debug mode
    /// idTestMiniGame indexes the unordered list, which is the same list SetGame later instantiates
    /// from.
    /// </summary>
    void PreselectIdGame(List<MiniGameBase> listGames, out List<MiniGameBase> listGamesOrdered)
    {
        UtilsIXROVEL.LoadListOrdered(out listGamesOrdered,
           listGames);

        this.currentIdGame = 0;

        if (GameManager.Instance.DebugGame)
        {
            this.currentIdGame = GameManager.Instance.idTestMiniGame;
            this.currentMiniGame = listGames[this.currentIdGame];
        }
        else
        {
            this.currentMiniGame = listGamesOrdered[this.currentIdGame];
        }
    }

    /// <summary>
    /// Spawns a fresh copy of the chosen prefab and gives it the party's current difficulty, which
    /// SetupResult may raise between turns.
    /// </summary>
    void CreateGame(List<MiniGameBase> listGames)
    {
        Debug.Log(this.currentIdGame);
        this.currentMiniGame = Instantiate(listGames[this.currentIdGame]) as MiniGameBase;
        this.currentMiniGame.difficultyLevel = GameManager.Instance.currentDifficultyLevel;
    }

    void SetGame()
    {
        // Unsubscribing first makes this run once per curtain, even though SetupGame subscribes it
        // again for every match.
        EventsManager.OnFinishHalfTransition -= SetGame;

        // Clears the previous scores, so a result that awards no points shows zero rather than the
        // last match's value.
        this.listProfilesPlayers[this.idProfilePlayer1].lastMinigamePoints = 0;
        this.listProfilesPlayers[this.idProfilePlayer2].lastMinigamePoints = 0;

        switch (GameManager.Instance.modeGame)
        {
            case Structs.ModeGame.Single:
                if (GameManager.Instance.DebugGame)
                    CreateGame(GameManager.Instance.gameDirector.listMiniGames);
                else
                    CreateGame(this.listMiniGamesSingleOrdered);
                break;

            case Structs.ModeGame.Versus:
                if (GameManager.Instance.DebugGame)
                    CreateGame(this.listMiniGamesVersus);
                else
                    CreateGame(this.listMiniGamesVersusOrdered);
                break;

            case Structs.ModeGame.Cooperative:
                if (GameManager.Instance.DebugGame)
                    CreateGame(this.listMiniGamesCoop);
                else
                    CreateGame(this.listMiniGamesCoopOrdered);
                break;
        }
    }

    void SetupGame()
    {
        // Lets the home action abort the running minigame. FinishGame and GoHome remove this
        // subscription again.
        EventsManager.OnGoHome += GoHome;
        // The minigame is not created here. SetGame creates it when the curtain transition raises
        // its half-way event.
        EventsManager.OnFinishHalfTransition += SetGame;

        TransitionManager.Instance.ShowTranstion(this.previusPanelGame,
             GameManager.Instance.menuDirector.panelMiniGame.panel, TransitionManager.TypeTransition.Curtain, 0f);
    }

    void SetupResult()
    {
        this.panelMultiGameScene.panelMultiResult.result = this.lastResult;
        // Advances to the next match, and after the last match of a turn moves on to the next
        // turn. Example: with numTurnsChangeDificulty 2, the level goes from 1 to 2 after the
        // second turn and to 3 after the fourth, and never rises above 5.
        this.currentIdMatch++;
        if (this.currentIdMatch == this.listTurns[this.currentIdTurn].listMatches.Count)
        {
            this.currentIdMatch = 0;
            this.currentIdTurn++;

            this.numTurnsPlayed++;
            if(this.numTurnsPlayed== this.numTurnsChangeDificulty)
            {
                if(GameManager.Instance.currentDifficultyLevel<5)
                    GameManager.Instance.currentDifficultyLevel++;
                this.numTurnsPlayed = 0;
            }
        }

        TransitionManager.Instance.ShowTranstion(this.previusPanelGame,
            this.panelMultiGameScene.panelMultiResult.panel,TransitionManager.TypeTransition.SlideNormal,0f);

        this.panelMultiGameScene.panelMultiResult.Setup();
        // After 2 seconds the phase wraps to Round, where ChangePhase chooses between the round
        // panel and the next match.
        StartCoroutine(WaitToNext(2.0f));
    }

    void _GoHome()
    {
        // Runs at the half-way point of the curtain started by GoHome, and unsubscribes so later
        // transitions don't call it.
        EventsManager.OnFinishHalfTransition -= _GoHome;

        this.panelMultiGameScene.panelMultiEndParty.gameObject.SetActive(false);
        this.panelMultiGameScene.panelMultiInfoPlayers.gameObject.SetActive(false);
        this.panelMultiGameScene.panelMultiInfoRound.gameObject.SetActive(false);
        this.panelMultiGameScene.panelMultiReady.gameObject.SetActive(false);
        this.panelMultiGameScene.panelMultiResult.gameObject.SetActive(false);

        // During the Game phase the minigame instance is still alive. After FinishGame the phase
        // is already Result and the minigame has been destroyed.
        if (this.phaseGame == PhaseGame.Game)
        {
            DestroyMinigame();
        }

        if (GameManager.Instance.DebugGame)
            GameManager.Instance.menuDirector.panelMainMenuTesting.transform.localPosition = Vector3.zero;
        else
            GameManager.Instance.menuDirector.panelMainMenu.transform.localPosition = Vector3.zero;

        // si estaba en pausa se resetea.
        if (GameManager.Instance.isPaused)
        {
            GameManager.Instance.DoPause();
        }
    }

    /// <summary>
    /// Removing itself from OnGoHome first means a second home event can't start another curtain
    /// while this one runs.
    /// </summary>
    public void GoHome()
    {
        EventsManager.OnGoHome -= GoHome;
        EventsManager.OnFinishHalfTransition += _GoHome;

        // Restores normal time, since DoPause sets Time.timeScale to 0.
        Time.timeScale = 1;

        if (GameManager.Instance.DebugGame)
            TransitionManager.Instance.ShowTranstion(this.panelMultiGameScene.panel,
                GameManager.Instance.menuDirector.panelMainMenuTesting.panel, TransitionManager.TypeTransition.Curtain, 0f);
        else
            TransitionManager.Instance.ShowTranstion(this.panelMultiGameScene.panel,
                GameManager.Instance.menuDirector.panelMainMenu.panel, TransitionManager.TypeTransition.Curtain, 0f);
    }

    /// <summary>
    /// Swaps the round panel for the end-of-party panel; nothing here changes the phase.
    /// </summary>
    public void SetupEndParty()
    {
        this.panelMultiGameScene.panelMultiInfoRound.gameObject.SetActive(false);
        this.panelMultiGameScene.panelMultiEndParty.gameObject.SetActive(true);
        this.panelMultiGameScene.panelMultiEndParty.Setup();
    }

    /// <summary>
    /// currentIdTurn indexes listTurns and currentIdMatch indexes that turn's listMatches.
    /// currentIdTurn equal to listTurns.Count means every turn has been played.
    /// </summary>
    private int currentIdTurn, currentIdMatch;
    struct TurnParty
    {
        public List<MatchParty> listMatches;
    }

    struct MatchParty
    {
        public Structs.ModeGame modeGame;
        public int idProfilePlayer1;
        public int idProfilePlayer2;
    }

    private List<TurnParty> listTurns;

    /// <summary>
    /// Reads the schedule for the current number of profiles and the party length. With 3 profiles
    /// and longParty 2 the resource is PartySetup/Party3P2. Each line is one turn, and each item
    /// separated by '#' is one match.
    /// </summary>
    void LoadFileTurns(int longParty)
    {
        var numPlayers = this.listProfilesPlayers.Count;

        this.listTurns = new List<TurnParty>();
        string[] lines = UtilsIXROVEL.GetLinesFromFile("PartySetup/Party" + numPlayers + "P" + longParty);
        for (int i = 0; i < lines.Length; i++)
        {
            string[] matchsLines = lines[i].Split(new[] { "#" }, System.StringSplitOptions.RemoveEmptyEntries);
            TurnParty turnParty = new TurnParty();
            turnParty.listMatches = new List<MatchParty>();
            for (int t = 0; t < matchsLines.Length; t++)
            {
                MatchParty matchParty = new MatchParty();
                // The first two characters are the mode code and the rest are comma-separated,
                // 1-based profile numbers. For example, VS1,3 gives Versus with profiles 0 and 2,
                // and SP2 gives Single with profile 1.
                string str = matchsLines[t][0] + "" + matchsLines[t][1];
                var partsMatch = matchsLines[t].Substring(2).Split(new[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);

                matchParty.idProfilePlayer1 = int.Parse(partsMatch[0]) - 1;
                // Any other code leaves modeGame and idProfilePlayer2 at their default values.
                if (str == "SP")
                {
                    matchParty.modeGame = Structs.ModeGame.Single;
                } else if (str == "CP")
                {
                    matchParty.modeGame = Structs.ModeGame.Cooperative;
                    matchParty.idProfilePlayer2 = int.Parse(partsMatch[1]) - 1;
                }
                else if (str == "VS")
                {
                    matchParty.modeGame = Structs.ModeGame.Versus;
                    matchParty.idProfilePlayer2 = int.Parse(partsMatch[1]) - 1;
                }

                turnParty.listMatches.Add(matchParty);
            }

            this.listTurns.Add(turnParty);
        }
    }

    /// <summary>
    /// Switches between frozen and normal time. Its flag is separate from
    /// GameManager.Instance.isPaused, which is the one _GoHome checks.
    /// </summary>
    public void DoPause()
    {
        if (this.isPaused)
            Time.timeScale = 1;
        else
            Time.timeScale = 0;

        this.isPaused = !this.isPaused;
    }

    public void StartMultiSystem(int longParty)
    {
        // Clearing the event first leaves FinishGame as its only handler, so starting another
        // party doesn't score each result twice.
        EventsManager.OnFinishGame = null;

        EventsManager.OnFinishGame += FinishGame;

        LoadFileTurns(longParty);
        this.currentIdTurn = 0;
        this.currentIdMatch = 0;
        this.numTurnsPlayed = 0;

        if (!GameManager.Instance.DebugGame)
        {
            GameManager.Instance.currentDifficultyLevel = 1;
        }

        // Short parties (length 2 or less) raise the difficulty after every turn; longer ones
        // raise it after every second turn.
        if (longParty <= 2)
        {
            this.numTurnsChangeDificulty = 1;
        }
        else
        {
            this.numTurnsChangeDificulty = 2;
        }

        // Starts the cycle. Because currentIdMatch is 0, the round panel is shown first.
        this.phaseGame = PhaseGame.Round;
    }

    /// <summary>
    /// Sorts by currentGamePoints, highest first, by repeatedly moving the largest profile to a new
    /// list. Only a strictly greater score replaces the candidate, so tied profiles keep their
    /// order; for example, points 5, 9, 5 give 9, then the first 5, then the second. The list must
    /// not be empty, and stored profile indices afterwards refer to the new positions.
    /// </summary>
    public void OrderProfilesByCurrentPoints()
    {
        ProfileSerializable profileBigger = this.listProfilesPlayers[0];
        List<ProfileSerializable> listProfilesOrdered = new List<ProfileSerializable>();
        while (this.listProfilesPlayers.Count > 0)
        {
            foreach (var profilePlayer in this.listProfilesPlayers)
            {
                if (profilePlayer.currentGamePoints > profileBigger.currentGamePoints)
                {
                    profileBigger = profilePlayer;
                }
            }
            listProfilesOrdered.Add(profileBigger);
            this.listProfilesPlayers.Remove(profileBigger);
            if (this.listProfilesPlayers.Count > 0)
            {
                profileBigger = this.listProfilesPlayers[0];
            }
        }
        this.listProfilesPlayers = listProfilesOrdered;
    }

    /// <summary>
    /// Moves to the result phase without scoring: unlike FinishGame it awards no points and leaves
    /// lastResult unchanged.
    /// </summary>
    void PrevFinishGame()
    {
        EventsManager.OnFinishHalfTransition -= PrevFinishGame;
        GameManager.Instance.menuDirector.SetMenuBackground();

        this.phaseGame = PhaseGame.Result;
        DestroyMinigame();
    }

    void SetProfilePoints(Structs.ResultGame result, Structs.ResultGame resultWin,Structs.ResultGame resultLose, int idProfile)
    {
        // At difficulty level 3 a win is worth 10 + 30 = 40 points and a loss costs 15. Results
        // that match neither case give no points.
        int pointsToWin = 10 + GameManager.Instance.currentDifficultyLevel * 10;
        int pointsToLose = -5 * GameManager.Instance.currentDifficultyLevel;

        // Single and Coop score on Success or Lose; Versus compares against the given win and lose
        // results.
        if ((GameManager.Instance.modeGame != Structs.ModeGame.Versus && result == Structs.ResultGame.Success)
            || (GameManager.Instance.modeGame == Structs.ModeGame.Versus && result == resultWin))
        {
            this.listProfilesPlayers[idProfile].lastMinigamePoints = pointsToWin;
            this.listProfilesPlayers[idProfile].currentRoundGamePoints += pointsToWin;
        }
        else if ((GameManager.Instance.modeGame != Structs.ModeGame.Versus && result == Structs.ResultGame.Lose)
            || (GameManager.Instance.modeGame == Structs.ModeGame.Versus && result == resultLose))
        {
            this.listProfilesPlayers[idProfile].lastMinigamePoints = pointsToLose;
            this.listProfilesPlayers[idProfile].currentRoundGamePoints += pointsToLose;
        }
    }

    /// <summary>
    /// Player 1 is scored with WinPlayer1 counting as the win. Player 2 is scored with the two
    /// results swapped, and only outside single-player mode.
    /// </summary>
    public void FinishGame(Structs.ResultGame result)
    {
        EventsManager.OnGoHome -= GoHome;

        SetProfilePoints(result,Structs.ResultGame.WinPlayer1, Structs.ResultGame.WinPlayer2, this.idProfilePlayer1);

        if (GameManager.Instance.modeGame != Structs.ModeGame.Single)
        {
            SetProfilePoints(result,Structs.ResultGame.WinPlayer2, Structs.ResultGame.WinPlayer1, this.idProfilePlayer2);
        }

        this.lastResult = result;
        GameManager.Instance.menuDirector.SetMenuBackground();

        // Setting the phase runs SetupResult at once, so the result panel is set up before the
        // minigame is destroyed.
        this.phaseGame = PhaseGame.Result;
        DestroyMinigame();
    }

    public void DestroyMinigame()
    {
        // The minigame's panel and its info panel are separate objects, so each must be destroyed
        // along with the minigame.
        Destroy(this.currentMiniGame.gameObject);
        Destroy(this.currentMiniGame.panelBase.gameObject);
        Destroy(this.currentMiniGame.panelBase.panelInfo.gameObject);
    }

    public int CurrentIdTurn
    {
        get
        {
            return this.currentIdTurn;
        }
    }

    /// <summary>
    /// Valid only after StartMultiSystem has loaded the schedule.
    /// </summary>
    public int TotalTurns
    {
        get
        {
            return this.listTurns.Count;
        }
    }

    // Devuelve si se han jugado todos los turnos.
    public bool CheckEndParty()
    {
        return this.currentIdTurn == this.listTurns.Count;
    }
}
