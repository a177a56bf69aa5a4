/*
 * Runs the home screen's play menu. Play expands into single and party buttons, and single expands
 * into three difficulty buttons. iTween scale and move plus NGUI alpha tweens carry buttons out
 * from Play's position and back to it. canTap blocks input while an expansion animates, and
 * ShowButton's move completion calls FinishAnim to allow taps again. Choosing a difficulty
 * configures GameManager, preloads the minigame and starts a curtain transition. Start1P runs at
 * the half-transition event and unsubscribes itself.
 */
using SmartLocalization;
using UnityEngine;

public class PanelMainScreen : MonoBehaviour 
{
	#region FIELDS
	public UIWidget widget;
	public UIRoot mRoot;
	public ButtonBuyItem buttonBuyItem;
	public UISprite buttonPlay;
	public UISprite buttonSingle;
	public UISprite buttonParty;
	public UISprite buttonEasy;
	public UISprite buttonMedium;
	public UISprite buttonHard;
	public UISprite iconMedium;
	public UISprite iconHard;

	/// <summary>
	/// Record which expansion stage is open, so repeated taps punch the visible buttons instead of
	/// expanding again.
	/// </summary>
	bool isPlayActivated;
	bool is1PlayerActivated;
	bool canTap;
	#endregion

	#region UNITY_CALLS
	void Awake ()
	{
		// Width matches the screen in UI units, the same calculation PanelMainMenuButtons uses for
		// the grid cell.
		widget.width = Mathf.RoundToInt (NGUITools.screenSize.x * mRoot.pixelSizeAdjustment);
		Setup ();
        // Going home snaps buttons back without animation. A stats change refreshes the buy
        // button.
        EventsManager.OnGoHome += ForceResetButtons;
        EventsManager.OnChangePlayerStats += buttonBuyItem.Setup;
	}
	#endregion

	#region PRIVATE_METHODS
	/// <summary>
	/// Removes itself from the event, so it runs once per Play1Player call even though the event
	/// may fire again.
	/// </summary>
	void Start1P ()
	{
		GameManager.Instance.menuDirector.ActiveBackgroundMenu (false);
		EventsManager.OnFinishHalfTransition -= Start1P;
		GameManager.Instance.gameDirector.Start1PlayerSystem ();
	}

	/// <summary>
	/// Called by name through iTween's oncomplete message, so renaming this method stops canTap
	/// from ever coming back.
	/// </summary>
	void FinishAnim ()
	{
		canTap = true;
	}

	/// <summary>
	/// Shrinks the button over 0.3 s, moves it back to Play's local position over 0.4 s, and fades
	/// it to 0 after a 0.05 s delay.
	/// </summary>
	void ResetButton (GameObject button)
	{
		iTween.ScaleTo (button, iTween.Hash ("scale", Vector3.zero, "time", .3f, "easetype", iTween.EaseType.easeInBack, "delay", 0f));
		iTween.MoveTo (button, iTween.Hash ("position", buttonPlay.transform.localPosition, "time", .4f, "islocal", true, "easetype", iTween.EaseType.easeInBack));
		TweenAlpha.Begin (button, .3f, 0f, .05f);
	}

	void ShowButton (GameObject button, Vector3 pos)
	{
		iTween.ScaleTo (button, iTween.Hash ("scale", Vector3.one, "time", .4f, "easetype", iTween.EaseType.easeOutBack));
		// Every shown button's move ends in FinishAnim. Moves started together have equal 0.7 s
		// durations, so taps are allowed again about 0.7 s after the expansion starts.
		iTween.MoveTo (button, iTween.Hash ("position", pos, "time", .7f, "islocal", true, "easetype", iTween.EaseType.easeOutBack, "oncompletetarget", gameObject, "oncomplete", "FinishAnim"));
		TweenAlpha.Begin (button, .2f, 1f, .2f);
	}

