// Profile screen, menu avatars, achievements, leaderboards and the "something new" badges,
// driven from the main menu as a player would.
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test runs in its own Sandbox load, so values saved before Play.Start or Host.Boot are what
/// the game reads when it starts; the helpers below reach the screens by the object paths the host
/// resolves.
/// </summary>
public class ProfileTests
{
    /// <summary>
    /// Takes key, value pairs in turn: an int value goes through SetInt and any other value is cast
    /// to string for SetString, so every value must be an int or a string and the count must be
    /// even.
    /// </summary>
    static void Save(params object[] pairs)
    {
        for (int i = 0; i < pairs.Length; i += 2)
            if (pairs[i + 1] is int) PlayerPrefs.SetInt((string)pairs[i], (int)pairs[i + 1]);
            else PlayerPrefs.SetString((string)pairs[i], (string)pairs[i + 1]);
    }

    static void OpenProfile() { Host.Click("panelMainMenuButtons/avatar", "PanelMainMenuButtons.OnProfile"); }

    static void OpenAchievements() { OpenProfile(); Host.Click("panelProfile/buttonAchievements", "PanelProfile.OnAchievements"); }

    /// <summary>
    /// Taps the claim button on the row of that achievement id, then waits a second for the claim
    /// to pay and the row to update.
    /// </summary>
    static void Claim(int id) { Host.Click("Achievement" + id + "/buttonClaim", "AchievementItem.OnClaim"); Host.Wait(1f); }

    static bool Shown(string path) { return Host.Find(path) != null; }

    /// <summary>
    /// Gives empty text when the label's object is absent, so a test can assert "" for a part of a
    /// row that is hidden; the theory below relies on this for the progress of a finished stage.
    /// </summary>
    static string Label(string path) { return Shown(path) ? Host.Find(path).GetComponent<UILabel>().text : ""; }

    /// <summary>A button of the tutorial's overlay, which has buttons named as the screens' own.</summary>
    static string Guide(string button) { return GameManager.Instance.tutorialDirector.panelTutorial.name + "/" + button; }

    /// <summary>
    /// Reached through the game's objects rather than a host path, so the main menu's avatar sprite
    /// can be read directly.
    /// </summary>
    static PanelMainMenuButtons MainMenu { get { return GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons; } }

    [Fact]
    public void J24_ProfileShowsTheSavedStatisticsAndBackReturnsToTheMenu() => Sandbox.Run(() =>
    {
        // Saved before the start so the profile reads them at boot; nothing is saved for Hard,
        // which is why its label shows 0.
        Save("PLAYER_MAXLEVEL_EASY", 7, "PLAYER_MAXLEVEL_MEDIUM", 3, "PLAYER_HAPPINESS_EARNED", 250, "PLAYER_MINIGAMES_PLAYED", 12,
            "PLAYER_GEMS_SPENTS", 40, "PLAYER_PARTIES_COMPLETED", 2);
        Play.Start();
        OpenProfile();
        string screen = Host.Show();
        Assert.DoesNotContain("[PanelMainMenu]", screen);
        foreach (string shown in new[] { "labMaxLevelEasy: 7", "labMaxLevelMedium: 3", "labMaxLevelHard: 0", "Happiness collected: 250",
            "Minigames played: 12", "Gems used: 40", "Parties played: 2", "Minigames unlocked: 10" })
            Assert.Contains(shown, screen);
        // With no AVATAR_SELECTED saved, the profile shows the NullAvatar sprite.
        Assert.Equal("NullAvatar", GameManager.Instance.menuDirector.panelProfile.profileManager.avatar.spriteName);

        Host.Click("panelProfile", "PanelProfile.OnBack");
        Assert.StartsWith("[PanelMainMenu]", Host.Show());
    });

