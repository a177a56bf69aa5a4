/*
 * Drives the main menu header and bottom navigation. The four screens sit in a UIGrid whose cell
 * width is the screen width in UI units. Each navigation handler recolours the buttons, fades the
 * backgrounds, centres the scroll on its screen and sets up that screen and its audio. Awake
 * subscribes four handlers to EventsManager and OnDestroy removes the same four. The stage screen
 * reverses what the other screens do: backgrounds fade out, beach audio and airplane volume go on,
 * and the background menu is activated.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanelMainMenuButtons : MonoBehaviour {

	/// <summary>
	/// Which bottom button SetMainButtons highlights.
	/// </summary>
	public enum TypeButton
	{
		Collection,
		Home,
		Scenes,
		Shop
	}

	[Header ("PLAYER INFO")]
	public UILabel labGems;
	public UILabel labHappiness;
	public UISprite sprHappyness;
	public UISprite sprGems;
	public UISprite avatar;

	[Header ("BUTTONS")]
	public UIWidget containerLowButtons;
	public List<GameObject> listLowButtons;
	public UISprite buttonCollection;
	public UISprite buttonHome;
	public UISprite buttonScenes;
	public UISprite buttonShop;
	public TypeButton typeButtonActive;

	[Header ("COLORS")]
	public Color colorSelected;
	public Color colorNoSelected;

	[Header ("GENERAL")]
	public GameObject containerGems;
	public GameObject containerHappiness;
	public TweenScale tweenHappiness;
	public UIRoot mRoot;
	public GameObject alertStage;
	public GameObject alertProfile;
	public GameObject alertPlane;
	public UISprite background;
	public UITexture background2;
	public UIGrid gridMenu;
	[Header ("SCREENS")]
	public PanelCollectionScreen collectionScreen;
	public PanelMainScreen mainScreen;
	public PanelStage stageScreen;
	public PanelStore shopScreen;

	public UICenterOnChild centerScroll;

	void Awake ()
	{ 
		EventsManager.OnChangePlayerStats += ChangeStats;
		// Keeps the happiness tween from running on its own at load.
		tweenHappiness.enabled = false;
		ChangeStats ();
		// Cell width in NGUI units is screen pixels times pixelSizeAdjustment, e.g. 1080 × 1.25 =
		// 1350.
		gridMenu.cellWidth = NGUITools.screenSize.x * mRoot.pixelSizeAdjustment;

		// Each screen widget is rounded to the cell width so that centring on one screen shows
		// exactly that screen.
		collectionScreen.widget.width = Mathf.RoundToInt (gridMenu.cellWidth);
		mainScreen.widget.width = Mathf.RoundToInt (gridMenu.cellWidth);
		stageScreen.widget.width = Mathf.RoundToInt (gridMenu.cellWidth);
		shopScreen.widget.width = Mathf.RoundToInt (gridMenu.cellWidth);
		EventsManager.OnActiveProfileAlert += ActiveProfileAlert;
		EventsManager.OnActiveStageAlert += ActiveStageAlert;

		EventsManager.OnChangeAvatar += ChangeAvatar;
		// The handlers are called directly here so the labels, alerts and avatar are correct
		// before any event fires.
		GameManager.Instance.menuDirector.panelProfile.achievementsManager.CheckAnyAchievementsClaimWithSetup ();
		ActiveStageAlert ();
		ChangeAvatar();

	}

	/// <summary>
	/// The events are reached through the type, so they keep this instance's handlers. Without
	/// removal, a later event would run against destroyed components.
	/// </summary>
	private void OnDestroy(){
		EventsManager.OnChangePlayerStats -= ChangeStats;
		EventsManager.OnActiveProfileAlert -= ActiveProfileAlert;
		EventsManager.OnActiveStageAlert -= ActiveStageAlert;
		EventsManager.OnChangeAvatar -= ChangeAvatar;
	}

	void Start ()
	{
		AudioManager.Instance.soundController.airplane.volume = 0;
		// Start runs after every Awake in the scene, so the collection screen is set up once its
		// references exist.
		collectionScreen.Setup ();
	}

	void ChangeAvatar ()
	{
		// Falls back to the "NullAvatar" sprite when no avatar has been saved.
		avatar.spriteName = PlayerPrefs.GetString ("AVATAR_SELECTED", "NullAvatar");
	}

	void ChangeStats ()
	{
		labGems.text = GameManager.Instance.playerDirector.gems.ToString ();
		labHappiness.text = GameManager.Instance.playerDirector.happiness.ToString ();
	}

	/// <summary>
	/// Clears all four buttons and then tints only the active one. An enum value outside the four
	/// leaves none highlighted.
	/// </summary>
	void SetMainButtons ()
	{
		buttonCollection.color = colorNoSelected;
		buttonHome.color = colorNoSelected;
		buttonScenes.color = colorNoSelected;
		buttonShop.color = colorNoSelected;
		if(typeButtonActive == TypeButton.Collection)
		{
			buttonCollection.color = colorSelected;
		}else if(typeButtonActive == TypeButton.Home)
		{
			buttonHome.color = colorSelected;
		}else if(typeButtonActive == TypeButton.Scenes)
		{
			buttonScenes.color = colorSelected;
		}else if(typeButtonActive == TypeButton.Shop)
		{
			buttonShop.color = colorSelected;
		}
	}

	void ActiveProfileAlert ()
	{
		alertProfile.SetActive (PlayerPrefsX.GetBool ("PROFILE_ALERT", false));
	}
	void ActiveStageAlert ()
	{
		alertStage.SetActive (PlayerPrefsX.GetBool ("STAGE_ALERT", false));
	}

	public void HideButtons ()
	{
		// Slides the container down to local y -1150 and shrinks each button to zero over 0.3 s.
		// ShowButtons moves back to -840 and scale one.
		iTween.MoveTo (containerLowButtons.gameObject, iTween.Hash ("y", -1150f, "islocal", true, "time", .3f, "easetype", iTween.EaseType.easeInBack));
		foreach (GameObject button in listLowButtons) 
		{
			iTween.ScaleTo(button, iTween.Hash("scale", Vector3.zero, "time", .3f, "easetype", iTween.EaseType.easeInBack));
		}
	}

	public void ShowButtons ()
	{
		iTween.MoveTo (containerLowButtons.gameObject, iTween.Hash ("y", -840,"islocal", true, "time", .3f, "easetype", iTween.EaseType.easeOutBack));
		foreach (GameObject button in listLowButtons) 
		{
			iTween.ScaleTo(button, iTween.Hash("scale", Vector3.one, "time", .3f, "easetype", iTween.EaseType.easeOutBack));
		}
	}

	public void OnPunchHappiness ()
	{
		// Punches the container by half a unit over one second.
		iTween.PunchScale (containerHappiness, Vector3.one * .5f, 1);
	}

	public void OnPunchGems ()
	{
		iTween.PunchScale (containerGems, Vector3.one * .5f, 1);
	}

	public void OnSettings ()
	{
		AudioManager.Instance.soundController.PsUiTouch ();
		GameManager.Instance.menuDirector.ActiveBackgroundMenu (false);
		TransitionManager.Instance.ShowTranstion (GameManager.Instance.menuDirector.panelMainMenu.panel, GameManager.Instance.menuDirector.panelSettings.panel, TransitionManager.TypeTransition.SlideNormal);
		GameManager.Instance.menuDirector.panelSettings.Setup ();
	}

	public void OnProfile ()
	{
		GameManager.Instance.menuDirector.ActiveBackgroundMenu (false);
		TransitionManager.Instance.ShowTranstion (GameManager.Instance.menuDirector.panelMainMenu.panel, GameManager.Instance.menuDirector.panelProfile.panel, TransitionManager.TypeTransition.SlideNormal);
		GameManager.Instance.menuDirector.panelProfile.Setup ();
	}

	public void OnCollection ()
	{
		AudioManager.Instance.soundController.airplane.volume = 0;
		AudioManager.Instance.soundController.PsUiTouch();
		AudioManager.Instance.soundController.PsAmbientBeach(false);
		AudioManager.Instance.musicController.PMBeach(false);
		typeButtonActive = TypeButton.Collection;
		SetMainButtons();
		// Fades both backgrounds to full alpha over 0.6 s. Only the stage screen fades them to 0.
		TweenAlpha.Begin(background.gameObject, .6f, 1f, 0);
		TweenAlpha.Begin(background2.gameObject, .6f, 1f, 0);
		centerScroll.CenterOn (collectionScreen.transform);
		// Re-run on every visit, so the collection always reopens on its default tab.
		collectionScreen.Setup();
		GameManager.Instance.menuDirector.ActiveBackgroundMenu (false);
	}

	/// <summary>
	/// Shared home navigation without the audio changes. OnMain adds the audio around it.
	/// </summary>
	void InitMain ()
	{
		typeButtonActive = TypeButton.Home;
		SetMainButtons();
		TweenAlpha.Begin(background.gameObject, .6f, 1f, 0);
		TweenAlpha.Begin(background2.gameObject, .6f, 1f, 0);
		centerScroll.CenterOn (mainScreen.transform);
	}

	public void OnMain ()
	{
		AudioManager.Instance.soundController.airplane.volume = 0;
		AudioManager.Instance.soundController.PsUiTouch();
		AudioManager.Instance.soundController.PsAmbientBeach(false);
		AudioManager.Instance.musicController.PMBeach(false);
		InitMain ();
		GameManager.Instance.menuDirector.ActiveBackgroundMenu (false);
	}

	/// <summary>
	/// Clears the stored stage alert and broadcasts it so ActiveStageAlert hides the badge. It then
	/// switches to the stage screen with the airplane at full volume and beach ambience and music
	/// on.
	/// </summary>
	public void MountStage ()
	{
		PlayerPrefsX.SetBool("STAGE_ALERT", false);
		EventsManager.CastActiveStageAlert ();
		// The plane alert is reached through the menu director's main menu instance, not through
		// this object's own field.
		GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.alertPlane.SetActive (false);
		GameManager.Instance.menuDirector.ActiveBackgroundMenu (true);
		AudioManager.Instance.soundController.airplane.volume = 1;
		AudioManager.Instance.soundController.PsAmbientBeach(true);
		AudioManager.Instance.musicController.PMBeach(true);
		typeButtonActive = TypeButton.Scenes;
		SetMainButtons();
		// Backgrounds fade to transparent so the stage scene behind the menu shows through.
		TweenAlpha.Begin(background.gameObject, .6f, 0f, 0);
		TweenAlpha.Begin(background2.gameObject, .6f, 0f, 0);
		centerScroll.CenterOn (stageScreen.transform);
		GameManager.Instance.stageDirector.currentStage.Setup ();
	}

	public void OnStage ()
	{
        AudioManager.Instance.soundController.PsUiTouch();
        // Every listed menu character is reactivated before the stage is mounted.
        foreach (CharacterMainMenu character in GameManager.Instance.characterDirector.listCharacters)
        {
            character.gameObject.SetActive(true);
        }
        // The first visit with the plane active but not yet flying enables flight and logs the
        // analytics event. Once canFly is true, this never repeats.
        if (GameManager.Instance.planeDirector.isActive && !GameManager.Instance.planeDirector.canFly)
		{
			GameManager.Instance.planeDirector.canFly = true;
			AnaliticsManager.BeachPlane();
		}

        MountStage ();
	}

	/// <summary>
	/// Mirrors OnCollection with the shop screen, which is set up after centring.
	/// </summary>
	public void OnShop ()
	{
		AudioManager.Instance.soundController.airplane.volume = 0;
        AudioManager.Instance.soundController.PsUiTouch();
		AudioManager.Instance.soundController.PsAmbientBeach(false);
		AudioManager.Instance.musicController.PMBeach(false);
		typeButtonActive = TypeButton.Shop;
		SetMainButtons();
		TweenAlpha.Begin(background.gameObject, .6f, 1f, 0);
		TweenAlpha.Begin(background2.gameObject, .6f, 1f, 0);
		centerScroll.CenterOn (shopScreen.transform);
		shopScreen.Setup();
		GameManager.Instance.menuDirector.ActiveBackgroundMenu (false);

	}
}
