// Start-up and the menus, driven from the host's scenes as a player would.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Phase = TutorialDirector.TutorialPhase;

public class MenuTests
{
    /// <summary>
    /// Read anew on each use from the GameManager singleton, so it follows whatever director the
    /// current scene holds.
    /// </summary>
    static TutorialDirector Tutorial { get { return GameManager.Instance.tutorialDirector; } }

    static PanelMainMenuButtons Buttons { get { return GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons; } }

    /// <summary>
    /// Reads the UILabel text of the object at path; a path that Host.Find does not resolve ends in
    /// a NullReferenceException here rather than an assertion failure.
    /// </summary>
    static string Label(string path) { return Host.Find(path).GetComponent<UILabel>().text; }

    /// <summary>A player in the first-run tutorial: taps the button the finger points at, else the overlay,
    /// and plays the guided minigames (B2: taps the look-alike; R6: taps at once; R8: dials the shown digits,
    /// or a wrong one first when lose), once a second until the tutorial reaches phase.</summary>
    static void PlayTutorial(Phase phase, bool lose = false)
    {
        // Checked in this order on each pass, and the first one present under PanelTutorial is the
        // one clicked.
        string[] forced = { "buttonHome", "buttonParty", "button1Player", "buttonEasy", "buttonGift", "buttonStage", "buttonSpeakers" };
        // Each pass waits one second, so a tutorial that stalls gives up after 200 passes. The
        // loop compares the enum's underlying numbers, so it stops as soon as the phase reaches or
        // passes the target.
        for (int i = 0; i < 200 && Tutorial.phase < phase; i++)
        {
            string button = forced.FirstOrDefault(b => Host.Find("PanelTutorial/" + b) != null);
            if (button != null) Host.Click("PanelTutorial/" + button, "PanelTutorial.OnSpecialTaps");
            else if (Host.Find("PanelTutorial/mainCollider") != null) Host.Click("PanelTutorial/mainCollider", "PanelTutorial.OnTapTutorial");
            else if (GameManager.Instance.gameRuning) PlayGuided(GameManager.Instance.gameDirector.currentMiniGame, lose);
            else if (Host.Find("rewardItem") != null) Host.Click("rewardItem");
            Host.Wait(1);
        }
        // Overshooting fails as well, since one pass that skips past phase ends the loop with a
        // different phase.
        Assert.Equal(phase, Tutorial.phase);
    }

    static void PlayGuided(MiniGameBase game, bool lose)
    {
        // The look-alike is the B2Character flagged isCorrect; First throws if none is, and the
        // click path is built as "parent/name".
        if (game is B2FindBit)
        {
            Transform look = UnityEngine.Object.FindObjectsOfType<B2Character>().First(c => c.isCorrect).transform;
            Host.Click(look.parent.name + "/" + look.name);
        }
        else if (game is R6UnlockSafe) Host.Tap(game.name);
        else
            foreach (R8Target target in UnityEngine.Object.FindObjectsOfType<R8Target>())
            {
                // Any guided game other than B2 and R6 is taken to be R8. The shown digit is
                // dialled, or the next one up when losing, wrapped to 0..9, e.g. "9" with lose
                // gives 0. A number that is not an integer makes int.Parse throw.
                int digit = (int.Parse(target.number) + (lose ? 1 : 0)) % 10;
                // Keys are named one below the digit, with 0 last: 1 gives Key0, 5 gives Key4, 9
                // gives Key8 and 0 gives Key9.
                string key = "Key" + (digit == 0 ? 9 : digit - 1);
                // One down and up per digit, then 0.2 s before the next, so each digit counts as
                // its own press.
                Host.FingerDown(key);
                Host.FingerUp(key);
                Host.Wait(0.2f);
            }
    }

