// Settings, language, Facebook, sharing and game services, driven from the main menu as a
// player would; Facebook and the game services are signed out unless a test sets an account up.
using System.Globalization;
using System.IO;
using Facebook.Unity;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test saves its settings in a Sandbox load of its own; the two tests that check a restart
/// share one folder across two loads.
/// </summary>
public class SettingsTests
{
    /// <summary>
    /// The short wait lets the settings panel come up before it is read.
    /// </summary>
    static void OpenSettings() { Host.Click("ButtonSettings", "PanelMainMenuButtons.OnSettings"); Host.Wait(0.1f); }

    static void OpenFriends()
    {
        Host.Click("panelMainMenuButtons/avatar", "PanelMainMenuButtons.OnProfile");
        Host.Click("panelProfile/buttonFriends", "PanelProfile.OnFriends");
        Host.Wait(0.5f);
    }

    /// <summary>
    /// Throws on a missing path, so tests check for absent rows with Host.Find instead.
    /// </summary>
    static string Label(string path) { return Host.Find(path).GetComponent<UILabel>().text; }

    /// <summary>The player's account, with two friends who play: Bea (300, with a picture) and Carl (50).</summary>
    static FacebookAccount Account()
    {
        // The friend at index 0 scores 50, and the one at index 1 scores 300 and has an 8×8
        // picture; the player's own score is not set here.
        FB.Account = new FacebookAccount { id = "10", name = "Ana", gender = "female" };
        FB.Account.friends.Add(new FacebookAccount { id = "20", name = "Carl", score = 50 });
        FB.Account.friends.Add(new FacebookAccount { id = "30", name = "Bea", score = 300, picture = new Texture2D(8, 8) });
        return FB.Account;
    }

    [Fact]
    public void J29_FacebookLoginFromSettingsShowsLogoutSavesTheConnectionAndLogoutRestoresLogin() => Sandbox.Run(() =>
    {
        FacebookAccount me = Account();
        PlayerPrefs.SetInt("PLAYER_HAPPINESS_EARNED", 120);
        Play.Start();
        OpenSettings();
        Assert.Contains("labFacebook: Log in", Host.Show());
        // Logging in saves the connection, raises the profile badge and posts the 120 happiness
        // earned as the account's score.
        Host.Click("buttonFacebook", "PanelSettings.OnFacebookLogin");
        Assert.Contains("labFacebook: Log out", Host.Show());
        Assert.True(PlayerPrefsX.GetBool("PLAYER_FACEBOOK_CONNECTED"));
        Assert.True(PlayerPrefsX.GetBool("PROFILE_ALERT"));
        Assert.Equal(120, me.score);
        // The second tap logs out; after that, the friends list has no rows.
        Host.Click("buttonFacebook", "PanelSettings.OnFacebookLogin");
        Host.Wait(1.5f);
        Assert.Contains("labFacebook: Log in", Host.Show());
        Assert.False(FB.IsLoggedIn);
        Host.Click("ButtonBack", "PanelSettings.OnBack");
        OpenFriends();
        Assert.Null(Host.Find("FriendItem_00001"));
    });

    [Fact]
    public void J30_FriendsTabRanksThePlayersByScoreWithTheirPictures() => Sandbox.Run(() =>
    {
        FacebookAccount me = Account();
        Play.Start();
        OpenFriends();
        // Not yet logged in, the first tile offers to connect; tapping it logs in and the tile
        // switches to inviting.
        Assert.Contains("labFacebook: Connect with Facebook", Host.Show());
        Host.Click("0_InviteFriend", "FriendsManager.ActionFacebook");
        Host.Wait(0.5f);
        Assert.Contains("labFacebook: Invite friends", Host.Show());
        // Rows rank by score, highest first: 300, then 50, then the player's own account, three
        // rows in all. The picture texture reaches the row as the same object.
        Assert.Equal("Bea", Label("FriendItem_00001/labUser"));
        Assert.Equal("300", Label("FriendItem_00001/labHappyness"));
        Assert.Equal("Carl", Label("FriendItem_00002/labUser"));
        Assert.Equal("Ana", Label("FriendItem_00003/labUser"));
        Assert.Null(Host.Find("FriendItem_00004"));
        Assert.Same(me.friends[1].picture, Host.Find("FriendItem_00001/icon").GetComponent<UITexture>().mainTexture);
    });