    [Fact]
    public void J25_PickerOffersOnlyClaimedAvatarsAndTheChoiceShowsOnTheMainMenu() => Sandbox.Run(() =>
    {
        // Three claimed stages: the first of achievement 1 and the first two of achievement 5. The
        // picker should offer an avatar for each of these and for no other stage.
        Save("ACHIEVEMENT_1_PHASE1_COLLECTED", 1, "ACHIEVEMENT_5_PHASE1_COLLECTED", 1, "ACHIEVEMENT_5_PHASE2_COLLECTED", 1);
        Play.Start();
        OpenProfile();
        Host.Click("profileManager/avatar", "ProfileManager.OpenAvatars");
        Host.Wait(0.2f);
        Assert.True(Shown("Avatar1_1") && Shown("Avatar5_1") && Shown("Avatar5_2"));
        Assert.False(Shown("Avatar1_2") || Shown("Avatar5_3") || Shown("Avatar2_1"));

        // A pick closes the picker, saves the choice and sets the profile's sprite; the main menu
        // shows it once Back is tapped.
        Host.Click("Avatar5_2");
        Assert.False(Shown("Avatar5_2"));
        Assert.Equal("AC5_2", PlayerPrefs.GetString("AVATAR_SELECTED"));
        Assert.Equal("AC5_2", GameManager.Instance.menuDirector.panelProfile.profileManager.avatar.spriteName);
        Host.Click("panelProfile", "PanelProfile.OnBack");
        Assert.Equal("AC5_2", MainMenu.avatar.spriteName);
    });

    [Fact]
    public void J26_ClaimGrantsTheRewardAvatarAndServiceUnlockThenOffersTheShare() => Sandbox.Run(() =>
    {
        // Three games played make stage one of achievement 1 claimable; the next target is five,
        // hence 3/5 after the claim.
        Save("PLAYER_GAMES_PLAYED", 3);
        Play.Start();
        OpenAchievements();
        Assert.True(Shown("Achievement1/buttonClaim"));
        string log = Play.Logged(() => Claim(1));

        // The claim reports the unlock to the game service, pays 5 gems and one avatar, and saves
        // the stage as collected.
        Assert.Contains("unlock achievement achievement_1_1", log);
        Assert.Equal(5, PlayerPrefs.GetInt("PLAYER_GEMS"));
        Assert.Equal(1, PlayerPrefs.GetInt("PLAYER_AVATARS_UNLOCKED"));
        Assert.Equal(1, PlayerPrefs.GetInt("ACHIEVEMENT_1_PHASE1_COLLECTED"));
        Assert.False(Shown("Achievement1/buttonClaim"));
        Assert.Equal("3/5", Label("Achievement1/progress/labProgress"));
        Assert.Contains("[panelShowMessage] labShareAchievement: New achievement!", Host.Show());
        // The composed share image is checked at two points: opaque at (20, 20) and transparent at
        // (8, 8).
        Texture2D share = GameManager.Instance.menuDirector.panelShowMessage.widgetAchievement.imageShareFinal;
        Assert.Equal(1f, share.GetPixel(20, 20).a);
        Assert.Equal(0f, share.GetPixel(8, 8).a);
    });

    [Fact]
    public void J27_AchievementsTutorialClaimsTheFirstAchievementAndPicksItsAvatar() => Sandbox.Run(() =>
    {
        // Every tutorial is done except achievements, which is reset to phase 0, and one game
        // played makes stage one claimable; Host.Boot starts the game directly because Play.Start
        // would mark that tutorial finished again.
        Play.FinishTutorials();
        Save("CURRENT_TUTORIAL_ACHIEV_PHASE", 0, "PLAYER_GAMES_PLAYED", 1);
        Host.Boot();
        Assert.True(GameManager.Instance.tutorialDirector.isRunningAchiev);
        // The tutorial's steps in order: a tap on the overlay's full-screen collider advances a
        // line through OnTapTutorial, and each named button is a special tap. The two-second wait
        // before each tap lets the step come up.
        foreach (string button in new[] { "mainCollider", "mainCollider", "buttonAvatar", "buttonAchievements", "buttonClaim", "mainCollider",
            "mainCollider", "buttonProfile", "buttonEditAvatar", "buttonChangeAvatar", "mainCollider" })
        {
            Host.Wait(2f);
            Host.Click(Guide(button), "PanelTutorial." + (button == "mainCollider" ? "OnTapTutorial" : "OnSpecialTaps"));
        }
        Host.Wait(1f);

        // The walkthrough has claimed stage one (5 gems) and chosen its avatar AC1_1, and it
        // leaves neither the share popup nor the overlay open.
        Assert.Equal((int)TutorialDirector.TutorialAchievPhase.Finished, PlayerPrefs.GetInt("CURRENT_TUTORIAL_ACHIEV_PHASE"));
        Assert.Equal(5, PlayerPrefs.GetInt("PLAYER_GEMS"));
        Assert.Equal("AC1_1", PlayerPrefs.GetString("AVATAR_SELECTED"));
        Assert.Equal("AC1_1", MainMenu.avatar.spriteName);
        Assert.False(Shown("panelShowMessage"));
        Assert.False(Shown(Guide("mainCollider")));
    });

