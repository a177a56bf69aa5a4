// Party mode and player profiles, driven from the main menu as players would.
using System;
using System.IO;
using System.Linq;
using System.Text;
using Structs;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives party mode and player profiles through Host clicks and waits on the real panels, reading
/// game state through GameManager.Instance. Tests that need a restart reuse one folder across
/// several Sandbox.Run calls.
/// </summary>
public class PartyTests
{
    /// <summary>
    /// Read anew on each use, so it always returns the director the GameManager singleton holds at
    /// that moment.
    /// </summary>
    static MultiGameDirector Multi { get { return GameManager.Instance.multiGameDirector; } }

    /// <summary>
    /// Host.Find returns null for a missing path (PlayToPodium relies on that), so a missing label
    /// fails here with a NullReferenceException rather than returning an empty text.
    /// </summary>
    static string Label(string path) { return Host.Find(path).GetComponent<UILabel>().text; }

    /// <summary>The matches played, as the party files write them ("VS1,2#SP3", a space between turns),
    /// from the intro screens of players named "Guest n".</summary>
    static readonly StringBuilder turns = new StringBuilder();

    /// <summary>
    /// Removes every "Guest " in the text, so "Guest 3" becomes "3"; a profile name without that
    /// prefix is kept whole.
    /// </summary>
    static string Player(UILabel label) { return label.text.Replace("Guest ", ""); }

    /// <summary>
    /// Runs once per minigame intro, when PlayToPodium sees the InfoPlayers phase begin, and
    /// appends one turn without a separator. For example, a versus match between Guest 1 and Guest
    /// 2 adds "VS1,2".
    /// </summary>
    static void Intro()
    {
        // The intro panel already shows the names for the coming match when the phase changes, so
        // the labels are read straight away.
        PanelMultiInfoPlayers intro = Multi.panelMultiGameScene.panelMultiInfoPlayers;
        ModeGame mode = GameManager.Instance.modeGame;
        // Single reads the one single label and versus reads the two multi labels; every other
        // mode is written as "CP" with the two multi labels.
        turns.Append(mode == ModeGame.Single ? "SP" + Player(intro.labPlayer1Single)
            : (mode == ModeGame.Versus ? "VS" : "CP") + Player(intro.labPlayer1Multi) + "," + Player(intro.labPlayer2Multi));
    }

    /// <summary>Play, Party, then a tap on each tile, which moves it into the next free player slot.</summary>
    static void Setup(params string[] tiles)
    {
        // Setup with no tiles only opens the party panel, which the profile tests use to reach the
        // add tile.
        Host.Click("mainScreen/buttonParty", "PanelMainScreen.OnMultiPlayer");
        Host.Wait(0.5f);
        foreach (string tile in tiles)
        {
            // Each tap is followed by 1.1 s, so the tile has landed in its slot before the next
            // tap; a slot tapped too early keeps its profile (see
            // PartyNeedsTwoPlayersPlacedInThisSetup).
            Host.Click(tile);
            Host.Wait(1.1f);
        }
    }

    /// <summary>The editor from the add tile (or a tile's edit icon): a name typed, optional taps on
    /// tabs and items ("tabHead", "ItemHead2"), then Save.</summary>
    static void SaveProfile(string name, string edit = null, params string[] taps)
    {
        // With no edit tile given, a new profile is made; otherwise the named tile's editor is
        // opened and that profile is rewritten.
        if (edit == null) Host.Click("AddProfile");
        else Host.Click(edit + "/buttonEdit", "ButtonProfile.OnButtonEdit");
        Host.Wait(0.5f);
        foreach (string tap in taps)
        {
            // Tab taps go through AvatarManager.OnTab with the tab name as its argument; item and
            // character taps are plain clicks.
            if (tap.StartsWith("tab")) Host.Click(tap, "AvatarManager.OnTab", tap);
            else Host.Click(tap);
            Host.Wait(0.2f);
        }
        // The name is set on the input directly, after the taps, so the value Save reads is the
        // one given here.
        Host.Find("inputName").GetComponent<UIInput>().value = name;
        Host.Click("panelManageProfile", "PanelManageProfile.OnSave");
        Host.Wait(0.5f);
    }

