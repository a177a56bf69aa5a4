/*
 * Holds the menu panels and cameras and registers with GameManager. On Awake it sets the language,
 * loads saved profiles and shows either the testing menu or the main menu depending on the debug
 * flag. It subscribes background, music, stats, achievement and tutorial checks to OnGoHome so
 * that coming back from a game refreshes the menu, and it applies background color change events
 * to the camera.
 */
using UnityEngine;

public class MenuDirector : MonoBehaviour
{ 
	[Header ("Menu Panels")]
	public PanelMenuTesting  	panelMainMenuTesting;
	public PanelMainMenu  	    panelMainMenu;
    public PanelMultiplayer     panelMultiplayer;
	public PanelSettings        panelSettings;
	public PanelProfile  		panelProfile;
    public PanelStore           panelStore;
	public PanelMiniGame  		panelMiniGame;
    public PanelShowMessage     panelShowMessage;
	
    public GameObject scrollMainMenu;

	[Header ("Main Camera Background")]
	public Camera       mainCameraBackground;
	public Color        genericBackgroundColor;
    public CameraMainMenuController cameraMainMenuController;
    public Camera cameraGame;

    void Awake()
    {
        GameManager.Instance.menuDirector = this;

        GameManager.Instance.ActiveLanguage();

        SaveLoadProfiles.LoadAll();

        // Start runs after this and calls ActiveBackgroundMenu(false), which leaves the scroll
        // background hidden.
        ActiveBackgroundMenu(!GameManager.Instance.DebugGame);

        panelMainMenuTesting.gameObject.SetActive(GameManager.Instance.DebugGame);
        panelMainMenu.gameObject.SetActive(!GameManager.Instance.DebugGame);
        panelMultiplayer.gameObject.SetActive(false);
        panelSettings.gameObject.SetActive(false);
        panelProfile.gameObject.SetActive(false);
        
        EventsManager.OnGoHome += SetMenuBackground;
        EventsManager.OnGoHome += SetMenuMusic;
        EventsManager.OnGoHome += SetStats;
        // Reaching the panel through GameManager.Instance.menuDirector works because that field
        // was set at the top of Awake.
        EventsManager.OnGoHome += GameManager.Instance.menuDirector.panelProfile.achievementsManager.CheckAnyAchievementsClaimWithSetup;
        EventsManager.OnGoHome += CheckTutorial;


        EventsManager.OnChangeBackgroundColor += SetBackgroundColor;
    }
	void Start ()
	{       
		SetBackgroundColor (genericBackgroundColor);
        SetMenuMusic();
        ActiveBackgroundMenu(false);
        CheckTutorial();
	}

    void CheckTutorial()
    {
        // The achievements tutorial starts only when all three hold: it is not finished, the
        // avatar is still "NullAvatar", and the first achievement's claim button is active.
        if (!GameManager.Instance.tutorialDirector.isFinishedAchiev && panelMainMenu.panelMainMenuButtons.avatar.spriteName == "NullAvatar" && GameManager.Instance.menuDirector.panelProfile.achievementsManager.listAchievements[0].buttonClaim.activeSelf)
           GameManager.Instance.tutorialDirector.StartTutorialAchiev();
    }

    public void ShowMessage(string msg)
    {
        panelShowMessage.ShowMessage(msg);
    }

	public void ActiveBackgroundMenu (bool active)
	{
		scrollMainMenu.SetActive (active);
	}


	public void SetMenuMusic ()
	{
		// Menu music plays except during the first tutorial run while it is in Phase23.
		if (!GameManager.Instance.tutorialDirector.isRunningFirst || GameManager.Instance.tutorialDirector.phase != TutorialDirector.TutorialPhase.Phase23) 
			AudioManager.Instance.musicController.PMMenu ();
	}

	public void SetMenuBackground ()
	{
		SetBackgroundColor (genericBackgroundColor);
	}

	public void SetBackgroundColor (Color color)
	{
		mainCameraBackground.backgroundColor = color;
	}

    public void SetStats()
    {
        EventsManager.CastChangePlayerStats();
    }
}