    [Fact]
    public void J28_LeaderboardsConnectOnTheFirstTapAndOpenOnTheNextAndHappinessIsSubmitted() => Sandbox.Run(() =>
    {
        // The score of 105 below is these 100 earned plus the 5 happiness that claiming
        // achievement 12 pays, as PLAYER_HAPPINESS shows afterwards; that claim pays no gems.
        Save("PLAYER_BEACH_ITEMS", 1, "PLAYER_HAPPINESS_EARNED", 100);
        Play.Start();
        // The start's sign-in failed; now the player has an account on the device.
        GooglePlayConnection.PlayerSignedIn = true;
        OpenProfile();
        // The first tap only signs in. The second tap opens the UI, and the NewLine in the check
        // requires that log line to end right after that text.
        string first = Play.Logged(() => Host.Click("buttonLeaderboards", "ProfileManager.OpenLeaderboards"));
        Assert.Contains("sign-in succeeded", first);
        Assert.DoesNotContain("leaderboards UI", first);
        Assert.Contains("leaderboards UI" + Environment.NewLine, Play.Logged(() => Host.Click("buttonLeaderboards", "ProfileManager.OpenLeaderboards")));

        Host.Click("panelProfile/buttonAchievements", "PanelProfile.OnAchievements");
        Assert.Contains("submit score 105 to HappinessEarned", Play.Logged(() => Claim(12)));
        Assert.Equal(5, PlayerPrefs.GetInt("PLAYER_HAPPINESS"));
        Assert.Equal(0, PlayerPrefs.GetInt("PLAYER_GEMS"));
    });

    [Fact]
    public void J39_ProfileAndStageBadgesLightUpAndClearWhenSeen() => Sandbox.Run(() =>
    {
        // STAGE_ALERT is saved on and one game played makes a claim possible, so both main-menu
        // badges start lit.
        Save("PLAYER_GAMES_PLAYED", 1, "PLAYER_RAM_MINIGAMES", 0, "PLAYER_BIT_MINIGAMES", 0, "STAGE_ALERT", 1);
        Play.Start();
        Assert.True(Shown("alertProfile") && Shown("alertStage"));
        OpenAchievements();
        Assert.True(Shown("alertAchievements"));
        // Claiming the only claimable stage clears the achievements badge. Leaving the profile
        // clears its badge and saves PROFILE_ALERT as 0, and opening the stage screen does the
        // same for STAGE_ALERT.
        Claim(1);
        Assert.False(Shown("alertAchievements"));
        Host.Click("panelProfile", "PanelProfile.OnBack");
        Assert.False(Shown("alertProfile"));
        Assert.Equal(0, PlayerPrefs.GetInt("PROFILE_ALERT"));

        Host.Click("buttonScenes", "PanelMainMenuButtons.OnStage");
        Assert.False(Shown("alertStage"));
        Assert.Equal(0, PlayerPrefs.GetInt("STAGE_ALERT"));
    });