    /// <summary>Plays the party to the podium: Continue on the standings, both players Ready, and each
    /// minigame ends by its time-out or, when results are given, with the next one as the minigame
    /// reports it. Returns the screens seen, twice a second, without repeats.</summary>
    static string PlayToPodium(params ResultGame[] results)
    {
        var seen = new StringBuilder();
        string last = "";
        int next = 0;
        // MaxVal is unlike InfoPlayers, Result and Round, so the first phase read is treated as a
        // change and handled.
        var phase = MultiGameDirector.PhaseGame.MaxVal;
        // At most 27000 frames of 1/30 s, i.e. 900 s of game time. The loop stops early as soon as
        // the podium's Home button exists. If time runs out, the assert after the loop fails.
        for (int frame = 1; frame < 30 * 900 && Host.Find("panelMultiEndParty/buttonHome") == null; frame++)
        {
            Host.Wait(1 / 30f);
            // Phase changes build the turn string. InfoPlayers appends a turn, Result appends '#',
            // and Round overwrites that last '#' with a space. So "VS1,2" → "VS1,2#" → "VS1,2 ".
            // Two intros with no standings between them stay joined as "SP1#SP2". The length check
            // skips the opening Round, when nothing has been written yet. Callers Trim the
            // trailing separator.
            if (Multi.phaseGame != phase)
            {
                phase = Multi.phaseGame;
                if (phase == MultiGameDirector.PhaseGame.InfoPlayers) Intro();
                else if (phase == MultiGameDirector.PhaseGame.Result) turns.Append('#');
                else if (phase == MultiGameDirector.PhaseGame.Round && turns.Length > 0) turns[turns.Length - 1] = ' ';
            }
            // Each given result is cast at most once and in order, and only once a minigame and
            // its panel exist. After the results run out, the remaining minigames end on their
            // time-out.
            if (Multi.phaseGame == MultiGameDirector.PhaseGame.Game && next < results.Length
                && Multi.currentMiniGame != null && Multi.currentMiniGame.panelBase != null)
                EventsManager.CastFinishGame(results[next++]);
            // Every 15th frame at 1/30 s is twice a second; screens are compared and the buttons
            // tapped only then.
            if (frame % 15 != 0) continue;
            string screen = Host.Show();
            // Only a screen equal to the one just before is dropped; a screen that comes back
            // after a different one is recorded again.
            if (screen != last) seen.AppendLine(last = screen);
            GameObject go = Host.Find("panelMultiInfoRound/buttonContinue");
            // Continue can exist while still disabled, so it is tapped only once it is enabled.
            if (go != null && go.GetComponent<UIButton>().isEnabled) Host.Click("panelMultiInfoRound/buttonContinue", "PanelMultiInfoRound.OnContinue");
            if (Host.Find("panelMultiReady/buttonP1") != null)
            {
                Host.Click("panelMultiReady/buttonP1", "PanelMultiReady.OnReadyP1");
                Host.Click("panelMultiReady/buttonP2", "PanelMultiReady.OnReadyP2");
            }
        }
        Assert.NotNull(Host.Find("panelMultiEndParty/buttonHome"));
        return seen.ToString();
    }

    [Fact]
    public void J08_PartySetupPlacesPlayersPicksTheLengthAndStarts() => Sandbox.Run(() =>
    {
        Play.Start();
        // Three guests take three slots; the asserts below check which guest and avatar each slot
        // shows.
        Setup("ButtonZGuest1", "ButtonZGuest2", "ButtonZGuest3");
        Assert.Equal("Guest 2", Label("Player1/labName"));
        Assert.Equal("Avatar2", Host.Find("Player0/avatar").GetComponent<UITexture>().mainTexture.name);
        // After the 1.1 s wait, tapping a filled slot empties it, so Guest 2 leaves and only Guest
        // 1 and Guest 3 start the party.
        Host.Click("Player1");
        Host.Wait(1.1f);
        // Two taps move the length to Medium with 8 rounds; J11 starts without taps and gets 4
        // rounds.
        Host.Click("buttonLongParty", "PanelMultiplayer.ChangeLongTime");
        Host.Click("buttonLongParty", "PanelMultiplayer.ChangeLongTime");
        Assert.Contains("labLongParty: Medium | labLongAprox: 8 rounds", Host.Show());
        Host.Click("buttonParty", "PanelMultiplayer.OnParty");
        Host.Wait(1);
        string screen = Host.Show();
        Assert.Contains("[panelMultiInfoRound] labContinue: 2 | labRound: Round 1 / 8", screen);
        Assert.Contains("labName: Guest 1", screen);
        Assert.Contains("labName: Guest 3", screen);
        Assert.DoesNotContain("Guest 2", screen);
    });

