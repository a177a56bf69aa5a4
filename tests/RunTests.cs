// The single-player run, pause and their tutorials, and the rules they rest on.
using UnityEngine;
using Xunit;

public class RunTests
{
    /// <summary>What each heart of the finish panel plays.</summary>
    static string[] Hearts(GameDirector game)
    {
        // Reads the name of the animation on track 0 of each heart, in the order of the finish
        // panel's list.
        return game.panelGameScene.panelFinishGame.listHearts.ConvertAll(h => h.heart.state.GetCurrent(0).Animation.name).ToArray();
    }

    /// <summary>Taps the tutorial's full-screen collider once each line has been read.</summary>
    static void TapTutorial(int times)
    {
        for (int i = 0; i < times; i++)
        {
            // The 1.5 seconds before each tap, and once more after the last, let the tutorial's
            // next line or step come up.
            Host.Wait(1.5f);
            Host.Click("mainCollider", "PanelTutorial.OnTapTutorial");
        }
        Host.Wait(1.5f);
    }

    [Fact]
    public void J05_PauseFreezesTheRoundThenResumesOrGoesHome() => Sandbox.Run(() =>
    {
        Play.Start();
        Play.StartRun("Easy");
        UISlider bar = Object.FindObjectOfType<PanelInfoGameSingle>().gameBarTime.timeBar;
        Host.Click("buttonPause", "PanelInfoGameBase.OnPause");
        // Read after the pause, so the three-second wait can show the bar unchanged while
        // timeScale is 0.
        float frozen = bar.value;
        Host.Wait(3);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(frozen, bar.value);
        Assert.Equal(1f, Object.FindObjectOfType<PanelPause>().panel.alpha);
        Host.Click("panelPause", "PanelPause.OnSound");
        // The sound toggle on the pause panel saves SOUND_ACTIVE as off.
        Assert.False(PlayerPrefsX.GetBool("SOUND_ACTIVE", true));

        Host.Click("panelPause", "PanelPause.OnPlay");
        Host.Wait(1);
        Assert.False(GameManager.Instance.isPaused);
        // A second after resuming, the bar has dropped below its paused value.
        Assert.True(bar.value < frozen);

        Host.Click("buttonPause", "PanelInfoGameBase.OnPause");
        // Going home from the pause sets timeScale back to 1, drops the minigame and shows the
        // main menu.
        Host.Click("panelPause", "PanelPause.OnHome");
        Host.Wait(2);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(GameManager.Instance.isPaused);
        Assert.True(GameManager.Instance.gameDirector.currentMiniGame == null);
        Assert.True(GameManager.Instance.menuDirector.panelMainMenu.gameObject.activeSelf);
    });

    [Fact]
    public void J06_FirstGameOverTeachesGemsAndBuysALife() => Sandbox.Run(() =>
    {
        Play.FinishTutorials();
        PlayerPrefs.SetInt("CURRENT_TUTORIAL_GEMS_PHASE", 0);
        Host.Boot();
        Play.StartRun("Easy");
        // With no input the run reaches its first game over, which starts the gems tutorial; the
        // wait allows sixty seconds at most.
        Play.Until(() => GameManager.Instance.tutorialDirector.isRunningGems, 60);
        TapTutorial(6);
        Assert.Equal(15, GameManager.Instance.playerDirector.gems);
        Host.Wait(1);
        // The tutorial's use-gem tap spends 5 gems, taking 15 to 10, on a life. It also finishes
        // the tutorial and sets the finish to Try, and four seconds later the next minigame is up.
        Host.Click("buttonUseGem", "PanelTutorial.OnSpecialTaps");
        Host.Wait(1);
        Assert.Equal(10, GameManager.Instance.playerDirector.gems);
        Assert.Equal((int)TutorialDirector.TutorialGemsPhase.Finished, PlayerPrefs.GetInt("CURRENT_TUTORIAL_GEMS_PHASE", 0));
        Assert.Equal(GameDirector.TypeFinishGame.Try, GameManager.Instance.gameDirector.typeFinishGame);
        Host.Wait(4);
        Assert.True(GameManager.Instance.gameDirector.currentMiniGame != null);
    });

    [Fact]
    public void J07_MediumUnlockedTeachesDifficultyOnPlay() => Sandbox.Run(() =>
    {
        Play.FinishTutorials();
        PlayerPrefs.SetInt("CURRENT_TUTORIAL_MEDIUM_PHASE", 0);
        // Easy's best is saved at the level that unlocks Medium, so the Play tap starts the medium
        // tutorial.
        PlayerPrefs.SetInt("PLAYER_MAXLEVEL_EASY", BalanceManager.maxLevelEasyUnlockMedium);
        Host.Boot();
        Host.Click("buttonPlay", "PanelMainScreen.OnPlay");
        Assert.True(GameManager.Instance.tutorialDirector.isRunningMedium);
        TapTutorial(2);
        Host.Click("button1Player", "PanelTutorial.OnSpecialTaps");
        TapTutorial(2);
        Assert.Equal((int)TutorialDirector.TutorialMediumPhase.Finished, PlayerPrefs.GetInt("CURRENT_TUTORIAL_MEDIUM_PHASE", 0));
        PanelMainScreen screen = GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.mainScreen;
        // After the tutorial the Medium button is at full scale with its normal icon, and it
        // starts a minigame at difficulty 2.
        Assert.Equal(Vector3.one, screen.buttonMedium.transform.localScale);
        Assert.Equal("ModeNormal", screen.iconMedium.spriteName);
        Host.Click("buttonMedium", "PanelMainScreen.OnMedium");
        Host.Wait(2.5f);
        Assert.Equal(2, GameManager.Instance.gameDirector.currentMiniGame.difficultyLevel);
    });