    [Fact]
    public void J31_InviteFromTheFriendsTabCountsTheCompletedInvitation() => Sandbox.Run(() =>
    {
        Account();
        Play.Start();
        OpenFriends();
        // The first tap only logs in; PROFILE_ALERT is then cleared so that the invite's own raise
        // of it can be seen.
        Host.Click("0_InviteFriend", "FriendsManager.ActionFacebook");
        PlayerPrefsX.SetBool("PROFILE_ALERT", false);
        string log = Play.Logged(() => Host.Click("0_InviteFriend", "FriendsManager.ActionFacebook"));
        // Each later tap opens the invite dialog and adds one to PLAYER_SHARE_INVITATIONS.
        Assert.Contains("app invite dialog", log);
        Assert.Equal(1, PlayerPrefs.GetInt("PLAYER_SHARE_INVITATIONS"));
        Assert.True(PlayerPrefsX.GetBool("PROFILE_ALERT"));
        Host.Click("0_InviteFriend", "FriendsManager.ActionFacebook");
        Assert.Equal(2, PlayerPrefs.GetInt("PLAYER_SHARE_INVITATIONS"));
    });

    [Fact]
    public void J32_SharePopupsShareTheirTextAndPicture() => Sandbox.Run(() =>
    {
        Play.Start();
        PanelShowMessage popup = GameManager.Instance.menuDirector.panelShowMessage;
        // A run on Medium has just set a best score of 7 games: the finish panel shows the popup.
        GameManager.Instance.difficultyMode = Structs.DifficultyMode.Medium;
        GameManager.Instance.gameDirector.NumTotalGames = 7;
        // ShowBestScore reads the mode and the game count set just above.
        popup.ShowBestScore();
        Host.Wait(1f);
        Assert.Contains("labBestScore: My best score!", Host.Show());
        string log = Play.Logged(() => Host.Click("BestScore/ButtonShare", "PanelShowMessage.OnShareBestScore"));
        // Newlines are turned into spaces because the message spans lines; the log also says an
        // image was attached.
        Assert.Contains("share My best score!: My best score: 7 (Medium) Come and play with me!", log.Replace("\n", " "));
        Assert.Contains("with an image", log);
        Host.Click("BestScore/ButtonOk", "PanelShowMessage.OnOk");
        Assert.Null(Host.Find("panelShowMessage"));

        popup.ShowAchievement("AC1_1");
        log = Play.Logged(() => Host.Click("Achievement/ButtonShare", "PanelShowMessage.OnShareAchievement"));
        Assert.Contains("share New achievement!: I completed an achievement!", log);
        Texture2D avatar = Resources.Load<Texture2D>("AvatarsAchievements/AC1_1"), shared = popup.widgetAchievement.imageShareFinal;
        // The avatar's pixel (0, 0) lands at the widget's posX, posY in the composed share image,
        // and that image is also the texture the popup shows.
        Assert.Equal(avatar.GetPixel(0, 0), shared.GetPixel(popup.widgetAchievement.posX, popup.widgetAchievement.posY));
        Assert.Same(shared, popup.widgetAchievement.imageShare.mainTexture);
        // The share button uses the Android share icon.
        Assert.Equal("ShareIconAndroid", Host.Find("Achievement/ButtonShare").GetComponent<UISprite>().spriteName);
        Host.Click("Achievement/ButtonOk", "PanelShowMessage.OnOk");

        // Costume shares use the same title as achievements, with their own text.
        popup.ShowCostumes("R_O_1");
        log = Play.Logged(() => Host.Click("Costumes/ButtonShare", "PanelShowMessage.OnShareCostumes"));
        Assert.Contains("share New achievement!: Look at my new costume!", log);
    });