    [Fact]
    public void PartyNeedsTwoPlayersPlacedInThisSetup() => Sandbox.Run(() =>
    {
        Play.Start();
        // With a single player placed, OnParty shows the message and the party scene stays
        // inactive.
        Setup("ButtonZGuest4");
        Host.Click("buttonParty", "PanelMultiplayer.OnParty");
        Assert.Contains("[panelShowMessage] labMessage: Yo have to select 2 players at least", Host.Show());
        Assert.False(Multi.panelMultiGameScene.gameObject.activeSelf);
        Assert.False(Host.Find("buttonParty").GetComponent<UIButton>().isEnabled);
        Host.Click("panelShowMessage", "PanelShowMessage.OnOk");
        // A second player enables the Party button.
        Host.Click("ButtonZGuest5");
        Assert.True(Host.Find("buttonParty").GetComponent<UIButton>().isEnabled);
        // A slot cannot be emptied while the tile is still flying in; a second later it can.
        Host.Click("Player1");
        Assert.True(Host.Find("Player1").GetComponent<ButtonPlayerMulti>().hasProfile);
        Host.Wait(1.1f);
        Host.Click("Player1");
        Assert.False(Host.Find("buttonParty").GetComponent<UIButton>().isEnabled);
        // Back to the menu; a new setup starts from empty slots and counts anew.
        Host.Wait(1.1f);
        // The extra second lets the last tile settle before the panel is left.
        Host.Click("panelMultiplayer", "PanelMultiplayer.OnBack");
        Assert.Contains("[PanelMainMenu]", Host.Show());
        // Guest 5, placed here again, lands in Player0, and one player keeps Party disabled.
        Setup("ButtonZGuest5");
        Assert.Equal("Guest 5", Label("Player0/labName"));
        Assert.False(Host.Find("buttonParty").GetComponent<UIButton>().isEnabled);
    });