    [Theory]
    [InlineData(4, 1, "4/5", false, "10")]
    [InlineData(12, 2, "", true, "20")]
    [InlineData(12, 3, "", false, "")]
    public void AchievementRowShowsItsFirstUnclaimedStage(int games, int claimed, string progress, bool claim, string reward) => Sandbox.Run(c =>
    {
        // The case's values arrive in c as strings and are parsed here, because Sandbox calls the
        // body's method in a fresh load on a new instance of its declaring type. Rows: 4 games
        // with one stage claimed show 4 of stage two's 5, with no claim button and a reward of 10.
        // 12 games with two claimed make stage three claimable with a reward of 20. With all three
        // claimed, the row shows the completed mark, no reward and icon AC1_3, since Math.Min caps
        // the icon there.
        int claimed = int.Parse(c[1]);
        Save("PLAYER_GAMES_PLAYED", int.Parse(c[0]));
        for (int n = 1; n <= claimed; n++) Save("ACHIEVEMENT_1_PHASE" + n + "_COLLECTED", 1);
        Play.Start();
        OpenAchievements();
        Assert.Equal(c[2], Label("Achievement1/progress/labProgress"));
        Assert.Equal(bool.Parse(c[3]), Shown("Achievement1/buttonClaim"));
        Assert.Equal(c[4], Label("Achievement1/labAmountReward"));
        Assert.Equal(claimed == 3, Shown("Achievement1/achievmenetCompleted"));
        Assert.Equal("AC1_" + Math.Min(claimed + 1, 3), Host.Find("Achievement1/icon").GetComponent<UISprite>().spriteName);
    }, games.ToString(), claimed.ToString(), progress, claim.ToString(), reward);

    [Fact]
    public void ClaimsGoInStageOrderEachPayingItsOwnRewardAndAvatar() => Sandbox.Run(() =>
    {
        Save("PLAYER_GAMES_PLAYED", 10);
        Play.Start();
        OpenAchievements();
        // Only the first claim's share popup is closed before the next tap; the log must then list
        // the three unlock reports in stage order.
        string log = Play.Logged(() => { Claim(1); Host.Click("panelShowMessage", "PanelShowMessage.OnOk"); Claim(1); Claim(1); });
        Assert.True(log.IndexOf("achievement_1_1") < log.IndexOf("achievement_1_2") && log.IndexOf("achievement_1_2") < log.IndexOf("achievement_1_3"));
        // The 35 gems are 5 + 10 + 20, the rewards of the three stages, and the earned total
        // matches.
        Assert.Equal(35, PlayerPrefs.GetInt("PLAYER_GEMS"));
        Assert.Equal(35, PlayerPrefs.GetInt("PLAYER_GEMS_EARNED"));
        Assert.Equal(3, PlayerPrefs.GetInt("PLAYER_AVATARS_UNLOCKED"));
        Assert.True(Shown("Achievement1/achievmenetCompleted"));
        Assert.False(Shown("Achievement1/buttonClaim"));

        Host.Click("panelProfile/buttonProfile", "PanelProfile.OnProfile");
        Host.Click("profileManager/avatar", "ProfileManager.OpenAvatars");
        // All three stage avatars appear in the picker, and the profile counts them.
        Assert.True(Shown("Avatar1_1") && Shown("Avatar1_2") && Shown("Avatar1_3"));
        Assert.Contains("Avatars unlocked: 3", Host.Show());
    });

    [Theory]
    [InlineData("AC1_1", 1)]
    [InlineData("", 0)]
    public void AchievementsTutorialWaitsForTheDefaultAvatarAndAClaimableFirstAchievement(string avatar, int games) => Sandbox.Run(v =>
    {
        // Rows: with one game played but AC1_1 already chosen, or with no avatar chosen and no
        // game played, the achievements tutorial does not start at boot and its overlay stays
        // hidden.
        Play.FinishTutorials();
        Save("CURRENT_TUTORIAL_ACHIEV_PHASE", 0, "PLAYER_GAMES_PLAYED", int.Parse(v[1]));
        if (v[0] != "") Save("AVATAR_SELECTED", v[0]);
        Host.Boot();
        Assert.False(GameManager.Instance.tutorialDirector.isRunningAchiev);
        Assert.False(Shown(Guide("mainCollider")));
    }, avatar, games.ToString());

