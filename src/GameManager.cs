/*
 * Global hub reached through a static Instance. The static constructor finds a GameObject named
 * GameManager, or creates one, and caches its component; other components store themselves in its
 * director fields. Awake keeps it alive across scene loads, caps the frame rate, restores the
 * sound and notification settings and runs LoadData. LoadData reads the debug flag, starts
 * analytics, creates the PlayerDirector and hooks the game service connection events. It also
 * holds session settings such as difficulty and mode, plus helpers for chance rolls, MD5 hex
 * strings, pausing and language choice.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using SmartLocalization; 
using System.Text;
using SA.Common.Pattern;


public class GameManager : MonoBehaviour {

    public bool DebugGame;


    public GameDirector gameDirector;
	public MultiGameDirector multiGameDirector;
	public MenuDirector menuDirector;
	public SkeletonsDirector skeletonsDirector;
	public CharacterDirector characterDirector;
	public PlayerDirector playerDirector;
	public PurchaseDirector purchaseDirector;
	public StageDirector stageDirector;
	public LoadingDirector loadingDirector;
	public TutorialDirector tutorialDirector;
	public FacebookDirector facebookDirector;
    public PlaneDirector planeDirector;


	public string currentLanguage;


	private static GameManager instance = null;

	public static GameManager Instance
	{
		get{ return instance;}
	}

	/// <summary>
	/// Runs on first use of the type, so Instance is the scene's existing object or a newly created
	/// one.
	/// </summary>
	static GameManager()
	{
		GameObject go = GameObject.Find("GameManager");
		if (go == null) {
			go = new GameObject("GameManager", typeof(GameManager));
		}
		instance = go.GetComponent<GameManager>();
	}

    public bool isSoundOn;
    public bool isNotificationsOn;

    public bool isPaused;
    public bool gameRuning;

	public bool isCenterConnected;
	
	void Awake ()
	{
		// Keeps the object and its director references through the Logo, Loading and GameFinal
		// scene changes.
		DontDestroyOnLoad (this.gameObject);
        Application.targetFrameRate = 30;

		EventsManager.OnChangeSound += ChangeSound;

		isSoundOn = PlayerPrefsX.GetBool ("SOUND_ACTIVE", true);
		isNotificationsOn = PlayerPrefsX.GetBool ("NOTIFICATION_ACTIVE", true);
		// Applies the stored sound setting right after reading it.
		ChangeSound ();

		LoadData ();
        Debug.LogWarning("ANDROID DEVICE ID: " + UtilsSHP.GetAndroidAdMobID());
	}

	public int idTestMiniGame;
	public Structs.ModeGame modeGameDebug;
	public int currentDifficultyLevel;
	public Structs.ModeGame modeGame;
	public Structs.PartyGame partyGame;
	public Structs.DifficultyMode difficultyMode;
	private void LoadData ()
	{		
        DebugGame = PlayerPrefsX.GetBool("IS_DEBUG", false);
		AnaliticsManager.StartAnalitics ();
		
		// PlayerDirector is created with new, not added as a component.
		playerDirector = new PlayerDirector ();

        Debug.Log("Current idioma GAMEMANAGER " + LanguageManager.Instance.defaultLanguage);

        UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
		UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisConnected;



	}

	private void OnAchivmentsLoaded(GooglePlayResult result) {	
		GooglePlayManager.ActionAchievementsLoaded -= OnAchivmentsLoaded;
		if(result.IsSucceeded) {
			Debug.Log ("Total Achievements:" + Singleton<GooglePlayManager>.Instance.Achievements.Count.ToString ());
		} else {
			Debug.Log ("Achievements Loaded error: " + result.Message);
		}
	}

	void OnPlayerConnected() {
		Debug.Log("Connected!");
		isCenterConnected = true;
    }

	void OnPlayerDisConnected() {
		Debug.Log("Disconnected!");
		isCenterConnected = false;
	}

	private void ChangeSound () {
        // Saves the current isSoundOn and pauses all audio when it is off.
        PlayerPrefsX.SetBool ("SOUND_ACTIVE", isSoundOn);
        AudioListener.pause = !isSoundOn;
	}

	public bool Lotery (float percentage)
	{
		bool fate = false;
		// Returns true when a float in 0 to 100 is at most percentage; for example 25 gives about
		// a one-in-four chance, and 100 always gives true.
		float random = UnityEngine.Random.Range (0f, 100f);
		if (random <= percentage) {
			fate = true;
		}
		return fate;
	}

    public string GetMd5Hash (MD5 md5Hash, string input) {
                
        byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));

        StringBuilder sBuilder = new StringBuilder();
                
        for (int i = 0; i < data.Length; i++)
        {
            // "x2" writes each byte as two lowercase hex digits, so a 16-byte MD5 digest becomes
            // 32 characters.
            sBuilder.Append(data[i].ToString("x2"));
        }

        return sBuilder.ToString();
    }

    public void DoPause() {
        // Toggles timeScale between 0 and 1 and broadcasts the new paused state.
        if (!isPaused)
            Time.timeScale = 0;
        else Time.timeScale = 1;
        isPaused = !isPaused;
        EventsManager.CastPauseGame(isPaused);
    }

    public void ActiveLanguage()
    {
        // A saved language takes priority; otherwise the default is es on Spanish systems and en
        // elsewhere.
        if(Application.systemLanguage==SystemLanguage.Spanish)
            currentLanguage = PlayerPrefs.GetString ("CURRENT_LANGUAGE", "es");
        else currentLanguage =  PlayerPrefs.GetString ("CURRENT_LANGUAGE", "en");
        LanguageManager.Instance.ChangeLanguage (currentLanguage);

    }
}