    static void CreateAnn()
    {
        // Set before the game starts. The profile saved below ends up with head id 2, as J09
        // checks after the restart.
        PlayerPrefsX.SetBool("ITEM_UNLOCKED_1_H_2", true);
        Play.Start();
        Setup();
        // Char1 chooses the character, then the head tab opens and ItemHead2 is picked.
        SaveProfile("Ann", null, "Char1", "tabHead", "ItemHead2");
        Assert.Contains("labName: Ann", Host.Show());
        Assert.True(File.Exists(Application.persistentDataPath + "/Profile0.pf"));
        // LoadImage resizes the texture to the PNG's size, so the 2x2 starting size does not
        // matter; the saved avatar is 215 wide.
        var snapshot = new Texture2D(2, 2);
        Assert.True(snapshot.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "/ProfileAvatar0.png")));
        Assert.Equal(215, snapshot.width);
        Assert.Equal(1, PlayerPrefs.GetInt("PLAYER_PROFILES_CREATED"));
        // The beach's Bit keeps its own look.
        Assert.Equal(-1, PlayerPrefs.GetInt("B_IDHEAD", -1));
    }

    [Fact]
    public void J09_CreateAProfileFoundAgainAfterARestart()
    {
        // Both runs share this folder, so the second run loads the files and prefs the first one
        // wrote.
        string folder = Sandbox.NewFolder();
        Sandbox.Run(CreateAnn, folder);
        Sandbox.Run(() =>
        {
            Play.Start();
            Setup("ButtonProfile0");
            Assert.Equal("Ann", Label("Player0/labName"));
            ProfileSerializable ann = SaveLoadProfiles.listProfiles[0];
            // Character 1 and head 2 come from the taps in CreateAnn; outfit and accessory stay 0.
            Assert.Equal(new[] { 1, 0, 2, 0 }, new[] { ann.idMainCharacter, ann.idOutfit, ann.idHead, ann.idAccesory });
            Assert.Equal(215, Host.Find("ButtonProfile0/avatar").GetComponent<UITexture>().mainTexture.width);
        }, folder);
        Directory.Delete(folder, true);
    }

    [Fact]
    public void J10_EditThenDeleteAProfile() => Sandbox.Run(() =>
    {
        Play.Start();
        Setup();
        SaveProfile("Ann");
        // Editing renames the same profile: the file stays Profile0.pf and the created counter
        // stays at 1.
        SaveProfile("Bea", "ButtonProfile0");
        Assert.Equal("Bea", Label("ButtonProfile0/labName"));
        Assert.True(File.Exists(Application.persistentDataPath + "/Profile0.pf"));
        Assert.Equal(1, PlayerPrefs.GetInt("PLAYER_PROFILES_CREATED"));
        Host.Click("ButtonProfile0/buttonEdit", "ButtonProfile.OnButtonEdit");
        Assert.Equal("Bea", Host.Find("inputName").GetComponent<UIInput>().value);
        // Deleting removes the tile and the file but leaves the multiplayer panel open.
        Host.Click("panelManageProfile", "PanelManageProfile.OnDelete");
        Host.Wait(0.5f);
        Assert.Null(Host.Find("ButtonProfile0"));
        Assert.NotNull(Host.Find("panelMultiplayer"));
        Assert.False(File.Exists(Application.persistentDataPath + "/Profile0.pf"));
    });

    [Fact]
    public void DeletedProfilesKeepTheirPlaceSoLaterIdsStay()
    {
        string folder = Sandbox.NewFolder();
        Sandbox.Run(() =>
        {
            Play.Start();
            Setup();
            // Ann gets id 0 and Bob id 1; Ann is then deleted.
            SaveProfile("Ann");
            SaveProfile("Bob");
            Host.Click("ButtonProfile0/buttonEdit", "ButtonProfile.OnButtonEdit");
            Host.Click("panelManageProfile", "PanelManageProfile.OnDelete");
        }, folder);
        Sandbox.Run(() =>
        {
            Play.Start();
            Setup();
            Assert.Null(Host.Find("ButtonProfile0"));
            // The freed id 0 is not reused; Cid becomes id 2.
            SaveProfile("Cid");
            Assert.True(File.Exists(Application.persistentDataPath + "/Profile2.pf"));
        }, folder);
        Sandbox.Run(() =>
        {
            Play.Start();
            Setup("ButtonProfile1", "ButtonProfile2");
            Assert.Equal("Bob", Label("Player0/labName"));
            Assert.Equal("Cid", Label("Player1/labName"));
            // AmountProfiles still counts all three ids, including Ann's deleted one.
            Assert.Equal(3, PlayerPrefs.GetInt("AmountProfiles"));
        }, folder);
        Directory.Delete(folder, true);
    }

    [Fact]
    public void J11_PlayAPartyToThePodiumAndHome() => Sandbox.Run(() =>
    {
        Play.Start();
        Setup("ButtonZGuest1", "ButtonZGuest2");
        Host.Click("buttonParty", "PanelMultiplayer.OnParty");
        // No results are given, so every minigame ends on its time-out.
        string seen = PlayToPodium();
        Assert.Contains("labRound: Round 1 / 4", seen);
        Assert.Contains("[panelMultiInfoPlayers] labPlayer1Multi: Guest 1 | labPlayer2Multi: Guest 2", seen);
        Assert.Contains("[panelMultiReady] labPlayer1: Guest 1 | labPlayer2: Guest 2", seen);
        Assert.Contains("[panelMultiInfoPlayers] labPlayer1Single: Guest 2", seen);
        // Every match ends on its time-out: a versus one scores nobody, a lost coop (level 2) and single (level 3) cost points.
        Assert.Contains("labPointsP1Multi: +0 | labPointsP2Multi: +0", seen);
        Assert.Contains("labPointsP1Multi: -10 | labPointsP2Multi: -10", seen);
        Assert.Contains("labPlayer1Single: Guest 2 | labPointsP1Single: -15", seen);
        Assert.Contains("labRound: Last round!", seen);
        Assert.Contains("labRound: The party is over!", seen);
        Host.Wait(1);
        string podium = Host.Show();
        Assert.Contains("labPosition: 1 | labMiniPosition: st", podium);
        Assert.Contains("labName: Guest 1", podium);
        Assert.Contains("labName: Guest 2", podium);
        Host.Click("panelMultiEndParty/buttonHome", "PanelMultiEndParty.GoHome");
        Host.Wait(2);
        // Home brings back the main menu with no party panel left active, and the
        // completed-parties count is 1.
        Assert.Contains("[PanelMainMenu] labGems: 0", Host.Show());
        Assert.DoesNotContain("panelMulti", Host.Show());
        Assert.Equal(1, PlayerPrefs.GetInt("PLAYER_PARTIES_COMPLETED"));
    });

    [Fact]
    public void J12_LeaveAPartyFromTheStandingsAfterConfirming() => Sandbox.Run(() =>
    {
        Play.Start();
        Setup("ButtonZGuest1", "ButtonZGuest2");
        Host.Click("buttonParty", "PanelMultiplayer.OnParty");
        Host.Wait(1);
        // OnHome asks for confirmation first. OnOk only closes the question and leaves the
        // standings showing; OnExitMultiplayer leaves the party.
        Host.Click("panelMultiInfoRound", "PanelMultiInfoRound.OnHome");
        Host.Wait(1);
        Assert.Contains("[panelShowMessage] labExitMultiplayer: Leave the party?", Host.Show());
        Host.Click("panelShowMessage", "PanelShowMessage.OnOk");
        Assert.Contains("labRound: Round 1 / 4", Host.Show());
        Host.Click("panelMultiInfoRound", "PanelMultiInfoRound.OnHome");
        Host.Click("panelShowMessage", "PanelShowMessage.OnExitMultiplayer");
        Host.Wait(1);
        string screen = Host.Show();
        Assert.Contains("[PanelMainMenu] labGems: 0", screen);
        Assert.DoesNotContain("labRound", screen);
        Assert.DoesNotContain("labExitMultiplayer", screen);
    });

    [Fact]
    public void J13_RewardedVideoAtThePartyEnd() => Sandbox.Run(() =>
    {
        Play.Start();
        Setup("ButtonZGuest1", "ButtonZGuest2");
        Host.Click("buttonParty", "PanelMultiplayer.OnParty");
        // Five results, one for each of the five minigames of the 4-round party.
        PlayToPodium(ResultGame.Lose, ResultGame.Lose, ResultGame.Lose, ResultGame.Lose, ResultGame.Lose);
        Assert.NotNull(Host.Find("panelMultiEndParty/buttonVideoOverlay"));
        // No video is loaded yet, so the player gets the no-videos message.
        Host.Click("panelMultiEndParty/buttonVideo", "PanelMultiEndParty.ShowVideo");
        Assert.Contains("labMessage: No videos available right now. Try again later.", Host.Show());
        Host.Click("panelShowMessage", "PanelShowMessage.OnOk");
        // Marks a video as rewarded, so the next tap pays out; six seconds lets the reward land.
        AdsManager.instance.loadedVideo = AdsManager.ResponseVideoRewards.Rewarded;
        Host.Click("panelMultiEndParty/buttonVideo", "PanelMultiEndParty.ShowVideo");
        Host.Wait(6);
        Assert.True(PlayerPrefs.GetInt("PLAYER_GEMS") + PlayerPrefs.GetInt("PLAYER_HAPPINESS") > 0);
        // Claimed once per screen: a second video gives nothing more.
        int gems = PlayerPrefs.GetInt("PLAYER_GEMS"), happiness = PlayerPrefs.GetInt("PLAYER_HAPPINESS");
        AdsManager.instance.loadedVideo = AdsManager.ResponseVideoRewards.Rewarded;
        Host.Click("panelMultiEndParty/buttonVideo", "PanelMultiEndParty.ShowVideo");
        Host.Wait(6);
        Assert.Equal(gems, PlayerPrefs.GetInt("PLAYER_GEMS"));
        Assert.Equal(happiness, PlayerPrefs.GetInt("PLAYER_HAPPINESS"));
        // The next party's gift comes on its background again.
        Host.Click("panelMultiEndParty/buttonHome", "PanelMultiEndParty.GoHome");
        Host.Wait(2);
        Setup("ButtonZGuest1", "ButtonZGuest2");
        Host.Click("buttonParty", "PanelMultiplayer.OnParty");
        PlayToPodium(ResultGame.Lose, ResultGame.Lose, ResultGame.Lose, ResultGame.Lose, ResultGame.Lose);
        AdsManager.instance.loadedVideo = AdsManager.ResponseVideoRewards.Rewarded;
        Host.Click("panelMultiEndParty/buttonVideo", "PanelMultiEndParty.ShowVideo");
        Host.Wait(1);
        // After a reward in the new party, its reward background is drawn in opaque white.
        Assert.Contains("color RGBA(1.000, 1.000, 1.000, 1.000)", Host.Run("look panelMultiEndParty/reward/background"));
    });

    /// <summary>Party2P0 is VS at level 1, CP at 2, SP1 and SP2 at 3, VS at 4; a win gives 10 + 10 x level,
    /// a loss -5 x level (Versus: WinPlayer1/2), and no total goes below 0; ties keep the earlier row.</summary>
    [Theory]
    [InlineData("WinPlayer1,Success,Success,Lose,WinPlayer2", 70, 65, "Guest 1")]
    [InlineData("WinPlayer2,Lose,Lose,Success,WinPlayer2", 0, 100, "Guest 2")]
    [InlineData("Lose,Lose,Lose,Lose,Lose", 0, 0, "Guest 1")]
    public void PointsFollowResultAndLevelAndRankThePlayers(string results, int points1, int points2, string winner)
    {
        // The data is passed as strings, and PlayScored parses it back from its string array.
        Sandbox.Run(PlayScored, results, points1.ToString(), points2.ToString(), winner);
    }

    static void PlayScored(string[] values)
    {
        Play.Start();
        Setup("ButtonZGuest1", "ButtonZGuest2");
        Host.Click("buttonParty", "PanelMultiplayer.OnParty");
        // Example from the second data row, using the rules above. P1 goes 0, then 0 after the
        // coop loss (-10) and 0 after the single loss (-15). P2 goes +20, -10 → 10, +40 → 50, +50
        // → 100.
        PlayToPodium(values[0].Split(',').Select(r => (ResultGame)Enum.Parse(typeof(ResultGame), r)).ToArray());
        // Two players always get these five turns; SP1 and SP2 run back to back with no standings
        // between them.
        Assert.Equal("VS1,2 CP1,2 SP1#SP2 VS1,2", turns.ToString().Trim());
        var rows = Multi.panelMultiGameScene.panelMultiInfoRound.listRankingAllPlayers;
        // The first two ranking rows are compared with points1 and points2; the winner is read
        // from the first podium step.
        Assert.Equal(values[1], rows[0].labPoints.text);
        Assert.Equal(values[2], rows[1].labPoints.text);
        Assert.Equal(values[3], Label("Podium1/labName"));
        Assert.Equal("1", Label("Podium1/labPosition"));
    }

    /// <summary>A long party left after its first turn, then a short one: the short one's levels rise turn by turn
    /// as ever (the scores of the first row above).</summary>
    [Fact]
    public void APartyLeftMidwayLeavesTheNextOnesLevelsRising() => Sandbox.Run(() =>
    {
        Play.Start();
        Setup("ButtonZGuest1", "ButtonZGuest2");
        // Three taps make the first party long; it is left right after its first result.
        for (int i = 0; i < 3; i++) Host.Click("buttonLongParty", "PanelMultiplayer.ChangeLongTime");
        Play.Party();
        EventsManager.CastFinishGame(ResultGame.WinPlayer1);
        // Waits until the standings after that first match can be continued, then leaves from
        // there.
        Play.Until(() => Host.Find("panelMultiInfoRound/buttonContinue") != null && Host.Find("panelMultiInfoRound/buttonContinue").GetComponent<UIButton>().isEnabled);
        Host.Click("panelMultiInfoRound", "PanelMultiInfoRound.OnHome");
        Host.Click("panelShowMessage", "PanelShowMessage.OnExitMultiplayer");
        Host.Wait(1);
        Setup("ButtonZGuest1", "ButtonZGuest2");
        Host.Click("buttonParty", "PanelMultiplayer.OnParty");
        PlayToPodium(ResultGame.WinPlayer1, ResultGame.Success, ResultGame.Success, ResultGame.Lose, ResultGame.WinPlayer2);
        var rows = Multi.panelMultiGameScene.panelMultiInfoRound.listRankingAllPlayers;
        // Same results as the first data row and the same 70 and 65, so the abandoned party leaves
        // the new party's levels unchanged.
        Assert.Equal(new[] { "70", "65" }, rows.Take(2).Select(r => r.labPoints.text));
    });

    /// <summary>The turns of the shortest party for 3 and 4 players, in the order of their setup files.</summary>
    [Theory]
    [InlineData(3, "VS1,2#SP3 CP2,3#SP1 VS1,3#SP2 CP1,2#SP3")]
    [InlineData(4, "VS1,2#VS3,4 CP1,3#CP2,4 VS1,4#VS2,3 SP1#SP2#SP3#SP4")]
    public void TurnsFollowThePartyFileForThePlayersPlaced(int players, string expected)
    {
        Sandbox.Run(PlayTurns, players.ToString(), expected);
    }

    static void PlayTurns(string[] values)
    {
        Play.Start();
        // Places ButtonZGuest1 up to ButtonZGuestN, one tile per player.
        Setup(Enumerable.Range(1, int.Parse(values[0])).Select(i => "ButtonZGuest" + i).ToArray());
        Host.Click("buttonParty", "PanelMultiplayer.OnParty");
        // Ten losses cover all ten minigames of the four-player party; with three players only
        // eight are used.
        PlayToPodium(Enumerable.Repeat(ResultGame.Lose, 10).ToArray());
        Assert.Equal(values[1], turns.ToString().Trim());
    }
}