    [Fact]
    public void J33_SettingsTogglesSoundAndNotificationsOpensTheLinksAndTheLogoFindsTheExplorer() => Sandbox.Run(() =>
    {
        Play.Start();
        OpenSettings();
        Assert.Contains("labTitle: Settings", Host.Show());
        // Turning sound off saves the choice, pauses the AudioListener and gives the sound button
        // a colour unlike the still-on notifications button; a second tap undoes all of it.
        Host.Click("buttonSounds", "PanelSettings.OnSounds");
        Assert.False(PlayerPrefsX.GetBool("SOUND_ACTIVE", true));
        Assert.True(AudioListener.pause);
        Assert.NotEqual(GameManager.Instance.menuDirector.panelSettings.buttonSounds.color, GameManager.Instance.menuDirector.panelSettings.buttonNotifications.color);
        Host.Click("buttonSounds", "PanelSettings.OnSounds");
        Assert.True(PlayerPrefsX.GetBool("SOUND_ACTIVE", false));
        Assert.False(AudioListener.pause);
        Host.Click("buttonNotifications", "PanelSettings.OnNotifications");
        Assert.False(GameManager.Instance.isNotificationsOn);

        // Only the terms and privacy links are checked in the log, though credits and help are
        // tapped as well.
        string log = Play.Logged(() =>
        {
            Host.Click("ButtonTerms", "PanelSettings.OnTerms");
            Host.Click("ButtonPrivacy", "PanelSettings.OnPrivacy");
            Host.Click("ButtonCredits", "PanelSettings.OnCredits");
            Host.Click("ButtonHelp", "PanelSettings.OnHelp");
        });
        Assert.Contains("OpenURL http://www.gamestudio.example/terms-of-use/", log);
        Assert.Contains("OpenURL http://www.gamestudio.example/privacy-policy/", log);

        // Tapping the logo saves the explorer flag, and leaving settings shows the profile badge.
        Host.Click("skeLogo", "PanelSettings.ClickLogo");
        Assert.True(PlayerPrefsX.GetBool("PLAYER_DO_EXPLORER"));
        Host.Click("ButtonBack", "PanelSettings.OnBack");
        Assert.NotNull(Host.Find("panelMainMenuButtons/alertProfile"));
        Assert.Null(Host.Find("panelSettings"));
    });

    [Fact]
    public void J34_LanguagePopupSwitchesEveryTranslatedLabelAndTheChoiceLasts()
    {
        // Two loads share one folder: the first chooses Spanish, and the second boots with that
        // saved choice. The test deletes the folder itself, since Sandbox deletes only folders it
        // made.
        string folder = Sandbox.NewFolder();
        Sandbox.Run(() =>
        {
            Play.Start();
            OpenSettings();
            Host.Click("ButtonLanguage", "PanelSettings.OnLanguage");
            Assert.Contains("labLanguage: Español", Host.Show());
            // Choosing es and confirming saves CURRENT_LANGUAGE and retranslates the open settings
            // panel.
            Host.Click("Language_es", "ChangeLanguage.OnChange", "es");
            Host.Click("ChangeLanguage/ButtonOk", "PanelShowMessage.OnOk");
            Assert.Equal("es", PlayerPrefs.GetString("CURRENT_LANGUAGE"));
            string screen = Host.Show();
            Assert.Contains("labTitle: Ajustes", screen);
            Assert.Contains("labSound: Sonido", screen);
            Assert.Contains("labLanguage: Idioma", screen);
        }, folder);
        Sandbox.Run(() =>
        {
            // Host.Boot without Play.Start, as the first load saved the tutorials as done; the
            // label checked after it, not read before, is in Spanish too.
            Host.Boot();
            OpenSettings();
            Assert.Contains("labFacebook: Entrar", Host.Show());
        }, folder);
        Directory.Delete(folder, true);
    }

