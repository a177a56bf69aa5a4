// Bit's minigames, each started as the testing menu or the party starts it and played by the
// input its code takes to a win and to a loss; then the rules with branches they rest on.
using System.Collections.Generic;
using System.Linq;
using Structs;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MiniGamesBTests
{
    /// <summary>
    /// Every Play.Single and Play.Party call here is given this list. Result asserts it holds
    /// exactly one entry, so each round must report its outcome once and only once.
    /// </summary>
    static readonly List<ResultGame> results = new List<ResultGame>();

    /// <summary>Plays on until the round reports its result (15 s at most), then a second more; returns it,
    /// reported once and taken by the run or the party.</summary>
    static ResultGame Result()
    {
        // Polls until a result arrives, giving up after 15 seconds. The extra second of waiting
        // lets a second, unwanted report land before Assert.Single counts the entries.
        Play.Until(() => results.Count > 0, 15);
        Host.Wait(1);
        Assert.Single(results);
        // The collected result must equal the one the game stored: the single director's
        // lastResult when the mode is Single, otherwise the result on the party's multi-result
        // panel.
        Assert.Equal(results[0], GameManager.Instance.modeGame == ModeGame.Single ? GameManager.Instance.gameDirector.lastResult
            : GameManager.Instance.multiGameDirector.panelMultiGameScene.panelMultiResult.result);
        return results[0];
    }

    /// <summary>
    /// Only "win" expects Success. "timeout", "wrong", "missed", "floor", "off" and any other case
    /// name expect Lose.
    /// </summary>
    static ResultGame Expected(string play) { return play == "win" ? ResultGame.Success : ResultGame.Lose; }

    /// <summary>Names an object so the host can tell it from its like-named clones.</summary>
    static string Label(Component c, string name) { c.name = name; return name; }

    [Theory, InlineData("win"), InlineData("timeout")]
    public void M01_PushBits_KnockingEveryTargetOffTheFloorWinsElseTheTimeOutLoses(string play) => Sandbox.Run(v =>
    {
        // Starts game index 0 at level 2. The win case fakes the swipe and the contacts; the
        // timeout case sends nothing and lets Result wait out the clock.
        Play.Single<B1PushBits>(0, 2, results);
        if (v[0] == "win")
        {
            Host.Swipe("initPositionBall", SwipeDirection.Up);
            // The ball strikes the Slot0 target, and that target strikes the Slot1 target. Only a
            // target leaving the floor counts, which is what the "exit" contacts report.
            Host.Contact("collide", "initPositionBall/Ball(Clone)", "Slot0/Target(Clone)");
            Host.Contact("collide", "Slot0/Target(Clone)", "Slot1/Target(Clone)");
            Host.Contact("collide", "Slot0/Target(Clone)", "floor", "exit");
            Host.Wait(1);
            // With one of the two targets still on the floor, nothing may be reported yet. The
            // round ends only once the Slot1 target leaves too.
            Assert.Empty(results);
            Host.Contact("collide", "Slot1/Target(Clone)", "floor", "exit");
        }
        Assert.Equal(Expected(v[0]), Result());
    }, play);

    [Theory, InlineData("win"), InlineData("timeout")]
    public void M02_PushBitsCoop_TwoGoalsEachTakingTurnsWinElseTheTimeOutLoses(string play) => Sandbox.Run(v =>
    {
        Play.Party<B1PushBitsMulti>(0, "Cooperative", 1, results);
        // Four goals alternate between the players, P1 on even goals and P2 on odd ones, so each
        // scores twice. For example, goal 3 is P2's second goal and is checked at spriteCheck2_P2.
        for (int goal = 0; v[0] == "win" && goal < 4; goal++)
        {
            string p = goal % 2 == 0 ? "P1" : "P2";
            // P1 throws Up and P2 throws Down, since the two launch points face each other.
            Host.Swipe("initPositionBall" + p, p == "P1" ? SwipeDirection.Up : SwipeDirection.Down);
            Host.Contact("trigger", "initPositionBall" + p + "/Ball(Clone)", "Destiny" + p);
            Host.Wait(0.6f);
            Assert.Equal("R6Check", Host.Find("spriteCheck" + (goal / 2 + 1) + "_" + p).GetComponent<UISprite>().spriteName);
        }
        Assert.Equal(Expected(v[0]), Result());
    }, play);

    [Theory, InlineData("win"), InlineData("wrong"), InlineData("timeout")]
    public void M03_FindBit_TappingTheLookAlikeWinsATapElsewhereOrTheTimeOutLoses(string play) => Sandbox.Run(v =>
    {
        // Game index 9 at level 3. FindBitCharacters lists the characters, and the first one is
        // the one tapped for the win.
        Play.Single<B2FindBit>(9, 3, results);
        List<string> characters = Play.FindBitCharacters();
        // An empty reply from the host means the click was accepted.
        if (v[0] == "win") Assert.Equal("", Host.Run("click " + characters[0]));
        else if (v[0] == "wrong")
        {
            // A decoy cannot be clicked because it has no enabled collider. The wrong-tap loss is
            // therefore reached through BackCollider's FinishError handler instead.
            Assert.StartsWith("error: no enabled collider", Host.Run("click " + characters[1]));
            Host.Run("click BackCollider PanelB2FindBit.FinishError");
        }
        Assert.Equal(Expected(v[0]), Result());
    }, play);

    [Theory, InlineData("win"), InlineData("timeout")]
    public void M04_FindBitCoop_BothLockingInTheRightItemThreeTimesWinsElseTheTimeOutLoses(string play) => Sandbox.Run(v =>
    {
        Play.Party<B2FindBitMulti>(1, "Cooperative", 1, results);
        for (int round = 0; v[0] == "win" && round < 3; round++)
        {
            // One look snapshot per round gives the skins to match: P1's accessory and P2's hat.
            // Picker sprites carry a "B2" prefix in front of those skin names.
            string look = Host.Run("look");
            Pick("sprAcc", "ChangeAcc", "B2" + Play.Seen(look, "posMainCharP1/Character(Clone)/skeAcc", "skin"));
            Host.Run("click buttonAcc PanelB2FindBitMulti.ButtonAcc");
            Pick("sprHat", "ChangeHat", "B2" + Play.Seen(look, "posMainCharP2/Character(Clone)/skeHat", "skin"));
            Host.Run("click buttonHat PanelB2FindBitMulti.ButtonHat");
            // Gives the game time to deal the next round before the next snapshot is taken.
            Host.Wait(1.2f);
        }
        // The third check only turns to R6Check after three correct rounds. On timeout it keeps
        // R6CheckBack.
        Assert.Equal(v[0] == "win" ? "R6Check" : "R6CheckBack", Play.Seen(Host.Run("look check3"), "check3", "sprite"));
        Assert.Equal(Expected(v[0]), Result());
    }, play);

    /// <summary>Taps the picker until it shows the item (at most once round the list).</summary>
    static void Pick(string picker, string change, string item)
    {
        // Taps at most 14 times. If the item never shows up, the assertion below fails rather than
        // the loop running forever.
        for (int i = 0; i < 14 && Play.Seen(Host.Run("look " + picker), picker, "sprite") != item; i++)
            Host.Run("click " + picker + " PanelB2FindBitMulti." + change);
        Assert.Equal(item, Play.Seen(Host.Run("look " + picker), picker, "sprite"));
    }

    [Theory, InlineData("win"), InlineData("wrong"), InlineData("timeout")]
    public void M05_GroupBits_DroppingEachMinionOnItsColourWinsAWrongDropOrTheTimeOutLoses(string play) => Sandbox.Run(v =>
    {
        // Game index 2 at level 3. The minions are read from the game's panel.
        var panel = Play.Single<B3GroupBits>(2, 3, results).panelBase.GetComponent<PanelB3GroupBits>();
        B3Minion[] minions = panel.listMinions.Where(m => m.gameObject.activeSelf).ToArray();
        // Level 3 shows five active minions.
        Assert.Equal(5, minions.Length);
        // The timeout case drops only four, so one minion stays out and the time runs out.
        foreach (B3Minion m in v[0] == "timeout" ? minions.Take(4) : minions)
        {
            // In the wrong case the third minion goes to the next colour, wrapping with % 4. For
            // example, a minion of skin 3 is sent to zone 0.
            B3GroupBits.Skins zone = v[0] != "wrong" || m != minions[2] ? m.skin : (B3GroupBits.Skins)(((int)m.skin + 1) % 4);
            // The zone trigger is reported before the drag, so the drop finds the minion already
            // inside the zone.
            Host.Contact("trigger", m.name, "Zone" + zone);
            Host.DragUI(m.name, 0, -300);
        }
        Assert.Equal(Expected(v[0]), Result());
    }, play);

    [Theory, InlineData("WinPlayer1"), InlineData("WinPlayer2"), InlineData("Lose")]
    public void M06_GroupBitsVersus_FirstToSendFiveOfHisColourWinsTheEmptyBarEndsIt(string result) => Sandbox.Run(v =>
    {
        // Versus at level 1. P1 sorts Blue and P2 sorts Red, so the case picks the colour of the
        // player meant to win.
        var panel = Play.Party<B3GroupBitsMulti>(0, "Versus", 1, results).panelBase.GetComponent<PanelB3GroupBitsMulti>();
        B3GroupBits.Skins color = v[0] == "WinPlayer2" ? B3GroupBits.Skins.Red : B3GroupBits.Skins.Blue;
        // Makes up to 20 attempts and stops once a result arrives. Each attempt waits 0.3 s for a
        // minion of that colour to appear.
        for (int sent = 0; v[0] != "Lose" && results.Count == 0 && sent < 20; sent++)
        {
            Host.Wait(0.3f);
            B3MinionMulti minion = panel.listMinions.FirstOrDefault(m => m.skin == color);
            // No minion of that colour yet, so try again on the next pass.
            if (minion == null) continue;
            string name = Label(minion, "Minion" + sent);
            Host.Contact("trigger", name, "Zone" + color);
            // The versus drag goes up by 300, where the single game drags down by 300.
            Host.DragUI(name, 0, 300);
        }
        // The winner's counter must read "x 0" once all of that player's sends are done.
        if (v[0] != "Lose") Assert.Equal("x 0", (color == B3GroupBits.Skins.Blue ? panel.labAmountP1 : panel.labAmountP2).text);
        // In the Lose case nothing is sent, and the emptying bar ends the round.
        Assert.Equal(v[0], Result().ToString());
    }, result);

    [Theory, InlineData("win"), InlineData("wrong"), InlineData("timeout")]
    public void M07_BitHole_EachBallThroughTheAreaOfItsColourWinsAWrongAreaOrTheTimeOutLoses(string play) => Sandbox.Run(v =>
    {
        // Game index 3 at level 3. A single look snapshot supplies the skins of every ball and
        // target.
        Play.Single<B4BitHole>(3, 3, results);
        string look = Host.Run("look");
        // Three balls are sent, or only two in the timeout case.
        for (int n = 0; n < (v[0] == "timeout" ? 2 : 3); n++)
        {
            // The ball's colour is its skin; an area's is its target's.
            string ball = "Lab2/Ball(Clone)[" + n + "]", color = Play.Seen(look, "Ball(Clone)/ske[" + n + "]", "skin");
            // Picks the first area whose target skin equals the ball's colour. Comparing two
            // booleans flips this test for the first ball of the wrong case: with n = 0 and
            // "wrong" the right side is false, so the first area of a different colour is chosen.
            int area = Enumerable.Range(0, 3).First(a => (Play.Seen(look, "Lab2/Area" + a + "/Target", "skin") == color) == (v[0] != "wrong" || n > 0));
            // An empty reply means the host accepted the start of the drag.
            Assert.Equal("", Host.Run("drag " + ball + " started"));
            Host.Run("drag " + ball + " updated");
            // The area is entered while dragging, the ball is dropped, and then it falls into that
            // area's hole.
            Host.Run("trigger2d " + ball + " Lab2/Area" + area);
            Host.Run("drag " + ball + " ended");
            Host.Run("trigger2d " + ball + " Lab2/Hole" + area);
        }
        Assert.Equal(Expected(v[0]), Result());
    }, play);

    [Theory, InlineData("win"), InlineData("timeout")]
    public void M08_SameColor_TappingEveryMinionToOneColourWinsElseTheTimeOutLoses(string play) => Sandbox.Run(v =>
    {
        // Game index 4 at level 3, which has four minions.
        var game = Play.Single<B5SameColor>(4, 3, results);
        Assert.Equal(4, game.listMinions.Count);
        // Taps the first minion whose skin differs from minion 0 until a result arrives. The 1.1 s
        // wait lets each tap take effect.
        while (v[0] == "win" && results.Count == 0)
        {
            B5Color odd = game.listMinions.FirstOrDefault(m => m.typeSkin != game.listMinions[0].typeSkin);
            // Every minion already shares one colour, so there is nothing left to tap.
            if (odd == null) break;
            Host.Tap(odd.name);
            Host.Wait(1.1f);
        }
        Assert.Equal(Expected(v[0]), Result());
    }, play);

    [Theory, InlineData("win"), InlineData("missed")]
    public void M09_CatchMinions_CatchingEveryFallingMinionWinsMissingOneLoses(string play) => Sandbox.Run(v =>
    {
        // Game index 5 at level 1. Three minions are caught, or the loop ends earlier once a
        // result arrives.
        var game = Play.Single<B6CatchMinions>(5, 1, results);
        for (int k = 0; k < 3 && results.Count == 0; k++)
        {
            B6Character minion = null;
            while ((minion = Object.FindObjectsOfType<B6Character>().FirstOrDefault(m => m.name.EndsWith("(Clone)"))) == null) Host.Wait(0.1f);
            string name = Label(minion, "Minion" + k);
            // Only the win case moves the box under the minion. In the missed case the box stays
            // where it is.
            if (v[0] == "win") Host.Drag("TouchArea", ContinuousGesturePhase.Updated, new Vector3(minion.transform.position.x, -5, 0));
            while (minion != null && minion.transform.position.y > game.box.transform.position.y + 0.5f) Host.Wait(1 / 30f);
            if (v[0] == "win")
            {
                // The box's x must match the minion's to two decimal places before the catch is
                // reported.
                Assert.Equal(minion.transform.position.x, game.box.transform.position.x, 2);
                Host.Contact("trigger", name, "box");
            }
            Host.Wait(1 / 30f);
        }
        Assert.Equal(Expected(v[0]), Result());
    }, play);

    [Theory, InlineData("win"), InlineData("floor")]
    public void M10_BouncingBit_KeepingTheBallOffTheFloorTillTheTimeOutWinsDroppingItLoses(string play) => Sandbox.Run(v =>
    {
        // Game index 6 at level 1. Dragging the minion, then waiting half a second, must leave the
        // ball under physics rather than kinematic.
        Play.Single<B7BouncingBit>(6, 1, results);
        Host.Drag("minion", ContinuousGesturePhase.Updated);
        Host.Wait(0.5f);
        B7Ball ball = Object.FindObjectOfType<B7Ball>();
        Assert.False(ball.body.isKinematic);
        for (int i = 0; i < 3; i++)
        {
            Host.Contact("collide", ball.name, "minion");
            // Each contact with the minion must set the ball's upward speed to 15.
            Assert.Equal(15, ball.body.velocity.y);
            Host.Wait(2);
        }
        // A floor contact loses. In the win case nothing more is sent, and Result waits for the
        // time-out.
        if (v[0] != "win") Host.Contact("collide", ball.name, "Floor");
        Assert.Equal(Expected(v[0]), Result());
    }, play);

    [Theory, InlineData("win"), InlineData("off")]
    public void M11_Petanca_ABallLyingOnTheTargetAtTheTimeOutWinsElseItLoses(string play) => Sandbox.Run(v =>
    {
        // Game index 7 at level 3. The ball is renamed so the host can address it among clones.
        Play.Single<B8Petanca>(7, 3, results);
        string first = Label(Object.FindObjectOfType<B8Ball>(), "Ball1");
        Host.Swipe("initPositionBall", SwipeDirection.Up);
        Host.Contact("trigger", first, "colliderDestiny");
        // Leaving the target before the time-out loses. In the win case the ball is still lying on
        // it.
        if (v[0] != "win") Host.Contact("trigger", first, "colliderDestiny", "exit");
        Assert.Equal(Expected(v[0]), Result());
    }, play);

    [Theory, InlineData("WinPlayer1"), InlineData("WinPlayer2")]
    public void M12_PetancaVersus_MoreBallsOnTheTargetWhenTheBarEmptiesWinsATieGoesToSuddenDeath(string result) => Sandbox.Run(v =>
    {
        Play.Party<B8PetancaMulti>(1, "Versus", 1, results);
        // P1's ball is the one whose parent is initPositionBall1.
        B8Ball blue = Object.FindObjectsOfType<B8Ball>().First(b => b.transform.parent.name == "initPositionBall1");
        string p1 = Label(blue, "BallP1");
        Host.Swipe("initPositionBall1", SwipeDirection.Up);
        // Only the WinPlayer1 case puts P1's ball on the target.
        if (v[0] == "WinPlayer1") Host.Contact("trigger", p1, "colliderDestiny");
        Host.Wait(11);
        // No result may be reported within those 11 s in either case. Result waits for it
        // afterwards.
        Assert.Empty(results);
        if (v[0] == "WinPlayer2")
        {
            // Tied at nothing each when the bar emptied: the next ball on the target decides.
            string p2 = Label(Object.FindObjectsOfType<B8Ball>().First(b => b.transform.parent.name == "initPositionBall2"), "BallP2");
            // P2 throws Down, toward the target from the opposite side.
            Host.Swipe("initPositionBall2", SwipeDirection.Down);
            Host.Contact("trigger", p2, "colliderDestiny");
        }
        Assert.Equal(v[0], Result().ToString());
    }, result);

    // Pieces by level: B1 targets, B2 characters (the look-alike and its decoys), B3 minions shown, B4 balls,
    // B5 minions, B7 balls.
    [Theory]
    [InlineData(0, 5, 4), InlineData(9, 5, 21), InlineData(2, 5, 8), InlineData(3, 5, 4), InlineData(4, 5, 5), InlineData(6, 5, 4)]
    public void SingleGamesSetUpTheirPiecesByLevel(int index, int level, int pieces) => Sandbox.Run(v =>
    {
        // The data reaches the lambda as strings through Sandbox.Run, so each value is parsed back
        // to a number.
        Play.Single<MiniGameBase>(int.Parse(v[0]), int.Parse(v[1]), results);
        Host.Wait(1.5f);
        // Chooses the piece type by game index: 0 gives targets, 9 characters, 2 minions, 3 balls
        // and 4 colours. Any other index, here only 6, counts B7 balls.
        Component[] found = int.Parse(v[0]) == 0 ? Object.FindObjectsOfType<B1Target>() : int.Parse(v[0]) == 9 ? Object.FindObjectsOfType<B2Character>()
            : int.Parse(v[0]) == 2 ? Object.FindObjectsOfType<B3Minion>() : int.Parse(v[0]) == 3 ? Object.FindObjectsOfType<B4Ball>()
            : int.Parse(v[0]) == 4 ? Object.FindObjectsOfType<B5Color>() : (Component[])Object.FindObjectsOfType<B7Ball>();
        // Find Bit finds one more B2Character than its listed count. For example, index 9 at level
        // 5 expects 22.
        Assert.Equal(int.Parse(v[2]) + (int.Parse(v[0]) == 9 ? 1 : 0), found.Length);
    }, index.ToString(), level.ToString(), pieces.ToString());

    [Theory, InlineData(1, 0, 0), InlineData(3, 3, 3), InlineData(5, 9, 10)]
    public void FindBitDecoysDifferingOnlyInHatOrAccessoryGrowWithTheLevel(int level, int hatOnly, int accOnly) => Sandbox.Run(v =>
    {
        var panel = Play.Single<B2FindBit>(9, int.Parse(v[0]), results).panelBase.GetComponent<PanelB2FindBit>();
        // These are the main character's accessory and hat skins, which the decoys are compared
        // against.
        string acc = panel.mainCharacter.skeAcc.skeleton.SkinName, hat = panel.mainCharacter.skeHat.skeleton.SkinName;
        // The first listed character is skipped as the look-alike; every later one is a decoy.
        List<B2Character> decoys = panel.listCharacters.Skip(1).ToList();
        // No decoy may match both skins, otherwise two right answers would exist.
        Assert.DoesNotContain(decoys, d => d.skeAcc.skeleton.SkinName == acc && d.skeHat.skeleton.SkinName == hat);
        // Decoys sharing the accessory differ only in the hat, and the reverse holds for those
        // sharing the hat. For example, level 5 expects 9 and 10.
        Assert.Equal(int.Parse(v[1]), decoys.Count(d => d.skeAcc.skeleton.SkinName == acc));
        Assert.Equal(int.Parse(v[2]), decoys.Count(d => d.skeHat.skeleton.SkinName == hat));
    }, level.ToString(), hatOnly.ToString(), accOnly.ToString());

    [Fact]
    public void PushBitsCoop_ABallOnATargetIsAMissAndTheTimeOutWithEveryTargetDownStillWins() => Sandbox.Run(() =>
    {
        // Cooperative at level 2. The ball hits a target, but without a floor exit the throw is a
        // miss.
        var game = Play.Party<B1PushBitsMulti>(0, "Cooperative", 2, results);
        Host.Swipe("initPositionBallP1", SwipeDirection.Up);
        Host.Contact("collide", "initPositionBallP1/Ball(Clone)", "Slot0/Target(Clone)");
        Host.Wait(1);
        // After the miss the turn flag still reads P1, and P1's first check stays empty.
        Assert.True(game.isP1Turn);
        Assert.Equal("R6CheckBack", Host.Find("spriteCheck1_P1").GetComponent<UISprite>().spriteName);
        // Out of turn nothing is thrown.
        Host.Swipe("initPositionBallP2", SwipeDirection.Down);
        Assert.Null(Host.Find("initPositionBallP2/Ball(Clone)"));
        // P2's swipe out of turn must not move P1's ball either.
        Assert.Equal(Vector3.zero, Host.Find("initPositionBallP1/Ball(Clone)").GetComponent<Rigidbody>().velocity);
        // Both targets leave the floor. The round then runs to its time-out, and the result must
        // still be a win.
        foreach (string slot in new[] { "Slot0", "Slot1" }) Host.Contact("collide", slot + "/Target(Clone)", "floor", "exit");
        Assert.Equal(ResultGame.Success, Result());
    });

    [Fact]
    public void FindBitCoop_AWrongLockInLocksBothOutAndDealsANewRound() => Sandbox.Run(() =>
    {
        Play.Party<B2FindBitMulti>(1, "Cooperative", 1, results);
        B2CharacterMulti character = Object.FindObjectOfType<B2CharacterMulti>();
        // P2's hat is set to the right skin.
        Pick("sprHat", "ChangeHat", "B2" + character.skeHat.skeleton.SkinName);
        // P1's accessory is stepped once, and once more if that step landed on the right skin, so
        // the lock-in is wrong.
        Host.Click("sprAcc", "PanelB2FindBitMulti.ChangeAcc");
        if (Host.Find("sprAcc").GetComponent<UISprite>().spriteName == "B2" + character.skeAcc.skeleton.SkinName)
            Host.Click("sprAcc", "PanelB2FindBitMulti.ChangeAcc");
        Host.Click("buttonAcc", "PanelB2FindBitMulti.ButtonAcc");
        // The wrong lock-in marks the accessory button with B2Wrong.
        Assert.Equal("B2Wrong", Host.Find("buttonAcc").GetComponent<UISprite>().spriteName);
        Host.Click("buttonHat", "PanelB2FindBitMulti.ButtonHat");
        // The hat button still exists after P2 locks in.
        Assert.True(Host.Find("buttonHat") != null);
        Host.Wait(1.2f);
        // Unity's overloaded == reads a destroyed object as null, so this checks that the round's
        // character was replaced. The buttons are reset and no check is earned.
        Assert.True(character == null);
        Assert.Equal("B2Playable", Host.Find("buttonAcc").GetComponent<UISprite>().spriteName);
        Assert.Equal("R6CheckBack", Host.Find("check1").GetComponent<UISprite>().spriteName);
        Assert.Empty(results);
    });

    // The party raises the level to 5; these games set up levels 1 to 3 only.
    [Theory, InlineData("Cooperative", 0, 3), InlineData("Cooperative", 1, 13), InlineData("Versus", 0, 10)]
    public void PartyGamesPastLevelThreePlayAsLevelThree(string mode, int index, int pieces) => Sandbox.Run(v =>
    {
        // The party is started at level 5. Waiting 3 s lets the game set up its pieces.
        Play.Party<MiniGameBase>(int.Parse(v[1]), v[0], 5, results);
        Host.Wait(3);
        // Index 0 in Versus counts the Group Bits minions, index 0 in Cooperative counts the Push
        // Bits targets, and index 1 counts the Find Bit picker's items.
        int found = int.Parse(v[1]) == 0 && v[0] == "Versus" ? Object.FindObjectOfType<PanelB3GroupBitsMulti>().listMinions.Count
            : int.Parse(v[1]) == 0 ? Object.FindObjectsOfType<B1Target>().Length : Offered();
        Assert.Equal(int.Parse(v[2]), found);
    }, mode, index.ToString(), pieces.ToString());

    /// <summary>How many items P1's picker goes through.</summary>
    static int Offered()
    {
        var seen = new HashSet<string>();
        // Twenty taps go round a list of 13 items at least once. The set keeps only the distinct
        // sprite names.
        for (int i = 0; i < 20; i++)
        {
            Host.Click("sprAcc", "PanelB2FindBitMulti.ChangeAcc");
            seen.Add(Host.Find("sprAcc").GetComponent<UISprite>().spriteName);
        }
        return seen.Count;
    }

    [Fact]
    public void PetancaVersus_EachPlayerThrowsHisOwnBallWhateverTheOtherDoes() => Sandbox.Run(() =>
    {
        Play.Party<B8PetancaMulti>(1, "Versus", 1, results);
        // Taken before anyone throws, so this holds only the two waiting balls.
        B8Ball[] balls = Object.FindObjectsOfType<B8Ball>();
        // Both throw in one frame, then P2 swipes again before his next ball is there: it does not push the
        // rolling one twice.
        Host.Swipe("initPositionBall1", SwipeDirection.Up);
        Host.Swipe("initPositionBall2", SwipeDirection.Down);
        Host.Swipe("initPositionBall2", SwipeDirection.Down);
        Assert.All(balls, b => Assert.Equal(B8Ball.State.Rolling, b.state));
        // Ordered by parent name, P1's ball comes first at 24 and P2's at -24. So P2's repeated
        // swipe did not add any speed.
        Assert.Equal(new[] { 24f, -24f }, balls.OrderBy(b => b.transform.parent.name).Select(b => b.body.velocity.y));
        Host.Wait(0.3f);
        // After 0.3 s each side has a new ball, making four.
        Assert.Equal(4, Object.FindObjectsOfType<B8Ball>().Length);
    });
}
