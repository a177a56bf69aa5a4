/*
 * Settings screen with toggles for sound and notifications, login buttons for the game-services
 * connection and Facebook, external links and a tappable logo. It also has three unlock helpers
 * that write progress straight into player preferences. Setup plays the logo animation and
 * refreshes every button and label from GameManager state, and each toggle flips its GameManager
 * flag and redraws. The game-services login result arrives later through
 * ActionConnectionResultReceived, which updates isCenterConnected and the label.
 */
using SmartLocalization;
using UnityEngine;
using Spine.Unity;

public class PanelSettings : MonoBehaviour
{
    public UIPanel panel;
    public SkeletonAnimation skeLogo;
    public UISprite buttonSounds;
    public UISprite buttonNotifications;
    public UILabel labLanguage;
    public Color colorLogin;
    public UILabel labCenterConnection;
    public UISprite buttonCenterConnection;
    public UILabel labFacebook;
    public UISprite buttonFacebook;

    void SetButtons()
    {
        // Both colours come from fixed hex strings parsed on each call. Each button shows the
        // active colour when its GameManager flag is on.
        Color colorActive = new Color();
        Color colorInctive = new Color();
        ColorUtility.TryParseHtmlString("#5DDEFFFF", out colorActive);
        ColorUtility.TryParseHtmlString("#859895FF", out colorInctive);
        if (GameManager.Instance.isSoundOn)
        {
            buttonSounds.color = colorActive;
        }
        else
        {
            buttonSounds.color = colorInctive;
        }
        if (GameManager.Instance.isNotificationsOn)
        {
            buttonNotifications.color = colorActive;
        }
        else
        {
            buttonNotifications.color = colorInctive;
        }
    }


    void ActionConnectionResultReceived(GPConnectionState state)
    {
        // Only the connected and disconnected states change the flag. Any other state just redraws
        // the label from the current flag.
        if (state == GPConnectionState.STATE_CONNECTED)
        {
            Debug.Log("Connected Settings!");
            GameManager.Instance.isCenterConnected = true;
        }
        if (state == GPConnectionState.STATE_DISCONNECTED)
        {
            Debug.Log("Disconected Settings");
            GameManager.Instance.isCenterConnected = false;
        }
        SetLabelConnection();
    }

    void SetLabelConnection()
    {
        // When connected the button shows the colorLogin tint and the Logout text; otherwise it
        // shows grey and the Login text.
        if (GameManager.Instance.isCenterConnected)
        {
            buttonCenterConnection.color = colorLogin;
            labCenterConnection.text = LanguageManager.Instance.GetTextValue("MOptions_Logout");
        }
        else
        {
            labCenterConnection.text = LanguageManager.Instance.GetTextValue("MOptions_Login");
            buttonCenterConnection.color = Color.grey;
        }
    }

    public void SetLabelFacebook()
    {
        // Works like SetLabelConnection but reads facebookDirector.isLoggedIn. OnFacebookLogin
        // calls it again by name one second after logout.
        if (GameManager.Instance.facebookDirector.isLoggedIn)
        {
            buttonFacebook.color = colorLogin;
            labFacebook.text = LanguageManager.Instance.GetTextValue("MOptions_Logout");
        }
        else
        {
            labFacebook.text = LanguageManager.Instance.GetTextValue("MOptions_Login");
            buttonFacebook.color = Color.grey;
        }
    }

    public void OnBack()
    {
        AudioManager.Instance.soundController.PsTouchReverse();
        GameManager.Instance.menuDirector.ActiveBackgroundMenu(true);
        TransitionManager.Instance.ShowTranstion(panel, GameManager.Instance.menuDirector.panelMainMenu.panel, TransitionManager.TypeTransition.SlideNormal, 0);
    }

    public void Setup()
    {
        LogoAnimation();
        SetButtons();
        SetLabelConnection();
        SetLabelFacebook();
    }

    public void ClickLogo()
    {
        LogoAnimation();
        AudioManager.Instance.musicController.PMLogo();
        // Only the first tap sets doExplorer, turns on the stored PROFILE_ALERT flag and raises
        // the event that PanelProfile listens to for its alert dot.
        if (!GameManager.Instance.playerDirector.doExplorer)
        {
            GameManager.Instance.playerDirector.doExplorer = true;
            PlayerPrefsX.SetBool("PROFILE_ALERT", true);
            EventsManager.CastActiveProfileAlert();
        }
    }

    public void LogoAnimation()
    {
        // Restarts the Splash animation on track 0 without looping.
        skeLogo.state.SetAnimation(0, "Splash", false);
    }