	void Play1Player ()
	{
		AudioManager.Instance.musicController.PMIngame (true);
		// Easy, Medium and Hard map to levels 1, 2 and 3. Any other mode leaves the previous level
		// in place.
		if(GameManager.Instance.difficultyMode == Structs.DifficultyMode.Easy)
		{
			GameManager.Instance.currentDifficultyLevel = 1;
		}else if(GameManager.Instance.difficultyMode == Structs.DifficultyMode.Medium)
		{
			GameManager.Instance.currentDifficultyLevel = 2;
		}else if(GameManager.Instance.difficultyMode == Structs.DifficultyMode.Hard)
		{
			GameManager.Instance.currentDifficultyLevel = 3;
		}
		GameManager.Instance.modeGame = Structs.ModeGame.Single;
		GameManager.Instance.partyGame = Structs.PartyGame.Single;
		// The ordered minigame list must be built before PreloadMinigame runs.
		UtilsSHP.LoadListOrdered (out GameManager.Instance.gameDirector.listMiniGamesOrdered, GameManager.Instance.gameDirector.listMiniGames);
		GameManager.Instance.gameDirector.PreloadMinigame ();
		// Subscribes before starting the transition so the half-way event cannot be missed.
		EventsManager.OnFinishHalfTransition += Start1P;
		TransitionManager.Instance.ShowTranstion (GameManager.Instance.menuDirector.panelMainMenu.panel, GameManager.Instance.gameDirector.panelGameScene.panel, TransitionManager.TypeTransition.Curtain);

	}
	#endregion

	#region PUBLIC_METHODS
	public void Setup ()
	{
		ForceResetButtons ();
	}

    public void ForceResetButtons()
    {
        isPlayActivated = false;
        is1PlayerActivated = false;
        canTap = true;
        buttonPlay.transform.localScale = Vector3.one;
        buttonPlay.alpha = 1;
        buttonSingle.transform.localScale = Vector3.zero;
        buttonSingle.transform.localPosition = buttonPlay.transform.localPosition;
        buttonSingle.alpha = 0f;
        buttonParty.transform.localScale = Vector3.zero;
        buttonParty.transform.localPosition = buttonPlay.transform.localPosition;
        buttonParty.alpha = 0f;
        buttonEasy.transform.localScale = Vector3.zero;
        buttonEasy.transform.localPosition = buttonPlay.transform.localPosition;
        buttonEasy.alpha = 0;
        buttonMedium.transform.localScale = Vector3.zero;
        buttonMedium.transform.localPosition = buttonPlay.transform.localPosition;
        buttonMedium.alpha = 0;
        // Tint used for unlocked difficulty buttons. Locked ones are grey with a lock icon.
        Color colorButton = new Color(1.0f, 0.9f, 0.098f);
        Color colorIcon = new Color(1.0f, 0.9f, .098f);
        if (!GameManager.Instance.playerDirector.modeMediumUnlocked)
        {
            iconMedium.spriteName = "LockIcon";
            buttonMedium.color = Color.grey;
        }
        else
        {
            iconMedium.spriteName = "ModeNormal";
            buttonMedium.color = colorButton;
        }
        buttonHard.transform.localScale = Vector3.zero;
        buttonHard.transform.localPosition = buttonPlay.transform.localPosition;
        buttonHard.alpha = 0;
        if (!GameManager.Instance.playerDirector.modeHardUnlocked)
        {
            iconHard.spriteName = "LockIcon";
            buttonHard.color = Color.grey;
        }
        else
        {
            iconHard.spriteName = "ModeHard";
            buttonHard.color = colorButton;
        }
    }

	/// <summary>
	/// Animated counterpart of ForceResetButtons. It brings Play back and collapses every other
	/// button toward it, but leaves canTap unchanged.
	/// </summary>
	public void ResetButtons ()
	{
		isPlayActivated = false;
		is1PlayerActivated = false;
		ShowButton (buttonPlay.gameObject, buttonPlay.transform.localPosition);
		ResetButton (buttonSingle.gameObject);
		ResetButton (buttonParty.gameObject);
		ResetButton (buttonParty.gameObject);
		ResetButton (buttonEasy.gameObject);
		ResetButton (buttonMedium.gameObject);
		ResetButton (buttonHard.gameObject);
	}

