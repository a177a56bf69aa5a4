/*
 * Tabbed profile screen with three tabs: profile, achievements and friends. Each tab handler
 * stores the choice in buttonSeleted. SetButtons then recolours the three tab sprites and shows
 * only the matching manager object, and finally that manager's Setup runs. Setup asks for friends'
 * scores and opens on the profile tab. The achievements alert dot follows the PROFILE_ALERT
 * preference and is read again whenever the active-profile-alert event fires.
 */
using UnityEngine;

public class PanelProfile : MonoBehaviour
{
    public enum ButtonSelected
    {
        Profile,
        Achievements,
        Friends
    }

    public UIPanel panel;
    public UISprite buttonProfile;
    public UISprite buttonAchievements;
    public UISprite buttonFriends;

    public GameObject alertAchievements;

    public ProfileManager profileManager;
    public AchievementsManager achievementsManager;
    public FriendsManager friendsManager;

    public Color colorSelected;
    public Color colorNoSelected;

    public ButtonSelected buttonSeleted;

    void Awake()
    {
        // Subscribed in Awake and also called once right away, so the alert dot matches the stored
        // flag from the start.
        EventsManager.OnActiveProfileAlert += ActiveProfileAlert;
        ActiveProfileAlert();
    }

    void ActiveProfileAlert()
    {
        // The dot stays hidden if the preference has never been written.
        alertAchievements.SetActive(PlayerPrefsX.GetBool("PROFILE_ALERT", false));
    }

    public void OnBack()
    {
        AudioManager.Instance.soundController.PsTouchReverse();
        GameManager.Instance.menuDirector.ActiveBackgroundMenu(true);
        TransitionManager.Instance.ShowTranstion(panel, GameManager.Instance.menuDirector.panelMainMenu.panel, TransitionManager.TypeTransition.SlideNormal, 0);
    }

    public void Setup()
    {
        GameManager.Instance.facebookDirector.GetFriendsScores();
        buttonSeleted = ButtonSelected.Profile;
        OnProfile();
    }

    public void SetButtons()
    {
        // All three tabs are reset to unselected first, so only the chosen tab ends up
        // highlighted.
        buttonProfile.color = colorNoSelected;
        buttonAchievements.color = colorNoSelected;
        buttonFriends.color = colorNoSelected;

        if(buttonSeleted == ButtonSelected.Profile)
        {
            buttonProfile.color = colorSelected;
        } else if(buttonSeleted == ButtonSelected.Achievements)
        {
            buttonAchievements.color = colorSelected;
        }
        else if (buttonSeleted == ButtonSelected.Friends)
        {
            buttonFriends.color = colorSelected;
        }
        // Only the manager object matching the selection stays active.
        profileManager.gameObject.SetActive(buttonSeleted == ButtonSelected.Profile);
        achievementsManager.gameObject.SetActive(buttonSeleted == ButtonSelected.Achievements);
        friendsManager.gameObject.SetActive(buttonSeleted == ButtonSelected.Friends);
    }

    public void OnProfile()
    {
        AudioManager.Instance.soundController.PsUiTouch();
        buttonSeleted = ButtonSelected.Profile;
        SetButtons();
        // The manager's Setup runs after SetButtons has made its object active.
        profileManager.Setup();
    }

    public void OnAchievements()
    {
        AudioManager.Instance.soundController.PsUiTouch();
        buttonSeleted = ButtonSelected.Achievements;
        SetButtons();
        achievementsManager.Setup();
    }

    public void OnFriends()
    {
        AudioManager.Instance.soundController.PsUiTouch();
        buttonSeleted = ButtonSelected.Friends;
        SetButtons();
        friendsManager.Setup();
    }
}