    [Fact]
    public void J04_RunLosesLivesThenContinuesWithGemsAndGoesHome() => Sandbox.Run(() =>
    {
        Play.FinishTutorials();
        PlayerPrefs.SetInt("PLAYER_GEMS", 7);
        Host.Boot();
        Play.StartRun("Easy");
        GameDirector game = GameManager.Instance.gameDirector;
        // Each run deals the unlocked minigames in a new shuffled order: home from the pause and a new run, until
        // B2 is on the screen.
        int runs = 1;
        // The look starts with the running minigame's name, and at most 49 restarts are tried.
        // runs counts the runs started, and the saved games-played count is checked against it at
        // the end.
        for (; runs < 50 && !Host.Run("look").StartsWith("B2Single(Clone)"); runs++)
        {
            Host.Click("buttonPause", "PanelInfoGameBase.OnPause");
            Host.Click("panelPause", "PanelPause.OnHome");
            Host.Wait(2);
            Play.StartRun("Easy");
        }
        Assert.Equal(1, game.currentMiniGame.difficultyLevel);
        // FindBitCharacters puts first the character whose accessory and hat skins match the
        // model's; tapping it wins B2 here.
        Host.Click(Play.FindBitCharacters()[0]);
        Host.Wait(4);
        Assert.Equal(GameDirector.TypeFinishGame.Success, game.typeFinishGame);
        Assert.Equal(1, PlayerPrefs.GetInt("PLAYER_MAXLEVEL_EASY", 0));
        // After that, with no input, minigames are lost until the run ends; the hearts then show
        // FallLook, FallLook and Fall.
        Play.Until(() => game.typeFinishGame == GameDirector.TypeFinishGame.Lose, 30);
        Host.Wait(3.5f);
        Assert.Equal(new[] { "FallLook", "FallLook", "Fall" }, Hearts(game));
        PanelGameOver over = game.panelGameScene.panelGameOver;
        Play.Until(() => over.gameObject.activeInHierarchy, 60);
        Assert.Equal("7", over.labGems.text);

        // A life costs 5 gems: the 7 shown drop to 2, and one heart comes back.
        Host.Click("panelGameOver", "PanelGameOver.OnLife");
        Assert.Equal(2, GameManager.Instance.playerDirector.gems);
        Assert.Equal(new[] { "Life", "Empty", "Empty" }, Hearts(game));
        Host.Wait(4);
        Assert.True(game.currentMiniGame != null);
        Play.Until(() => over.gameObject.activeInHierarchy, 60);
        // With only 2 gems the second life can't be bought: gems stay at 2 and the buy message
        // opens instead.
        Host.Click("panelGameOver", "PanelGameOver.OnLife");
        Assert.Equal(2, GameManager.Instance.playerDirector.gems);
        Assert.True(GameManager.Instance.menuDirector.panelShowMessage.listPanels[(int)PanelShowMessage.TypePanel.BuyMessage].gameObject.activeInHierarchy);

        Host.Click("panelGameOver", "PanelGameOver.OnHome");
        Host.Wait(2);
        Assert.True(GameManager.Instance.menuDirector.panelMainMenu.gameObject.activeSelf);
        // The single win saved Easy's last level as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("PLAYER_LASTLEVEL_EASY", 0));
        Assert.Equal(runs, PlayerPrefs.GetInt("PLAYER_GAMES_PLAYED", 0));
    });

    [Fact]
    public void WinsInARowPayTheStreakRaiseTheLevelToFiveAndKeepTheBest() => Sandbox.Run(() =>
    {
        Play.FinishTutorials();
        // Medium's best is saved at the level that unlocks Hard, so the Hard button can start the
        // run.
        PlayerPrefs.SetInt("PLAYER_MAXLEVEL_MEDIUM", BalanceManager.maxLevelMediumUnlockHard);
        Host.Boot();
        Play.StartRun("Hard");
        GameDirector game = GameManager.Instance.gameDirector;
        int[] levels = { 4, 5, 5 };
        for (int streak = 0; streak < 3; streak++)
        {
            for (int win = 0; win < 5; win++)
            {
                // Each success is raised directly through EventsManager, with four seconds between
                // them for the next minigame to come up.
                EventsManager.CastFinishGame(Structs.ResultGame.Success);
                Host.Wait(4);
            }
            // Each five wins in a row raise the level, first to 4 and then to 5, where it stays on
            // the third streak; numRewards counts the streaks.
            Assert.Equal(levels[streak], GameManager.Instance.currentDifficultyLevel);
            Assert.Equal(streak + 1, game.numRewards);
        }
        Assert.Equal(new[] { "Idle1", "Idle2", "Idle3" }, Hearts(game));
        // The streaks pay 10, 20 and 30 happiness, 60 in all. The 15 wins save Hard's best as 15,
        // all three hearts are still up, and the best-record popup has been shown.
        Assert.Equal(10 + 20 + 30, GameManager.Instance.playerDirector.happiness);
        Assert.Equal(15, PlayerPrefs.GetInt("PLAYER_MAXLEVEL_HARD", 0));
        Assert.True(game.bestRecordPopupShowed);
    });
}