    public void OnSounds()
    {
        AudioManager.Instance.soundController.PsUiTouch();
        GameManager.Instance.isSoundOn = !GameManager.Instance.isSoundOn;
        // Sound is not written to preferences here; listeners react through the change-sound
        // event. The notifications toggle below does save its value directly.
        EventsManager.CastChangeSound();
        SetButtons();
    }

    public void OnNotifications()
    {
        AudioManager.Instance.soundController.PsUiTouch();
        GameManager.Instance.isNotificationsOn = !GameManager.Instance.isNotificationsOn;
        PlayerPrefsX.SetBool("NOTIFICATION_ACTIVE", GameManager.Instance.isNotificationsOn);
        SetButtons();
        AnaliticsManager.NotificationsButton(GameManager.Instance.isNotificationsOn);
    }

    public void OnLanguage()
    {
        AudioManager.Instance.soundController.PsUiTouch();
        GameManager.Instance.menuDirector.panelShowMessage.ShowChangeLanguage();
    }

    public void OnGameLogin()
    {
        // Removing before adding stops repeated presses from stacking extra subscriptions from
        // this method.
        GooglePlayConnection.ActionConnectionStateChanged -= ActionConnectionResultReceived;
        GooglePlayConnection.ActionConnectionStateChanged += ActionConnectionResultReceived;
        // The button toggles: when connected it disconnects, otherwise it connects. The result
        // comes back through the state-changed event.
        if (GameManager.Instance.isCenterConnected)
        {
            SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.Disconnect();
        }
        else
        {
            SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.Connect();
        }
    }

    public void OnFacebookLogin()
    {
        GooglePlayConnection.ActionConnectionStateChanged += ActionConnectionResultReceived;
        if (GameManager.Instance.facebookDirector.isLoggedIn)
        {
            GameManager.Instance.facebookDirector.Logout();
            // The label is refreshed one second after logout by Invoke using the method name. No
            // refresh is scheduled here after login.
            Invoke("SetLabelFacebook", 1f);
        }
        else
        {
            GameManager.Instance.facebookDirector.Login();
        }
    }

    public void OnCredits()
    {
    }

    public void OnHelp()
    {
    }

    public void OnTerms()
    {
        Application.OpenURL("http://www.gamestudio.example/terms-of-use/");
    }

    public void OnPrivacy()
    {
        Application.OpenURL("http://www.gamestudio.example/privacy-policy/");
    }

    public void OnParents()
    {
        
    }
    
    public void UnlockMinigames()
    {
        // Finds the object named UIDirector and unlocks every minigame in its single-player list
        // and in both its coop and versus lists.
        GameDirector gameDirector = GameObject.Find("UIDirector").GetComponent<GameDirector>();
        foreach (MiniGameBase mini in gameDirector.listMiniGames)
        {
            mini.Unlock();
        }
        MultiGameDirector gameDirector2 = GameObject.Find("UIDirector").GetComponent<MultiGameDirector>();
        foreach (MiniGameBase mini in gameDirector2.listMiniGamesCoop)
        {
            mini.Unlock();
        }
        foreach (MiniGameBase mini in gameDirector2.listMiniGamesVersus)
        {
            mini.Unlock();
        }
    }

    public void UnlockItems()
    {
        // For items 1 to 10 of stage 0, sets the level to 3 and the init time to eight hours ago,
        // stored as DateTime ticks in a string.
        for (int i = 1; i <= 10; i++)
        {
            // With i = 1 this writes ITEM_STAGE_0_1_LEVEL = 3.
            PlayerPrefs.SetInt("ITEM_STAGE_" + 0 + "_" + i + "_LEVEL", 3);
            System.DateTime date = System.DateTime.Now.AddHours(-8);
            PlayerPrefs.SetString("ITEM_STAGE_" + 0 + "_" + i + "_INITTIME", date.Ticks.ToString());
        }
    }


    public void UnlockAcc()
    {
        // Marks 3 × 3 × 10 = 90 keys as unlocked, from ITEM_UNLOCKED_0_A_1 through
        // ITEM_UNLOCKED_2_O_10.
        string[] lst = new string[] { "A", "H", "O" };
        for (int i = 0; i <= 2; i++)
        {
            for (int p = 0; p < lst.Length; p++)
            {
                for (int j = 1; j <= 10; j++)
                {
                    PlayerPrefsX.SetBool("ITEM_UNLOCKED_" + i + "_"+lst[p]+"_" + j, true);
                }
            }
        }
    }
}
