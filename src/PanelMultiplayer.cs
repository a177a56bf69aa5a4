/*
 * Runs the multiplayer setup screen. It holds a table of profile buttons (saved active profiles
 * plus eight generated guests), a row of player slots that profiles are put into, a duration
 * selector and the party start buttons. numPlayers counts the filled slots: the party buttons are
 * enabled when it reaches 2 and disabled again when it drops to 1. Setup rebuilds everything
 * through ResetSettings. OnParty gathers the profiles in filled slots and hands them, with the
 * chosen duration index, to the multi-game director. Both profile flags are cleared one second
 * after a slot change by Invoke.
 */
using SmartLocalization;
using System.Collections.Generic;
using UnityEngine;

public class PanelMultiplayer : MonoBehaviour
{

    public UIPanel panel;
    public PanelManageProfile panelManageProfile;
    public UITable tableProfiles;
    public ButtonProfile buttonProfilePrefab;
    public List<ButtonPlayerMulti> listButtonPlayers;
    public UIButton buttonLongParty;
    public UIButton buttonParty;

    public UILabel labLongParty;
    public UILabel labLongAprox;
    public ClockMulti clock;
    public bool isPuttingProfile;
    public bool isCleaningProfile;
    /// <summary>
    /// Duration index from 0 to 4. ChangeLongTime cycles it and SetLongParyInfo maps it to labels.
    /// </summary>
    public int idLongParty = 0;
    /// <summary>
    /// Number of slots holding a profile. OnPutProfile and RemoveProfile keep it current, and
    /// ResetSettings sets it back to 0.
    /// </summary>
    int numPlayers = 0;

    void CreateProfiles()
    {
        // Removes old buttons except the one tagged ButtonAddProfile, so the add-profile entry
        // survives every rebuild. Unity defers Destroy to the end of the frame, so destroying
        // children here does not disturb the loop.
        foreach (Transform child in tableProfiles.transform)
        {
            if (!child.CompareTag("ButtonAddProfile"))
            {
                Destroy(child.gameObject);
            }
        }
        foreach (ProfileSerializable profile in SaveLoadProfiles.listProfiles)
        {
            // Inactive profiles, which are the deleted ones, get no button.
            if (profile.Active)
            {
                OnAddButtonProfile(profile);
            }
        }

        // Eight guest profiles with IDs 1 to 8 are generated on every rebuild. They are marked
        // IsProfile false and are never saved here.
        for (int i = 1; i <= 8; i++)
        {
            ButtonProfile button = Instantiate(buttonProfilePrefab) as ButtonProfile;
            button.name = "ButtonZGuest" + i;
            button.transform.parent = tableProfiles.transform;
            button.transform.localScale = Vector3.one;
            ProfileSerializable profile = new ProfileSerializable();
            profile.Active = true;
            profile.IsProfile = false;
            profile.ID = i;
            profile.Name = LanguageManager.Instance.GetTextValue("MParty_Guest") + " " + i;
            // Guests alternate between two avatars. i % 2 gives 1, 0, 1, 0 and so on, so guest 1
            // loads Avatar2 with character 1 and guest 2 loads Avatar1 with character 0.
            int idavatar = i % 2;
            profile.Avatar = Resources.Load("GuestAvatars/Avatar" + (idavatar + 1)) as Texture2D;
            profile.idMainCharacter = idavatar;
            profile.idOutfit = 0;
            // Integer Random.Range excludes its maximum, so head and accessory ids fall between 1
            // and 5.
            profile.idHead = Random.Range(1, 6);
            profile.idAccesory = Random.Range(1, 6);
            button.SetupProfile(profile);
        }
        
        // Every slot is emptied here, and ResetSettings then sets numPlayers to 0 to match.
        foreach (ButtonPlayerMulti player in listButtonPlayers)
        {
            player.Reset();
        }
        tableProfiles.repositionNow = true;
    }
    
    void ResetSettings()
    {
        CreateProfiles();
        idLongParty = 0;
        numPlayers = 0;
        clock.Reset();
        SetLongParyInfo();
        // With no slot filled, both party buttons start disabled straight away.
        DisableButtons(true);
    }

    void SetLongParyInfo()
    {
        // Each index sets its duration label and an approximate round count: index 0 gives 4
        // rounds, rising by 2 per step up to index 4 with 12 rounds. Any other value leaves the
        // labels unchanged.
        switch (idLongParty)
        {
            case 0:
                labLongParty.text = LanguageManager.Instance.GetTextValue("MParty_Duration1");
                labLongAprox.text = "4 " + LanguageManager.Instance.GetTextValue("MParty_Rounds");
                break;
            case 1:
                labLongParty.text = LanguageManager.Instance.GetTextValue("MParty_Duration2");
                labLongAprox.text = "6 " + LanguageManager.Instance.GetTextValue("MParty_Rounds");
                break;
            case 2:
                labLongParty.text = LanguageManager.Instance.GetTextValue("MParty_Duration3");
                labLongAprox.text = "8 " + LanguageManager.Instance.GetTextValue("MParty_Rounds");
                break;
            case 3:
                labLongParty.text = LanguageManager.Instance.GetTextValue("MParty_Duration4");
                labLongAprox.text = "10 " + LanguageManager.Instance.GetTextValue("MParty_Rounds");
                break;
            case 4:
                labLongParty.text = LanguageManager.Instance.GetTextValue("MParty_Duration5");
                labLongAprox.text = "12 " + LanguageManager.Instance.GetTextValue("MParty_Rounds");
                break;
        }
    }