    [Fact]
    public void J01_StartGoesFromLogoToMainMenuWithSavedStats() => Sandbox.Run(() =>
    {
        // Set before Boot, so the main menu must show the values it loads at start rather than
        // defaults.
        PlayerPrefs.SetInt("PLAYER_GEMS", 12);
        PlayerPrefs.SetInt("PLAYER_HAPPINESS", 340);
        Host.Boot();
        Assert.Equal("GameFinal", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // Show returns the screen as text, so the asserts search it for "label: value" pairs.
        string screen = Host.Show();
        Assert.Contains("labGems: 12", screen);
        Assert.Contains("labHappiness: 340", screen);
    });

    [Fact]
    public void J02_BottomBarAndTopIconsSwitchScreens() => Sandbox.Run(() =>
    {
        Play.Start();
        Host.Click("buttonCollection", "PanelMainMenuButtons.OnCollection");
        Host.Wait(1);
        // The tab just chosen turns white and the one left turns grey.
        Assert.Equal(Color.white, Buttons.buttonCollection.color);
        Assert.Equal(Color.grey, Buttons.buttonHome.color);
        Assert.Equal(1f, Buttons.background.alpha);
        Host.Click("buttonScenes", "PanelMainMenuButtons.OnStage");
        Host.Wait(1);
        // The stage fades the menu backgrounds out and shows the beach behind.
        Assert.Equal(Color.white, Buttons.buttonScenes.color);
        Assert.Equal(Color.grey, Buttons.buttonCollection.color);
        Assert.Equal(0f, Buttons.background.alpha);
        // ScrollMainMenu exists only while the stage is up and is gone again once the shop is
        // chosen.
        Assert.NotNull(Host.Find("ScrollMainMenu"));
        Host.Click("buttonShop", "PanelMainMenuButtons.OnShop");
        Host.Wait(1);
        Assert.Equal(Color.white, Buttons.buttonShop.color);
        Assert.Null(Host.Find("ScrollMainMenu"));
        Host.Click("buttonHome", "PanelMainMenuButtons.OnMain");
        Host.Wait(1);
        Assert.Equal(Color.white, Buttons.buttonHome.color);
        Assert.Equal(1f, Buttons.background2.alpha);

        Host.Click("ButtonSettings", "PanelMainMenuButtons.OnSettings");
        string screen = Host.Show();
        Assert.Contains("[panelSettings] ", screen);
        Assert.DoesNotContain("[PanelMainMenu]", screen);
        Host.Click("panelSettings/ButtonBack", "PanelSettings.OnBack");
        // A fresh save with no gems, so back from settings must land on the main menu panel first.
        Assert.StartsWith("[PanelMainMenu] labGems: 0", Host.Show());
        Host.Click("panelMainMenuButtons/avatar", "PanelMainMenuButtons.OnProfile");
        screen = Host.Show();
        // The profile panel replaces the main menu panel, as settings did above.
        Assert.Contains("[panelProfile] labMaxLevelEasy: 0", screen);
        Assert.DoesNotContain("[PanelMainMenu]", screen);
        Host.Click("panelProfile/ButtonBack", "PanelProfile.OnBack");
        Assert.StartsWith("[PanelMainMenu] labGems: 0", Host.Show());
    });

    [Fact]
    public void J03_FirstRunTutorialGuidesThroughGamesGiftAndBeach() => Sandbox.Run(() =>
    {
        // Boot without Play.Start, so the first-run tutorial starts on its own.
        Host.Boot();
        Host.Wait(1);
        Assert.Contains("[PanelTutorial] labText: Hi! Welcome to the party!", Host.Show());
        PlayTutorial(Phase.Phase12);
        Host.Wait(1);
        Assert.Contains("labText: Well done!", Host.Show());
        PlayTutorial(Phase.Phase23);
        Assert.Contains("labText: Now you have happiness to spend!", Host.Show());
        // The tutorial has handed out 100 happiness by Phase23; the gift below spends all of it.
        Assert.Equal("100", Label("labHappiness"));
        PlayTutorial(Phase.Phase27);
        // The first gift is the beach item 4, paid with the tutorial's happiness.
        Assert.Equal(1, PlayerPrefs.GetInt("ITEM_STAGE_0_4_LEVEL"));
        Assert.Equal("0", Label("labHappiness"));
        PlayTutorial(Phase.Phase34);
        // Tapping the speakers collected what they filled in the 8 hours they were given.
        Assert.Equal("60", Label("labHappiness"));
        Assert.Equal("Tap an item to collect its happiness.", Label("CharRam/labChat"));
        // The stage button of the tutorial must be gone after the beach step.
        Assert.Null(Host.Find("PanelTutorial/buttonStage"));
        PlayTutorial(Phase.CanPlay);
        // The CanPlay phase is expected in PlayerPrefs only after this wait.
        Host.Wait(2);
        Assert.Equal((int)Phase.CanPlay, PlayerPrefs.GetInt("CURRENT_TUTORIAL_PHASE"));
        Assert.DoesNotContain("[PanelTutorial]", Host.Show());
    });

    // A start resumes the first tutorial at Phase1 before the gift (save 10 is Phase11), at Phase23 up to the beach
    // (save 30 is Phase31), and counts it done from Phase35 on (save 34); the other tutorials keep only Finished.
    [Theory]
    [InlineData("CURRENT_TUTORIAL_PHASE", 10, 0, "Hi! Welcome to the party!")]
    [InlineData("CURRENT_TUTORIAL_PHASE", 30, 22, "Now you have happiness to spend!")]
    [InlineData("CURRENT_TUTORIAL_PHASE", 34, 40, null)]
    [InlineData("CURRENT_TUTORIAL_GEMS_PHASE", 8, 0, null)]
    [InlineData("CURRENT_TUTORIAL_GEMS_PHASE", 9, 9, null)]
    [InlineData("CURRENT_TUTORIAL_ACC_PHASE", 6, 0, null)]
    [InlineData("CURRENT_TUTORIAL_ACC_PHASE", 7, 10, null)]
    [InlineData("CURRENT_TUTORIAL_MEDIUM_PHASE", 6, 0, null)]
    [InlineData("CURRENT_TUTORIAL_MEDIUM_PHASE", 7, 8, null)]
    public void SavedTutorialPhaseResumesAtASafePoint(string key, int saved, int resumed, string text) => Sandbox.Run(args =>
    {
        // All tutorials are finished first and just one key is set back, so only that tutorial can
        // resume or show a panel.
        Play.FinishTutorials();
        // Sandbox.Run hands the row over as strings, so numbers are parsed back and a missing text
        // arrives as null.
        PlayerPrefs.SetInt(args[0], int.Parse(args[1]));
        Host.Boot();
        Host.Wait(3);
        // The phase is written back at the resume point, e.g. a saved 30 reads 22 after boot.
        Assert.Equal(int.Parse(args[2]), PlayerPrefs.GetInt(args[0]));
        string screen = Host.Show();
        if (args[3] == null) Assert.DoesNotContain("[PanelTutorial]", screen);
        else Assert.Contains("[PanelTutorial] labText: " + args[3], screen);
    }, key, saved.ToString(), resumed.ToString(), text);

    // Holding skip for 1.4 s ends the tutorial; before the gift (Phase26) it also grants the tutorial's happiness
    // and gift, so the gift is had once either way. A hold released early restarts the fill.
    [Theory]
    [InlineData(0, Phase.Phase2)]
    [InlineData(30, Phase.Phase27)]
    public void HoldingSkipEndsTheTutorialWithTheGiftOnce(int saved, Phase skipAt) => Sandbox.Run(args =>
    {
        // Row one skips from the start; row two resumes at Phase23 and skips after the gift at
        // Phase27.
        PlayerPrefs.SetInt("CURRENT_TUTORIAL_PHASE", int.Parse(args[0]));
        Host.Boot();
        PlayTutorial((Phase)Enum.Parse(typeof(Phase), args[1]));
        // Held 1.2 s, under the 1.4 s needed, then released, so this first hold ends nothing.
        Host.Click("PanelTutorial/buttonSkip", "PanelTutorial.OnPressSkip");
        Host.Wait(1.2f);
        Host.Click("PanelTutorial/buttonSkip", "PanelTutorial.OnReleaseSkip");
        // A second hold of 1.2 s would reach 2.4 s if the fill had kept its progress, so the
        // tutorial still running proves it restarted.
        Host.Click("PanelTutorial/buttonSkip", "PanelTutorial.OnPressSkip");
        Host.Wait(1.2f);
        Assert.True(Tutorial.isRunningFirst);
        // 4.5 s of holding in all leaves time past the 1.4 s fill for the tutorial to close and
        // save.
        Host.Wait(3.3f);
        Assert.Equal((int)Phase.CanPlay, PlayerPrefs.GetInt("CURRENT_TUTORIAL_PHASE"));
        // Both rows end with the same counts: one gift opened, item level 1, 100 happiness earned
        // and none left.
        Assert.Equal(1, PlayerPrefs.GetInt("NUM_ITEM_GIFT_OPEN"));
        Assert.Equal(1, PlayerPrefs.GetInt("ITEM_STAGE_0_4_LEVEL"));
        Assert.Equal(100, PlayerPrefs.GetInt("PLAYER_HAPPINESS_EARNED"));
        Assert.StartsWith("[PanelMainMenu] labGems: 0 | labHappiness: 0", Host.Show());
        Assert.Null(Host.Find("PanelTutorial/mainCollider"));
    }, saved.ToString(), skipAt.ToString());

    [Fact]
    public void TapsWaitForTheBubbleAndALostLastGameIsConsoled() => Sandbox.Run(() =>
    {
        Host.Boot();
        PlayTutorial(Phase.Phase2);
        // Two taps half a second apart are expected to move the tutorial one phase only, from
        // Phase2 to Phase3.
        Host.Click("PanelTutorial/mainCollider", "PanelTutorial.OnTapTutorial");
        Host.Wait(0.5f);
        Host.Click("PanelTutorial/mainCollider", "PanelTutorial.OnTapTutorial");
        Assert.Equal(Phase.Phase3, Tutorial.phase);
        // lose dials wrong digits in R8, so the last guided game ends in a loss.
        PlayTutorial(Phase.Phase20, true);
        Host.Wait(2);
        Assert.Equal(Structs.ResultGame.Lose, GameManager.Instance.gameDirector.lastResult);
        Assert.Contains("labText: Oh no, you lost!", Host.Show());
        PlayTutorial(Phase.Phase23);
        // The loss still leaves the tutorial's 100 happiness once Phase23 is reached.
        Assert.Equal("100", Label("labHappiness"));
    });

    [Fact]
    public void J37_DebugModeLaunchesAnyMinigameAtAChosenLevelAndSwitchesOff() => Sandbox.Run(() =>
    {
        Play.Start();
        // Debug mode is saved as the IS_DEBUG bool and swaps the main menu for the testing menu.
        Host.Click("ButtonDebug", "PanelMainMenu.OnActiveDebug");
        Host.Wait(1);
        Assert.True(PlayerPrefsX.GetBool("IS_DEBUG"));
        string screen = Host.Show();
        Assert.StartsWith("[panelMainMenuTesting] lab: Level 1", screen);
        Assert.Contains("lab: 12 R6 Single", screen);
        Assert.DoesNotContain("[PanelMainMenu]", screen);

        Host.Click("ButtonDif3", "PanelMenuTesting.OnDif3");
        // The two extra strings select the game, here the R6 single-player entry, which the
        // asserts then expect at the difficulty chosen just before.
        Host.Click("TestR6Single", "PanelMenuTesting.OnSetMiniGame", "12", "Single");
        Host.Wait(3);
        MiniGameBase game = GameManager.Instance.gameDirector.currentMiniGame;
        Assert.IsType<R6UnlockSafe>(game);
        Assert.Equal(3, game.difficultyLevel);
        Assert.True(GameManager.Instance.gameRuning);
        // Home from the pause goes back to the testing menu.
        Host.Click("buttonPause", "PanelInfoGameBase.OnPause");
        Host.Click("panelPause", "PanelPause.OnHome");
        Host.Wait(2);
        Assert.StartsWith("[panelMainMenuTesting]", Host.Show());
        // Assert.Null would check only the reference; == lets the game's own equality operator
        // decide, as Unity's does for a destroyed object.
        Assert.True(game == null);

        // Turning debug off must clear the saved flag and bring back the normal main menu.
        Host.Click("ButtonDisableDebug", "PanelMenuTesting.OnDisableDebug");
        Host.Wait(1);
        Assert.False(PlayerPrefsX.GetBool("IS_DEBUG"));
        Assert.StartsWith("[PanelMainMenu] labGems: 0", Host.Show());
    });

    [Fact]
    public void DebugPartyPlaysTheChosenGameAndTheSwitchListsEachProfileOnce() => Sandbox.Run(() =>
    {
        Play.Start();
        Host.Click("mainScreen/buttonParty", "PanelMainScreen.OnMultiPlayer");
        // A named profile is saved before debug mode, so the multiplayer list shows it ahead of
        // the guest.
        Host.Click("AddProfile");
        Host.Find("inputName").GetComponent<UIInput>().value = "Ann";
        Host.Click("panelManageProfile", "PanelManageProfile.OnSave");
        Host.Click("panelMultiplayer", "PanelMultiplayer.OnBack");
        Host.Click("ButtonDebug", "PanelMainMenu.OnActiveDebug");
        Host.Wait(1);
        Host.Click("ButtonDif2", "PanelMenuTesting.OnDif2");
        Host.Click("TestB8Versus", "PanelMenuTesting.OnSetMiniGame", "1", "Versus");
        Host.Wait(1);
        string screen = Host.Show();
        // Ann appears once, followed by the guest.
        Assert.StartsWith("[panelMultiplayer] labName: Ann | labName: Guest 1", screen);
        // Both players are picked, the saved profile and the guest, to start the party game.
        Play.Party("ButtonProfile0", "ButtonZGuest1");
        MiniGameBase game = GameManager.Instance.multiGameDirector.currentMiniGame;
        Assert.IsType<B8PetancaMulti>(game);
        // The difficulty chosen with ButtonDif2 carries over into the multiplayer game.
        Assert.Equal(2, game.difficultyLevel);
    });

    [Fact]
    public void J38_LogViewerDrawsOnEveryGuiEvent() => Sandbox.Run(() =>
    {
        Play.Start();
        GameObject viewer = Host.Find("Reporter");
        Assert.NotNull(viewer.GetComponent<Reporter>());
        Assert.NotNull(viewer.GetComponent<ReporterGUI>());
        // A full second with the viewer on its Reporter object must log no exception.
        Assert.DoesNotContain("Exception", Play.Logged(() => Host.Wait(1)));
        // The viewer must sit on the Reporter's object: one without it fails on each GUI event.
        new GameObject("Viewer", typeof(ReporterGUI));
        // Split gives one part more than the number of matches, so subtracting one counts them,
        // e.g. "a NRE b NRE c" splits into three parts, meaning two; 2/30 of a second is expected
        // to yield exactly two failures.
        Assert.Equal(2, Play.Logged(() => Host.Wait(2 / 30f)).Split("NullReferenceException").Length - 1);
    });
}
