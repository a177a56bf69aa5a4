// The L and R minigames, started from the testing menu (single) or a debug party (coop, versus) and
// played through the host to a win and to a loss. Physics is not simulated: the helpers below report the
// triggers and collisions the engine would, from the objects' positions and their colliders' widths.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Structs;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MiniGamesLRTests
{
    static readonly List<ResultGame> Reports = new List<ResultGame>();
    static readonly Dictionary<BoxCollider, float> Sides = new Dictionary<BoxCollider, float>();

    /// <summary>The results reported once the game's waits are over: exactly one.</summary>
    static void Reported(ResultGame result)
    {
        Host.Wait(4);
        Assert.Equal(new[] { result }, Reports);
    }

    /// <summary>One frame as the physics engine sees it: the colliders with one of the tags that body passed
    /// along y in that frame, within half the collider's width.</summary>
    static List<BoxCollider> Frame(GameObject body, params string[] tags)
    {
        FrameLoop.Step();
        var hits = new List<BoxCollider>();
        foreach (BoxCollider c in Object.FindObjectsOfType<BoxCollider>().Where(c => tags.Contains(c.tag)))
        {
            Vector3 d = c.transform.position - body.transform.position;
            float was;
            if (Sides.TryGetValue(c, out was) && was > 0 != d.y > 0 && Math.Abs(d.x) < c.size.x / 2) hits.Add(c);
            Sides[c] = d.y;
        }
        return hits;
    }

    static void Trigger(GameObject a, Collider b)
    {
        a.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
        b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
    }

    // L1 Runner: swipes move the runner between three lanes; a box in its lane ends the run, and the run is
    // won once the last of the level's twenty rows has passed, a pause on the way included.
    [Theory]
    [InlineData("dodge")]
    [InlineData("pause")]
    [InlineData("stay")]
    public void M13_L1RunnerWinsPastTheLastRowAndLosesOnABox(string play) => Sandbox.Run(v =>
    {
        L1Runner game = Play.Single<L1Runner>(8, 2, Reports);
        GameObject player = game.player.gameObject;
        int hits = 0, boxes = 0;
        float seconds = 0, pauseAt = 0;
        while (GameManager.Instance.gameRuning && seconds < 16)
        {
            // Paused a moment before the next row is due, then resumed: the rows keep coming.
            int shown = Object.FindObjectsOfType<L1Box>().Length;
            if (v[0] == "pause" && seconds > 3 && pauseAt == 0 && shown > boxes) pauseAt = seconds + 0.55f;
            boxes = shown;
            if (v[0] == "pause" && pauseAt > 0 && seconds >= pauseAt)
            {
                Host.Click("buttonPause", "PanelInfoGameBase.OnPause");
                Host.Wait(1);
                Host.Click("panelPause", "PanelPause.OnPlay");
                pauseAt = float.MaxValue;
            }
            if (v[0] != "stay" && !game.player.isSliding)
            {
                // The lanes a box will cross within half a second; the runner slides to the nearest free one.
                var busy = Object.FindObjectsOfType<L1Box>().Where(b => b.transform.localPosition.y > 0 && b.transform.localPosition.y < 5)
                    .Select(b => Mathf.RoundToInt(b.transform.localPosition.x / 3.5f)).ToList();
                int lane = Mathf.RoundToInt(player.transform.localPosition.x / 3.5f);
                int free = new[] { lane, lane - 1, lane + 1, lane - 2, lane + 2 }.First(l => l >= -1 && l <= 1 && !busy.Contains(l));
                if (free != lane) Host.Swipe("L1Single(Clone)/player", free < lane ? SwipeDirection.Left : SwipeDirection.Right);
            }
            foreach (BoxCollider box in Frame(player, "Element"))
            {
                hits++;
                Trigger(player, box);
            }
            seconds += 1 / 30f;
        }
        if (v[0] != "stay")
        {
            Assert.Equal(0, hits);
            Assert.InRange(seconds, 13.5f, 14.5f);
            Reported(ResultGame.Success);
            return;
        }
        // The first row brings a box down the middle lane, where the runner starts.
        Assert.Equal(1, hits);
        Assert.InRange(seconds, 1.4f, 2f);
        Assert.Equal("HitLoose", game.player.ske.state.GetCurrent(0).Animation.Name);
        Reported(ResultGame.Lose);
    }, play);

    // L2 Ski: holding a side of the screen steers; through every ring to the landing zone wins, a ring's
    // outer collider loses (the skier keeps falling for 1.5 s and may cross more; the result is still one).
    // Level 5's five rings take about 17 s of its 20.
    [Theory]
    [InlineData("steer", 5)]
    [InlineData("straight", 2)]
    public void M14_L2SkiWinsAtTheLandingAndLosesOffARing(string play, int level) => Sandbox.Run(v =>
    {
        L2Ski game = Play.Single<L2Ski>(10, int.Parse(v[1]), Reports);
        GameObject player = game.player.gameObject;
        string held = null;
        for (int i = 0; i < 24 * 30; i++)
        {
            if (v[0] == "steer")
            {
                // Toward the gate of the next ring below.
                Transform gate = Object.FindObjectsOfType<BoxCollider>().Where(c => c.CompareTag("L2RingCollider") && c.transform.position.y < player.transform.position.y)
                    .Select(c => c.transform).OrderByDescending(t => t.position.y).FirstOrDefault();
                float dx = gate == null ? 0 : gate.position.x - player.transform.position.x;
                string side = dx > 0.3f ? "SteerRight" : dx < -0.3f ? "SteerLeft" : null;
                if (side != held)
                {
                    if (side == null) Host.FingerUp(held); else Host.FingerDown(side);
                    held = side;
                }
            }
            foreach (BoxCollider c in Frame(player, "L2RingCollider", "L2OuterCollider", "L2VictoryCollider")) Trigger(player, c);
        }
        bool steer = v[0] == "steer";
        Assert.Equal(steer ? "Win" : "Fall", game.player.ske.state.GetCurrent(0).Animation.Name);
        Assert.Equal(new[] { steer ? ResultGame.Success : ResultGame.Lose }, Reports);
    }, play, level.ToString());

    /// <summary>A drag on a player's side of the court, the finger at x.</summary>
    // L8 Tennis, versus: each player drags their own player sideways; the ball bounces off a player in its way
    // and scores in the trigger behind the one who missed. Nobody missing until time is up is a loss for both.
    [Theory]
    [InlineData("miss")]
    [InlineData("return")]
    [InlineData("rally")]
    public void M15_L8TennisScoresPastTheOneWhoMisses(string play) => Sandbox.Run(v =>
    {
        L8TennisMulti game = Play.Party<L8TennisMulti>(2, "Versus", 1, Reports);
        FrameLoop.Step();
        Rigidbody ball = game.ball.ballRigidBody;
        bool toP1 = ball.velocity.y < 0;
        Transform receiver = toP1 ? game.player1 : game.player2, server = toP1 ? game.player2 : game.player1;
        if (v[0] == "miss") Host.Drag(receiver.name, ContinuousGesturePhase.Updated, new Vector3(3, receiver.position.y, 0));
        if (v[0] == "return") Host.Drag(server.name, ContinuousGesturePhase.Updated, new Vector3(-3, server.position.y, 0));
        // The flight as the engine would run it: a player in the way sends the ball back.
        for (int i = 0; i < 12 * 30 && GameManager.Instance.gameRuning; i++)
        {
            if (!ball.isKinematic) ball.transform.position += ball.velocity / 30;
            foreach (BoxCollider c in Frame(ball.gameObject, "L8Player", "L8Score1", "L8Score2"))
                if (c.CompareTag("L8Player"))
                {
                    ball.SendMessage("OnCollisionEnter", new Collision(c));
                    ball.velocity = -ball.velocity;
                    Sides.Remove(c);
                }
                else Trigger(ball.gameObject, c);
        }
        bool p1Wins = (v[0] == "miss") != toP1;
        Reported(v[0] == "rally" ? ResultGame.Lose : p1Wins ? ResultGame.WinPlayer1 : ResultGame.WinPlayer2);
    }, play);

    // R2 ChargePhone, coop: the plug's shape, turn and place are set with the panel's buttons; matching the
    // socket in all three charges the phone. Time running out first is a loss.
    [Theory]
    [InlineData("fit")]
    [InlineData("wait")]
    public void M16_R2ChargePhoneWinsWhenThePlugFitsTheSocket(string play) => Sandbox.Run(v =>
    {
        R2ChargePhoneMulti game = Play.Party<R2ChargePhoneMulti>(2, "Cooperative", 3, Reports);
        Transform plug = game.skePlug.transform, socket = game.skeSocket.transform;
        if (v[0] == "fit")
        {
            string shape = game.skeSocket.skeleton.SkinName;
            Host.Click("Button" + shape, "PanelR2ChargePhoneMulti.OnButtonShape", shape);
            while (Mathf.RoundToInt(plug.localEulerAngles.z - socket.localEulerAngles.z) % 360 != 0)
                Host.Click("ButtonRotate", "PanelR2ChargePhoneMulti.OnRotateShape");
            Assert.True(GameManager.Instance.gameRuning);
            for (int i = 0; i < 6 && plug.position != socket.position; i++) Host.Click("ButtonNext", "PanelR2ChargePhoneMulti.OnNextPosition");
            Assert.Equal(socket.position, plug.position);
        }
        else Host.Wait(10);
        Reported(v[0] == "fit" ? ResultGame.Success : ResultGame.Lose);
    }, play);

    /// <summary>How many minions of that skin the crowd shows.</summary>
    static int Count(Transform scene, string skin)
    {
        return scene.GetComponentsInChildren<Spine.Unity.SkeletonAnimation>().Count(m => m.skeleton.SkinName == skin);
    }

    // R3 HowMany: a crowd of red and blue minions and the question "More" or "Less" on both buttons; the red
    // or the blue button answers, and the first answer decides. Level 5 is 9 against 8.
    [Theory]
    [InlineData("right")]
    [InlineData("wrong")]
    public void M17_R3HowManyWinsOnTheRightColour(string play) => Sandbox.Run(v =>
    {
        Play.Single<R3HowMany>(11, 5, Reports);
        string look = Host.Run("look");
        int red = Regex.Matches(look, " skin Red ").Count, blue = Regex.Matches(look, " skin Blue ").Count;
        Assert.Equal(new[] { 8, 9 }, new[] { red, blue }.OrderBy(n => n));
        string question = Play.Seen(look, "buttonType1/labType", "text");
        Assert.Equal(question, Play.Seen(look, "buttonType2/labType", "text"));
        bool redRight = (red > blue) == (question == "\"More\"");
        string colour = redRight == (v[0] == "right") ? "TypeRed" : "TypeBlue";
        string button = Play.Seen(look, "buttonType1", "sprite") == colour ? "buttonType1" : "buttonType2";
        Assert.Equal(colour, Play.Seen(look, button, "sprite"));
        Host.Click(button, "PanelR3HowMany.OnButtonType", button);
        // A second tap once decided changes nothing.
        Host.Click("buttonType1", "PanelR3HowMany.OnButtonType", "buttonType1");
        Reported(v[0] == "right" ? ResultGame.Success : ResultGame.Lose);
    }, play);

    // R3 HowMany, versus: both players see the crowd and a row of three answers (a colour and a count); the
    // first tap decides: the true one wins for the tapper, a false one for the rival. No tap: a loss for both.
    [Theory]
    [InlineData("P1,right", ResultGame.WinPlayer1)]
    [InlineData("P1,wrong", ResultGame.WinPlayer2)]
    [InlineData("P2,right", ResultGame.WinPlayer2)]
    [InlineData("P2,wrong", ResultGame.WinPlayer1)]
    [InlineData("wait,", ResultGame.Lose)]
    public void M18_R3HowManyVersusFirstTapDecides(string play, ResultGame result) => Sandbox.Run(v =>
    {
        R3HowManyMulti game = Play.Party<R3HowManyMulti>(3, "Versus", 2, Reports);
        PanelR3HowManyMulti panel = (PanelR3HowManyMulti)game.panelBase;
        List<R3ButtonMulti> row = v[0] == "P1" ? panel.buttonsP1 : panel.buttonsP2;
        Func<R3ButtonMulti, bool> isTrue = b => int.Parse(b.labAmount.text) == Count(game.scene, b.sprite.spriteName == "TypeRed" ? "Red" : "Blue");
        Assert.Equal(1, panel.buttonsP1.Count(isTrue));
        if (v[0] != "wait")
        {
            R3ButtonMulti tap = row.First(b => isTrue(b) == (v[1] == "right"));
            Host.Click(tap.name);
            Host.Click(row.First(b => b != tap).name);
        }
        else Host.Wait(10);
        Reported((ResultGame)Enum.Parse(typeof(ResultGame), v[2]));
    }, (play + "," + result).Split(','));

    // R5 ConnectWires: a line dragged from a left wire to the right wire of its colour connects the pair;
    // all pairs (the level's number) win, another colour loses, and a line dropped on no wire is taken back.
    [Theory]
    [InlineData("match")]
    [InlineData("cross")]
    [InlineData("drop")]
    public void M19_R5ConnectWiresWinsWhenEveryPairIsJoined(string play) => Sandbox.Run(v =>
    {
        R5ConnectWires game = Play.Single<R5ConnectWires>(14, 3, Reports);
        PanelR5ConnectWires panel = (PanelR5ConnectWires)game.panelBase;
        List<R5Wire> left = panel.listWiresLeft.Where(w => w.gameObject.activeSelf).ToList(), right = panel.listWiresRight.Where(w => w.gameObject.activeSelf).ToList();
        Assert.Equal(3, left.Count);
        Assert.Equal(3, right.Count);
        if (v[0] == "drop")
        {
            Host.Drag(left[0].name, ContinuousGesturePhase.Started);
            Host.Drag("linesParent", ContinuousGesturePhase.Ended);
            FrameLoop.Step();
            Assert.Equal(new[] { "linesParent" }, Host.Run("look linesParent").Split('\n').Select(l => l.Split(':')[0]));
        }
        foreach (R5Wire wire in v[0] == "cross" ? left.Take(1) : left)
        {
            Host.Drag(wire.name, ContinuousGesturePhase.Started);
            Host.Drag(right.First(w => (w.sprite.spriteName == wire.sprite.spriteName) != (v[0] == "cross")).name, ContinuousGesturePhase.Ended);
        }
        Reported(v[0] == "cross" ? ResultGame.Lose : ResultGame.Success);
    }, play);

    static float Deg(float a) { return (a % 360 + 360) % 360; }

    /// <summary>Whether the pointer, as drawn, is inside the arc from one angle to the other by a degree, or
    /// (for a miss) well off it.</summary>
    static bool Aimed(Transform pointer, float from, float to, bool inside)
    {
        float margin = inside ? 1 : -15;
        return Deg(pointer.localEulerAngles.z - from - margin) <= Deg(to - from) - 2 * margin == inside;
    }

    // R6 UnlockSafe: the pointer and the arc turn opposite ways; one tap decides: inside the arc opens the
    // safe, outside loses. Level 5's arc is 3% of the dial.
    [Theory]
    [InlineData("inside")]
    [InlineData("outside")]
    public void M20_R6UnlockSafeOpensOnATapInsideTheArc(string play) => Sandbox.Run(v =>
    {
        R6UnlockSafe game = Play.Single<R6UnlockSafe>(12, 5, Reports);
        PanelR6UnlockSafe panel = (PanelR6UnlockSafe)game.panelBase;
        Play.Until(() => Aimed(panel.pointer.transform, panel.limitLow.transform.localEulerAngles.z, panel.limitHigh.transform.localEulerAngles.z, v[0] == "inside"));
        Host.Tap("areaSafe");
        Assert.Equal(v[0] == "inside" ? "Win" : "Loose", game.skeOverlay.state.GetCurrent(0).Animation.Name);
        Reported(v[0] == "inside" ? ResultGame.Success : ResultGame.Lose);
    }, play);

    // R6 UnlockSafe, coop: each lock slides in and turns; both players push once, and a lock counts when
    // both pushes were inside its arc. Three such locks win; a lock missed counts nothing, and time runs out.
    [Theory]
    [InlineData("inside")]
    [InlineData("miss")]
    public void M21_R6UnlockSafeCoopOpensThreeLocksTogether(string play) => Sandbox.Run(v =>
    {
        R6UnlockSafeMulti game = Play.Party<R6UnlockSafeMulti>(3, "Cooperative", 1, Reports);
        PanelR6UnlockSafeMulti panel = (PanelR6UnlockSafeMulti)game.panelBase;
        R6LockMulti last = null;
        for (int n = 0; n < (v[0] == "inside" ? 3 : 1); n++)
        {
            // The lock in place, its pointer where the players want it; the arc is drawn from areaSafe's angle.
            Play.Until(() => panel.currentLock != last && panel.currentLock.transform.localPosition.x == 0
                && Aimed(panel.currentLock.pointer.transform, panel.currentLock.areaSafe.transform.localEulerAngles.z, panel.currentLock.areaSafe.transform.localEulerAngles.z + 360 * panel.currentLock.areaSafe.fillAmount, v[0] == "inside"));
            last = panel.currentLock;
            Host.Click("ButtonP1", "PanelR6UnlockSafeMulti.OnPushP1");
            Host.Click("ButtonP2", "PanelR6UnlockSafeMulti.OnPushP2");
            Assert.Equal(v[0] == "inside" ? "Win" : "Loose", last.skeOverlay.state.GetCurrent(0).Animation.Name);
        }
        Assert.All(panel.listCheck3.Concat(panel.listCheck1), c => Assert.Equal(v[0] == "inside" ? "R6Check" : "R6CheckBack", c.spriteName));
        if (v[0] == "miss") Host.Wait(10);
        Reported(v[0] == "inside" ? ResultGame.Success : ResultGame.Lose);
    }, play);

    // R7 UnlockPhone: the pattern is shown for a moment, then one stroke over the dots is judged where it ends:
    // the pattern forwards or backwards opens the phone, any other loses (one carried on past its end too), and so
    // does time running out.
    [Theory]
    [InlineData("forward", 1)]
    [InlineData("backward", 3)]
    [InlineData("wrong", 5)]
    [InlineData("longer", 4)]
    [InlineData("wait", 2)]
    public void M22_R7UnlockPhoneWinsOnThePatternEitherWay(string play, int level) => Sandbox.Run(v =>
    {
        R7UnlockPhone game = Play.Single<R7UnlockPhone>(13, int.Parse(v[1]), Reports);
        // Levels 1 and 2 use nine of the twelve dots.
        Assert.Equal(int.Parse(v[1]) <= 2 ? 9 : 12, game.listDots.Count(d => d.gameObject.activeSelf));
        // The preview as the screen shows it: one line per step of the pattern, dot to dot ("line (x, y, z) (x, y, z)").
        MatchCollection preview = Regex.Matches(Host.Run("look linesPatternParent"), @"line \((.*?), [^,]*\) \((.*?), [^,]*\)");
        Assert.NotEmpty(preview);
        var points = new[] { preview[0].Groups[1].Value }.Concat(preview.Select(l => l.Groups[2].Value));
        string dots = Host.Run("look");
        List<R7Dot> pattern = points.Select(p => game.listDots.First(d => dots.Contains("/" + d.name + ": pos (" + p + ","))).ToList();
        if (v[0] == "backward") pattern.Reverse();
        if (v[0] == "wrong") pattern[pattern.Count - 1] = game.listDots.First(d => !pattern.Contains(d));
        if (v[0] == "longer")
        {
            // A touch lifted off the dots first draws nothing and judges nothing.
            Assert.DoesNotContain("Exception", Play.Logged(() => Host.Drag("R7Single(Clone)", ContinuousGesturePhase.Ended)));
            pattern.Add(game.listDots.First(d => d.gameObject.activeSelf && !pattern.Contains(d)));
        }
        if (v[0] == "wait") Host.Wait(10);
        else
        {
            Host.Drag("R7Single(Clone)/" + pattern[0].name, ContinuousGesturePhase.Started);
            foreach (R7Dot dot in pattern.Skip(1)) Host.Drag("R7Single(Clone)/" + dot.name, ContinuousGesturePhase.Updated);
            Host.Drag("R7Single(Clone)/" + pattern.Last().name, ContinuousGesturePhase.Ended);
        }
        Reported(v[0] == "forward" || v[0] == "backward" ? ResultGame.Success : ResultGame.Lose);
    }, play, level.ToString());

    // R8 Call: the number to dial is shown above the keypad; a key reports its digit on release. Every digit
    // in order wins; a wrong one turns that digit red and loses. Level 1 has the keys in order, level 2 reversed,
    // level 4 shuffled; levels 3 and 4 dial four digits.
    [Theory]
    [InlineData("right", 4)]
    [InlineData("wrong", 1)]
    [InlineData("wait", 2)]
    public void M23_R8CallWinsWhenTheNumberIsDialled(string play, int level) => Sandbox.Run(v =>
    {
        int dif = int.Parse(v[1]);
        R8Call game = Play.Single<R8Call>(1, dif, Reports);
        List<R8Target> digits = game.gridTargets.GetComponentsInChildren<R8Target>().ToList();
        Assert.Equal(dif < 3 ? 3 : 4, digits.Count);
        Func<string, string> key = d => game.listNumberButtons.First(k => k.ske.state.GetCurrent(0).Animation.Name == d).name;
        if (dif < 3) Assert.Equal(dif == 1 ? "1" : "9", game.listNumberButtons[0].ske.state.GetCurrent(0).Animation.Name);
        string act = v[0];
        if (act == "wait") Host.Wait(10);
        foreach (R8Target digit in digits.Take(act == "right" ? digits.Count : act == "wrong" ? 1 : 0))
        {
            string press = key(act == "right" ? digit.ske.AnimationName : ((int.Parse(digit.ske.AnimationName) + 1) % 10).ToString());
            Host.FingerDown(press);
            Host.FingerUp(press);
        }
        if (act == "wrong") Assert.Equal(Color.red, digits[0].ske.skeleton.GetColor());
        Reported(act == "right" ? ResultGame.Success : ResultGame.Lose);
        if (act == "right") Assert.Equal(digits[0].number + "W", digits[0].ske.state.GetCurrent(0).Animation.Name);
    }, play, level.ToString());
}