    /// <summary>
    /// inmediate is passed on to SetState. ResetSettings passes true and RemoveProfile passes
    /// false.
    /// </summary>
    void DisableButtons(bool inmediate)
    {
        buttonParty.SetState(UIButtonColor.State.Disabled, inmediate);
        buttonParty.isEnabled = false;
        buttonLongParty.SetState(UIButtonColor.State.Disabled, inmediate);
        buttonLongParty.isEnabled = false;
    }

    /// <summary>
    /// Enables both buttons, shows them in the Normal state and gives each a one-second punch-scale
    /// pulse of half their size.
    /// </summary>
    void ActiveButtons()
    {
        buttonParty.isEnabled = true;
        buttonLongParty.isEnabled = true;
        buttonParty.SetState(UIButtonColor.State.Normal, false);
        buttonLongParty.SetState(UIButtonColor.State.Normal, false);
        iTween.PunchScale(buttonParty.gameObject, Vector3.one * 0.5f, 1);
        iTween.PunchScale(buttonLongParty.gameObject, Vector3.one * 0.5f, 1);
    }

    /// <summary>
    /// Called by Invoke, by method name, one second after OnPutProfile, so renaming it breaks that
    /// call.
    /// </summary>
    void ActivatePuttingProfile()
    {
        isPuttingProfile = false;
    }

    /// <summary>
    /// Called by Invoke, by method name, one second after RemoveProfile.
    /// </summary>
    void ActivateCleaningProfile()
    {
        isCleaningProfile = false;
    }


    public void Setup()
    {
        ResetSettings();
    }

    public void OnBack()
    {
        AudioManager.Instance.soundController.PsTouchReverse();
        // Raises the go-home event before sliding back to the main menu.
        EventsManager.CastGoHome();
        TransitionManager.Instance.ShowTranstion(panel, GameManager.Instance.menuDirector.panelMainMenu.panel, TransitionManager.TypeTransition.SlideBack, 0);
    }

    public void OnAddButtonProfile(ProfileSerializable profile)
    {
        ButtonProfile button = Instantiate(buttonProfilePrefab) as ButtonProfile;
        // Saved-profile buttons are named by profile ID, for example ButtonProfile3.
        button.name = "ButtonProfile" + profile.ID;
        button.transform.parent = tableProfiles.transform;
        button.transform.localScale = Vector3.one;
        button.SetupProfile(profile);
        tableProfiles.repositionNow = true;
    }

    public void OnAddProfile()
    {
        TransitionManager.Instance.ShowTranstion(panel, panelManageProfile.panel, TransitionManager.TypeTransition.SlideNormal, 0);
        // Opens the edit panel in new-profile mode. Its OnSave then calls back into
        // OnAddButtonProfile.
        panelManageProfile.SetNewProfile();
    }

    public void RemoveProfile()
    {
        // Expects one call per emptied slot. Going from 2 down to 1 disables the party buttons
        // again.
        numPlayers--;
        if (numPlayers == 1)
        {
            DisableButtons(false);
        }
        Invoke("ActivateCleaningProfile", 1);
    }


    public void OnPutProfile(ButtonProfile button)
    {
        isPuttingProfile = true;
        ButtonPlayerMulti buttonPlayer = null;
        // Takes the first empty slot in list order. If every slot is full the profile is not
        // placed and numPlayers stays the same, but the flag is still cleared a second later.
        foreach (ButtonPlayerMulti player in listButtonPlayers)
        {
            if (!player.hasProfile)
            {
                buttonPlayer = player;
                break;
            }
        }
        if (buttonPlayer != null)
        {
            buttonPlayer.SetPlayer(button);
            numPlayers++;
            // The buttons are enabled only on the exact step to 2 players; later additions leave
            // them as they are.
            if (numPlayers == 2)
            {
                ActiveButtons();
            }
        }
        Invoke("ActivatePuttingProfile", 1);
    }

    public void ChangeLongTime()
    {
        AudioManager.Instance.soundController.PsUiTouch();
        idLongParty++;
        // Wraps 4 back to 0, so the index cycles 0, 1, 2, 3, 4, 0.
        if (idLongParty == 5)
        {
            idLongParty = 0;
        }
        clock.Setup(idLongParty);
        SetLongParyInfo();
    }

    public void OnParty()
    {
        AudioManager.Instance.soundController.PsTouch();
        // A new list is built each time, in slot order, from the slots holding a profile. Each
        // profile's points are reset by InitPoints before it is added.
        GameManager.Instance.multiGameDirector.listProfilesPlayers = new List<ProfileSerializable>();
        foreach (var player in listButtonPlayers)
        {
            if (player.hasProfile)
            {
                player.buttonProfile.profile.InitPoints();
                GameManager.Instance.multiGameDirector.listProfilesPlayers.Add(player.buttonProfile.profile);
            }
        }
        // The two-player minimum is checked again here. With fewer players a message is shown and
        // nothing starts.
        if (GameManager.Instance.multiGameDirector.listProfilesPlayers.Count >= 2)
        {
            AudioManager.Instance.musicController.PMIngame(true);
            GameManager.Instance.multiGameDirector.panelMultiGameScene.panelMultiInfoRound.firstTimeEnter = true;
            AnaliticsManager.PartyStarted(idLongParty, GameManager.Instance.multiGameDirector.listProfilesPlayers.Count);
            TransitionManager.Instance.ShowTranstion(panel, GameManager.Instance.multiGameDirector.panelMultiGameScene.panel, TransitionManager.TypeTransition.SlideNormal, 0);
            // The multi system starts with the duration index after the transition to the game
            // panel has been requested.
            GameManager.Instance.multiGameDirector.StartMultiSystem(idLongParty);
        }
        else
        {
            GameManager.Instance.menuDirector.ShowMessage("Yo have to select 2 players at least");
        }
    }
}
