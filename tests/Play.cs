// What the tests share: a start of the game past its tutorials, the screen, the ways into a run, a party or a
// minigame, and the waits and the console they watch.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Structs;
using UnityEngine;
using Xunit;

public static class Play
{
    /// <summary>Saves every tutorial as done, as a player who has finished them would have it.</summary>
    public static void FinishTutorials()
    {
        PlayerPrefs.SetInt("CURRENT_TUTORIAL_PHASE", (int)TutorialDirector.TutorialPhase.CanPlay);
        PlayerPrefs.SetInt("CURRENT_TUTORIAL_GEMS_PHASE", (int)TutorialDirector.TutorialGemsPhase.Finished);
        PlayerPrefs.SetInt("CURRENT_TUTORIAL_ACHIEV_PHASE", (int)TutorialDirector.TutorialAchievPhase.Finished);
        PlayerPrefs.SetInt("CURRENT_TUTORIAL_ACC_PHASE", (int)TutorialDirector.TutorialAccPhase.Finished);
        PlayerPrefs.SetInt("CURRENT_TUTORIAL_MEDIUM_PHASE", (int)TutorialDirector.TutorialMediumPhase.Finished);
    }

    /// <summary>Starts the game with the tutorials done and runs it to the main menu.</summary>
    public static void Start()
    {
        FinishTutorials();
        Host.Boot();
    }

    /// <summary>Runs frames until done holds, for that many seconds at the most, then asserts it.</summary>
    public static void Until(Func<bool> done, float seconds = 10)
    {
        for (int frame = 0; frame < seconds * 30 && !done(); frame++) FrameLoop.Step();
        Assert.True(done());
    }

    /// <summary>What the host's look shows for the object at that path: the word after what ("skin", "sprite").</summary>
    public static string Seen(string look, string path, string what)
    {
        return Regex.Match(look, "(^|\n)([^\n]*/)?" + Regex.Escape(path) + ":[^\n]* " + what + " (\\S*)").Groups[3].Value;
    }

    /// <summary>B2's characters by their paths, as the host's look shows them: the model's look-alike first.</summary>
    public static List<string> FindBitCharacters()
    {
        string look = Host.Run("look");
        Func<string, string> skins = c => Seen(look, c + "/skeAcc", "skin") + Seen(look, c + "/skeHat", "skin");
        return Regex.Matches(look, @"\S*/Pos\d+/Character\(Clone\)(?=:)").Select(m => m.Value)
            .OrderBy(c => skins(c) != skins("posMainChar/Character(Clone)")).ToList();
    }

    /// <summary>What the console shows while action runs.</summary>
    public static string Logged(Action action)
    {
        TextWriter old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); } finally { Console.SetOut(old); }
        return log.ToString();
    }

    /// <summary>Play, 1 Player, then the difficulty button, as the player taps them; returns once the
    /// first minigame's round runs.</summary>
    public static void StartRun(string difficulty)
    {
        Host.Click("buttonPlay", "PanelMainScreen.OnPlay");
        Host.Wait(1);
        Host.Click("buttonSingle", "PanelMainScreen.OnPlayer1");
        Host.Wait(1);
        Host.Click("button" + difficulty, "PanelMainScreen.On" + difficulty);
        Host.Wait(2.5f);
    }

    /// <summary>The testing menu (debug saved on), the level, then the game of GameDirector.listMiniGames at
    /// index; returns once its round runs, what it reports going to results.</summary>
    public static T Single<T>(int index, int level, List<ResultGame> results) where T : MiniGameBase
    {
        Testing(index, "Single", level);
        Until(() => GameManager.Instance.gameRuning);
        EventsManager.OnFinishGame += r => results.Add(r);
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    /// <summary>The testing menu's party start (debug saved on): the level, the game of the coop or versus
    /// list at index, then a party of two guests; returns once the round runs, what it reports going to results.</summary>
    public static T Party<T>(int index, string mode, int level, List<ResultGame> results) where T : MiniGameBase
    {
        Testing(index, mode, level);
        Host.Wait(0.5f);
        Party("ButtonZGuest1", "ButtonZGuest2");
        EventsManager.OnFinishGame += r => results.Add(r);
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    /// <summary>On the party screen: a tap on each tile, Party, Continue on the standings, both players Ready;
    /// returns once the round runs.</summary>
    public static void Party(params string[] tiles)
    {
        foreach (string tile in tiles)
        {
            Host.Click(tile);
            Host.Wait(1.1f);
        }
        Host.Click("buttonParty", "PanelMultiplayer.OnParty");
        Until(() => Host.Find("panelMultiInfoRound/buttonContinue") != null && Host.Find("panelMultiInfoRound/buttonContinue").GetComponent<UIButton>().isEnabled);
        Host.Click("panelMultiInfoRound/buttonContinue", "PanelMultiInfoRound.OnContinue");
        Until(() => Host.Find("panelMultiReady/buttonP1") != null);
        Host.Click("panelMultiReady/buttonP1", "PanelMultiReady.OnReadyP1");
        Host.Click("panelMultiReady/buttonP2", "PanelMultiReady.OnReadyP2");
        Until(() => GameManager.Instance.gameRuning);
    }

    /// <summary>Starts the game with debug saved on, and taps the level and the game of that mode's list at index
    /// on the testing menu.</summary>
    static void Testing(int index, string mode, int level)
    {
        PlayerPrefsX.SetBool("IS_DEBUG", true);
        Start();
        Host.Click("panelMainMenuTesting", "PanelMenuTesting.OnDif" + level);
        Host.Click("panelMainMenuTesting", "PanelMenuTesting.OnSetMiniGame", index.ToString(), mode);
    }
}