    [Fact]
    public void J35_GameServicesSignInAndOutFromSettings() => Sandbox.Run(() =>
    {
        Play.Start();
        OpenSettings();
        Assert.Contains("labCenterConnection: Log in", Host.Show());
        // The player signs in on the device, then taps the game-services button.
        GooglePlayConnection.PlayerSignedIn = true;
        // With the device signed in, the first tap connects and flips the label; a second tap
        // disconnects.
        Host.Click("buttonCenterConnection", "PanelSettings.OnGameLogin");
        Assert.Contains("labCenterConnection: Log out", Host.Show());
        Assert.True(GameManager.Instance.isCenterConnected);
        Host.Click("buttonCenterConnection", "PanelSettings.OnGameLogin");
        Assert.Contains("labCenterConnection: Log in", Host.Show());
        Assert.False(GameManager.Instance.isCenterConnected);
    });

    [Fact]
    public void J36_HiddenButtonsUnlockMinigamesBeachItemsAndAccessories() => Sandbox.Run(() =>
    {
        Play.Start();
        OpenSettings();
        // The three hidden settings buttons unlock everything, and the collection screen counts
        // it: 8 of 8 minigames, 6 of 6 accessories and 3 of 3 costumes. The saved item level and
        // unlock flag are checked too.
        Host.Click("ButtonUnlockMinigames", "PanelSettings.UnlockMinigames");
        Host.Click("ButtonUnlockItems", "PanelSettings.UnlockItems");
        Host.Click("ButtonUnlockAcc", "PanelSettings.UnlockAcc");
        Host.Click("ButtonBack", "PanelSettings.OnBack");
        Host.Click("buttonCollection", "PanelMainMenuButtons.OnCollection");
        string screen = Host.Show();
        Assert.Contains("labMinigames: Minigames 8/8", screen);
        Assert.Contains("labAccesories: Accessories 6/6", screen);
        Assert.Contains("labCostumes: Costumes 3/3", screen);
        Assert.Equal(3, PlayerPrefs.GetInt("ITEM_STAGE_0_10_LEVEL"));
        Assert.True(PlayerPrefsX.GetBool("ITEM_UNLOCKED_2_O_10"));
    });

    [Fact]
    public void FriendsTabReopenedShowsEachPlayerOnceInTheNewOrder() => Sandbox.Run(() =>
    {
        FacebookAccount me = Account();
        Play.Start();
        OpenSettings();
        // The test logs in from settings, then opens the friends tab, closes it and opens it again
        // after a score change.
        Host.Click("buttonFacebook", "PanelSettings.OnFacebookLogin");
        Host.Click("ButtonBack", "PanelSettings.OnBack");
        OpenFriends();
        Assert.Equal("Bea", Label("FriendItem_00001/labUser"));
        Assert.Null(Host.Find("FriendItem_00004"));
        // Raising the friend at index 0 to 900 puts that friend first on reopening. The list is
        // rebuilt rather than added to, so there are still only three rows.
        me.friends[0].score = 900;
        Host.Click("panelProfile", "PanelProfile.OnBack");
        OpenFriends();
        Assert.Equal("Carl", Label("FriendItem_00001/labUser"));
        Assert.Equal("900", Label("FriendItem_00001/labHappyness"));
        Assert.Equal("Bea", Label("FriendItem_00002/labUser"));
        Assert.Null(Host.Find("FriendItem_00004"));
    });

    [Fact]
    public void FacebookLoginWithNoAccountLeavesEverythingLoggedOut() => Sandbox.Run(() =>
    {
        Play.Start();
        OpenSettings();
        // With no FB.Account the login tap changes nothing: labels stay logged out, and there are
        // no rows, no saved connection and no invitation counted.
        Host.Click("buttonFacebook", "PanelSettings.OnFacebookLogin");
        Assert.Contains("labFacebook: Log in", Host.Show());
        Host.Click("ButtonBack", "PanelSettings.OnBack");
        OpenFriends();
        Host.Click("0_InviteFriend", "FriendsManager.ActionFacebook");
        Assert.Contains("labFacebook: Connect with Facebook", Host.Show());
        Assert.Null(Host.Find("FriendItem_00001"));
        Assert.False(PlayerPrefsX.GetBool("PLAYER_FACEBOOK_CONNECTED"));
        Assert.Equal(0, PlayerPrefs.GetInt("PLAYER_SHARE_INVITATIONS"));
    });