	/// <summary>
	/// The first tap collapses Play and shows single and party. Later taps only punch those two
	/// buttons.
	/// </summary>
	public void OnPlay ()
	{
		if (canTap) 
		{
			AudioManager.Instance.soundController.PsTouch ();
			if (!isPlayActivated) 
			{
				canTap = false;
				ResetButton (buttonPlay.gameObject);
				ShowButton (buttonSingle.gameObject, new Vector3 (160f, -540f, 0f));
				ShowButton (buttonParty.gameObject, new Vector3 (-160f, -540f, 0f));
				isPlayActivated = true;
				// The medium tutorial starts here only when medium is unlocked and its tutorial is
				// not finished.
				if(!GameManager.Instance.tutorialDirector.isFinishedMedium && GameManager.Instance.playerDirector.modeMediumUnlocked)
				{
					GameManager.Instance.tutorialDirector.StartTutorialMedium ();
				}

			} else 
			{
				iTween.PunchScale (buttonSingle.gameObject, Vector3.one * .5f, 2f);
				iTween.PunchScale (buttonParty.gameObject, Vector3.one * .5f, 2f);
			}
		}
	}

	/// <summary>
	/// Lays the difficulty buttons out at x = -230, 0 and 230 on y = -540, while single and party
	/// collapse back to Play.
	/// </summary>
	public void OnPlayer1 ()
	{
		if (canTap) 
		{
            AudioManager.Instance.soundController.PsUiTouch();
            if (!is1PlayerActivated) 
			{
				canTap = false;
				ResetButton (buttonSingle.gameObject);
				ResetButton (buttonParty.gameObject);
				ShowButton (buttonEasy.gameObject, new Vector3 (-230f, -540f, 0));
				ShowButton (buttonMedium.gameObject, new Vector3 (0, -540f, 0));
				ShowButton (buttonHard.gameObject, new Vector3 (230f, -540, 0));
				is1PlayerActivated = true;

			} else 
			{
				iTween.PunchScale (buttonEasy.gameObject, Vector3.one * .5f, 2f);
				iTween.PunchScale (buttonMedium.gameObject, Vector3.one * .5f, 2f);
				iTween.PunchScale (buttonHard.gameObject, Vector3.one * .5f, 2f);
			}
		}
	}

	/// <summary>
	/// Not gated by canTap. The multiplayer panel is set up before the slide transition shows it.
	/// </summary>
	public void OnMultiPlayer ()
	{
		GameManager.Instance.partyGame = Structs.PartyGame.Multiplayer;
        AudioManager.Instance.soundController.PsUiTouch();
		GameManager.Instance.menuDirector.ActiveBackgroundMenu (false);
		GameManager.Instance.menuDirector.panelMultiplayer.Setup ();
		TransitionManager.Instance.ShowTranstion (GameManager.Instance.menuDirector.panelMainMenu.panel, GameManager.Instance.menuDirector.panelMultiplayer.panel, TransitionManager.TypeTransition.SlideNormal);
	}

	public void OnEasy ()
	{
        AudioManager.Instance.soundController.PsUiTouch();
        GameManager.Instance.difficultyMode = Structs.DifficultyMode.Easy;
		Play1Player ();
	}

	/// <summary>
	/// When locked, a different touch sound plays and a localized info message is shown instead of
	/// starting a game.
	/// </summary>
	public void OnMedium ()
	{
		if(GameManager.Instance.playerDirector.modeMediumUnlocked)
		{
            AudioManager.Instance.soundController.PsUiTouch();
            GameManager.Instance.difficultyMode = Structs.DifficultyMode.Medium;
			Play1Player();
		}else
		{
			AudioManager.Instance.soundController.PsTouch ();
			GameManager.Instance.menuDirector.ShowMessage(LanguageManager.Instance.GetTextValue ("MMain_MediumInfo"));
		}
	}

	public void OnHard ()
	{
		if(GameManager.Instance.playerDirector.modeHardUnlocked)
		{
            AudioManager.Instance.soundController.PsUiTouch();
            GameManager.Instance.difficultyMode = Structs.DifficultyMode.Hard;
			Play1Player();
		}else
		{
			AudioManager.Instance.soundController.PsTouch ();
			GameManager.Instance.menuDirector.ShowMessage(LanguageManager.Instance.GetTextValue ("MMain_HardInfo"));
		}
	}
	#endregion
}