    [Fact]
    public void ComingHomeRechecksTheAchievementsForTheBadgeAndTheTutorial() => Sandbox.Run(() =>
    {
        Play.FinishTutorials();
        // No games have been played at boot, so nothing is claimable: there is no badge and no
        // tutorial yet.
        Save("CURRENT_TUTORIAL_ACHIEV_PHASE", 0, "PLAYER_RAM_MINIGAMES", 0, "PLAYER_BIT_MINIGAMES", 0);
        Host.Boot();
        Assert.False(Shown("alertProfile"));
        // The first minigame played, then home, as a run's home button raises it.
        GameManager.Instance.playerDirector.gamesPlayed++;
        // CastGoHome makes the game recheck with the count now at 1, which lights the profile
        // badge and starts the achievements tutorial.
        EventsManager.CastGoHome();
        Assert.True(Shown("alertProfile"));
        Assert.True(GameManager.Instance.tutorialDirector.isRunningAchiev);
    });

    [Fact]
    public void PlaneBadgeLightsWhenThePlaneComesAfterAGameAndClearsOnTheStage() => Sandbox.Run(() =>
    {
        // The last plane check is saved as an hour earlier, in DateTime ticks written as a string.
        // The badge stays off at start, lights only after a played game and the return home, then
        // clears on the stage screen.
        Save("LAST_TIME_CHECK_PLANE", DateTime.Now.AddHours(-1).Ticks.ToString());
        Play.Start();
        Assert.False(Shown("alertPlane"));
        GameManager.Instance.playerDirector.gamesPlayed++;
        EventsManager.CastGoHome();
        Host.Wait(1f);
        Assert.True(Shown("alertPlane"));
        Host.Click("buttonScenes", "PanelMainMenuButtons.OnStage");
        Assert.False(Shown("alertPlane"));
    });

    [Fact]
    public void LeaderboardsWithoutAnAccountOnTheDeviceNeverOpen() => Sandbox.Run(() =>
    {
        Play.Start();
        OpenProfile();
        // PlayerSignedIn stays false here, so neither tap signs in or opens the leaderboards.
        string log = Play.Logged(() => { Host.Click("buttonLeaderboards", "ProfileManager.OpenLeaderboards"); Host.Click("buttonLeaderboards", "ProfileManager.OpenLeaderboards"); });
        Assert.DoesNotContain("leaderboards UI", log);
        Assert.False(GameManager.Instance.isCenterConnected);
    });

    [Fact]
    public void ClaimedStagesAndTheChosenAvatarSurviveARestart()
    {
        // Both loads share this folder, so the second is a restart on the same device; Sandbox
        // deletes only folders it made itself, so the test deletes this one at the end.
        string folder = Sandbox.NewFolder();
        Sandbox.Run(() =>
        {
            // Six games played: stage one is claimed for 5 gems and its avatar picked, while stage
            // two's target of 5 is already met.
            Save("PLAYER_GAMES_PLAYED", 6);
            Play.Start();
            OpenAchievements();
            Claim(1);
            Host.Click("panelShowMessage", "PanelShowMessage.OnOk");
            Host.Click("panelProfile/buttonProfile", "PanelProfile.OnProfile");
            Host.Click("profileManager/avatar", "ProfileManager.OpenAvatars");
            Host.Click("Avatar1_1");
        }, folder);
        Sandbox.Run(() =>
        {
            // Host.Boot alone is enough, as the tutorial phases saved by the first start are still
            // in the folder.
            Host.Boot();
            Assert.Equal("AC1_1", MainMenu.avatar.spriteName);
            OpenAchievements();
            Assert.True(Shown("Achievement1/buttonClaim"));
            Assert.Equal("10", Label("Achievement1/labAmountReward"));
            Assert.Equal(5, GameManager.Instance.playerDirector.gems);
        }, folder);
        Directory.Delete(folder, true);
    }
}