    [Fact]
    public void OnlyTheFirstFacebookConnectionReadsTheUserAndRaisesTheAlert() => Sandbox.Run(() =>
    {
        Account();
        Play.Start();
        OpenSettings();
        // The first login logs the analytics event with the account's id, name and gender.
        string log = Play.Logged(() => Host.Click("buttonFacebook", "PanelSettings.OnFacebookLogin"));
        Assert.Contains("Analytics FacebookConnect: 10, Ana, female", log);
        // The second tap logs out; the third logs back in without the event and without a new
        // profile badge.
        Host.Click("buttonFacebook", "PanelSettings.OnFacebookLogin");
        PlayerPrefsX.SetBool("PROFILE_ALERT", false);
        log = Play.Logged(() => Host.Click("buttonFacebook", "PanelSettings.OnFacebookLogin"));
        Assert.DoesNotContain("FacebookConnect", log);
        Assert.False(PlayerPrefsX.GetBool("PROFILE_ALERT"));
        Assert.Contains("labFacebook: Log out", Host.Show());
    });

    [Theory]
    [InlineData("es-ES", "", "Ajustes")]
    [InlineData("fr-FR", "", "Settings")]
    [InlineData("es-ES", "en", "Settings")]
    [InlineData("en-US", "es", "Ajustes")]
    public void LanguageIsTheSavedChoiceElseSpanishOnSpanishSystemsElseEnglish(string culture, string saved, string title) => Sandbox.Run(c =>
    {
        // CurrentUICulture belongs to the thread rather than to the load, so it is put back in
        // finally.
        CultureInfo old = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo(c[0]);
        try
        {
            // Rows: a saved choice wins over the culture, so es-ES with en saved shows Settings
            // and en-US with es saved shows Ajustes. With nothing saved, Spanish comes only from a
            // Spanish culture, and fr-FR falls back to English.
            if (c[1] != "") PlayerPrefs.SetString("CURRENT_LANGUAGE", c[1]);
            Play.Start();
            OpenSettings();
            Assert.Contains("labTitle: " + c[2], Host.Show());
        }
        finally { CultureInfo.CurrentUICulture = old; }
    }, culture, saved, title);

    [Theory]
    [InlineData(false, 1, "Log in")]
    [InlineData(true, 0, "Log out")]
    public void GameServicesButtonFollowsTheConnection(bool signedIn, int taps, string label) => Sandbox.Run(c =>
    {
        // Rows: when signed out on the device, one tap still leaves Log in; when signed in, the
        // start connects with no tap and shows Log out.
        GooglePlayConnection.PlayerSignedIn = bool.Parse(c[0]);
        Play.Start();
        OpenSettings();
        for (int i = 0; i < int.Parse(c[1]); i++) Host.Click("buttonCenterConnection", "PanelSettings.OnGameLogin");
        Assert.Contains("labCenterConnection: " + c[2], Host.Show());
        Assert.Equal(c[2] == "Log out", GameManager.Instance.isCenterConnected);
    }, signedIn.ToString(), taps.ToString(), label);

    [Fact]
    public void SoundAndNotificationsChoicesLastAcrossAStart()
    {
        string folder = Sandbox.NewFolder();
        // Both toggles are turned off in the first load and read back after a boot in the same
        // folder.
        Sandbox.Run(() =>
        {
            Play.Start();
            OpenSettings();
            Host.Click("buttonSounds", "PanelSettings.OnSounds");
            Host.Click("buttonNotifications", "PanelSettings.OnNotifications");
        }, folder);
        Sandbox.Run(() =>
        {
            Host.Boot();
            Assert.True(AudioListener.pause);
            Assert.False(GameManager.Instance.isSoundOn);
            Assert.False(GameManager.Instance.isNotificationsOn);
            OpenSettings();
            PanelSettings settings = GameManager.Instance.menuDirector.panelSettings;
            // With both off, the two buttons now share a colour, whereas on and off gave them
            // different colours in the other settings test.
            Assert.Equal(settings.buttonSounds.color, settings.buttonNotifications.color);
        }, folder);
        Directory.Delete(folder, true);
    }
}
