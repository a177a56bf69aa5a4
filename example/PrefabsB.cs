// The B minigame prefabs (Bit's games): on top of the generic fill, the parts each game's code reads, with
// their tags, positions and inspector values.
using System;
using System.Collections.Generic;
using Spine.Unity;
using Structs;
using UnityEngine;

public static partial class MiniGames
{
    static MiniGameBase B1()
    {
        var g = Game<B1PushBits, PanelB1PushBits>("B1", ModeGame.Single);
        g.floor.tag = "B1Floor";
        // The ball waits on the launch area at the bottom; swipes start there.
        Area(g.initPositionBall, "B1InitP1", new Vector3(0, -6, 0));
        g.ballPrefab = PushBall();
        g.targetPrefab = Target();
        // listN holds layouts of N targets (two layouts each); levels 2 and 3 share list2.
        g.list1MinionsPositions = Layouts(g.transform, "Layout1_", 1);
        g.list2MinionsPositions = Layouts(g.transform, "Layout2_", 2);
        g.list3MinionsPositions = Layouts(g.transform, "Layout3_", 3);
        g.list4MinionsPositions = Layouts(g.transform, "Layout4_", 4);
        return g;
    }

    static MiniGameBase B1Coop()
    {
        var g = Game<B1PushBitsMulti, PanelB1PushBitsMulti>("B1", ModeGame.Cooperative);
        g.floor.tag = "B1Floor";
        // P1 throws up from the bottom into the goal at the top, P2 down from the top into the goal at the bottom.
        Area(g.initPositionBallP1, "B1InitP1", new Vector3(0, -6, 0));
        Area(g.initPositionBallP2, "B1InitP2", new Vector3(0, 6, 0));
        Area(Build.Obj("DestinyP1", g.transform).transform, "B1DestinyP1", new Vector3(0, 8, 0)).GetComponent<Collider>().isTrigger = true;
        Area(Build.Obj("DestinyP2", g.transform).transform, "B1DestinyP2", new Vector3(0, -8, 0)).GetComponent<Collider>().isTrigger = true;
        g.ballPrefab = PushBall();
        g.targetPrefab = Target();
        // Level N blocks the way with N targets (two layouts each).
        g.listLvl1Positions = Layouts(g.transform, "Layout1_", 1);
        g.listLvl2Positions = Layouts(g.transform, "Layout2_", 2);
        g.listLvl3Positions = Layouts(g.transform, "Layout3_", 3);
        return g;
    }

    static MiniGameBase B2()
    {
        var g = Game<B2FindBit, PanelB2FindBit>("B2", ModeGame.Single);
        g.colorFinish = Color.green;
        var panel = (PanelB2FindBit)g.panelPrefab;
        var c = Build.Template("Character", typeof(B2Character), typeof(BoxCollider)).GetComponent<B2Character>();
        c.boxCollider = c.GetComponent<BoxCollider>();
        c.skeAcc = Build.Add<SkeletonAnimation>("skeAcc", c.transform);
        c.skeHat = Build.Add<SkeletonAnimation>("skeHat", c.transform);
        c.skeCircle = Build.Add<SkeletonAnimation>("skeCircle", c.transform);
        panel.characterPrefab = c;
        panel.posMainChar.localPosition = new Vector3(0, 400, 0);
        // 21 slots (level 5 shows the look-alike and 20 decoys), seven a row, left and right of the middle.
        panel.listPositions = new List<Transform>();
        for (int i = 0; i < 21; i++)
            panel.listPositions.Add(Place("Pos" + i, panel.transform, new Vector3((i % 7 - 3) * 150 + (i % 7 < 3 ? -50 : 50), 150 - i / 7 * 200, 0)));
        // Skin ids: six accessories and six hats (Acc1..Acc6, Hat1..Hat6); index 0 is never drawn.
        panel.listAcc = new List<int> { 0, 1, 2, 3, 4, 5, 6 };
        panel.listHat = new List<int> { 0, 1, 2, 3, 4, 5, 6 };
        // A tap anywhere but on the look-alike lands on the background, wired to FinishError.
        Build.Obj("BackCollider", panel.transform, typeof(B2BackCollider), typeof(BoxCollider)).transform.localPosition = new Vector3(0, 0, 10);
        return g;
    }

    static MiniGameBase B2Coop()
    {
        var g = Game<B2FindBitMulti, PanelB2FindBitMulti>("B2", ModeGame.Cooperative);
        var panel = (PanelB2FindBitMulti)g.panelPrefab;
        var c = Build.Template<B2CharacterMulti>("Character");
        c.skeAcc = Build.Add<SkeletonAnimation>("skeAcc", c.transform);
        c.skeHat = Build.Add<SkeletonAnimation>("skeHat", c.transform);
        panel.characterPrefab = c;
        panel.posMainCharP1.localPosition = new Vector3(0, -300, 0);
        panel.posMainCharP2.localPosition = new Vector3(0, 300, 0);
        // Skin names, shown as the sprites "B2" + name; level 3 offers 13 of each.
        panel.listAcc = new List<string>();
        panel.listHat = new List<string>();
        for (int i = 1; i <= 13; i++)
        {
            panel.listAcc.Add("Acc" + i);
            panel.listHat.Add("Hat" + i);
        }
        // Each player's picker: the item shown (tap to change) and the lock-in button with its pulse,
        // in a holder that shakes on a wrong answer.
        foreach (bool p1 in new[] { true, false })
        {
            Transform holder = Place(p1 ? "PickerP1" : "PickerP2", panel.transform, new Vector3(0, p1 ? -600 : 600, 0));
            UISprite item = p1 ? panel.sprAcc : panel.sprHat, button = p1 ? panel.buttonAcc : panel.buttonHat;
            item.transform.SetParent(holder, false);
            button.transform.SetParent(holder, false);
            TweenScale pulse = button.gameObject.AddComponent<TweenScale>();
            if (p1) panel.tweenButtonAcc = pulse; else panel.tweenButtonHat = pulse;
        }
        return g;
    }

    static MiniGameBase B3()
    {
        var g = Game<B3GroupBits, PanelB3GroupBits>("B3", ModeGame.Single);
        var panel = (PanelB3GroupBits)g.panelPrefab;
        panel.grid1.transform.localPosition = new Vector3(-300, 100, 0);
        panel.grid2.transform.localPosition = new Vector3(-300, -100, 0);
        // Eight minions, four a row, each with its body and the trigger that finds the zones.
        panel.listMinions = new List<B3Minion>();
        for (int i = 0; i < 8; i++)
            panel.listMinions.Add(Minion<B3Minion>("Minion" + i, (i < 4 ? panel.grid1 : panel.grid2).transform));
        foreach (B3Minion m in panel.listMinions)
        {
            m.body = m.gameObject.AddComponent<Rigidbody>();
            m.body.isKinematic = true;
        }
        // One zone per colour along the bottom of the screen.
        foreach (B3GroupBits.Skins color in Enum.GetValues(typeof(B3GroupBits.Skins)))
            Zone(panel.transform, color, new Vector3(-600 + 400 * (int)color, -400, 0));
        return g;
    }

    static MiniGameBase B3Versus()
    {
        var g = Game<B3GroupBitsMulti, PanelB3GroupBitsMulti>("B3", ModeGame.Versus);
        var panel = (PanelB3GroupBitsMulti)g.panelPrefab;
        // An empty bar ends the round for both (a Lose: nobody scores); each player sends five of his own colour.
        panel.castFinishOnEndBar = true;
        panel.numAmountP1 = 5;
        panel.numAmountP2 = 5;
        panel.minionPrefab = Minion<B3MinionMulti>("Minion", null);
        panel.listMinions = new List<B3MinionMulti>();
        // Ten slots in the middle band (level 3 shows ten); P1's blue zone at the bottom, P2's red one at the top.
        panel.listPositions = new List<Transform>();
        for (int i = 0; i < 10; i++)
            panel.listPositions.Add(Place("Pos" + i, panel.transform, new Vector3(-400 + 200 * (i % 5), i < 5 ? 100 : -100, 0)));
        Zone(panel.transform, B3GroupBits.Skins.Blue, new Vector3(0, -500, 0));
        Zone(panel.transform, B3GroupBits.Skins.Red, new Vector3(0, 500, 0));
        panel.labAmountP1.transform.localPosition = new Vector3(0, -600, 0);
        panel.labAmountP2.transform.localPosition = new Vector3(0, 600, 0);
        return g;
    }

    static MiniGameBase B4()
    {
        var g = Game<B4BitHole, PanelB4BitHole>("B4", ModeGame.Single);
        var panel = (PanelB4BitHole)g.panelPrefab;
        var ball = Build.Template("Ball", typeof(B4Ball), typeof(Rigidbody2D), typeof(Collider2D)).GetComponent<B4Ball>();
        ball.tag = "B4Ball";
        ball.body = ball.GetComponent<Rigidbody2D>();
        ball.body.bodyType = RigidbodyType2D.Static;
        ball.ske = Build.Add<SkeletonAnimation>("ske", ball.transform);
        g.ballPrefab = ball;
        // One maze per level, shown only at its level: its balls' starts at the bottom, a drop area per
        // colour along the top (each with the target that shows its colour, on the maze's own layer) and a
        // hole under each area.
        int[] balls = { 2, 2, 3, 3, 4 }, colors = { 2, 2, 3, 4, 4 };
        g.listLaberynth = new List<B4Laberynth>();
        panel.listLaberynth = new List<GameObject>();
        for (int level = 0; level < 5; level++)
        {
            var lab = Build.Add<B4Laberynth>("Lab" + level, g.transform);
            lab.listPosInit = new List<Transform>();
            for (int i = 0; i < balls[level]; i++)
                lab.listPosInit.Add(Place("Start" + i, lab.transform, new Vector3(-3 + 2 * i, -6, 0)));
            for (int i = 0; i < colors[level]; i++)
            {
                var area = Build.Obj("Area" + i, lab.transform, typeof(B4DropArea), typeof(Collider2D)).GetComponent<B4DropArea>();
                area.tag = "GameController";
                area.layerLab = 8 + level;
                area.transform.localPosition = new Vector3(-3 + 2 * i, 5, 0);
                area.Target = Build.Add<SkeletonAnimation>("Target", area.transform);
                Build.Obj("Hole" + i, lab.transform, typeof(Collider2D)).tag = "Element";
            }
            lab.gameObject.SetActive(false);
            g.listLaberynth.Add(lab);
            panel.listLaberynth.Add(Build.Obj("PanelLab" + level, panel.transform));
        }
        return g;
    }

    static MiniGameBase B5()
    {
        var g = Game<B5SameColor, PanelB5SameColor>("B5", ModeGame.Single);
        // Five minions in a row; level 5 uses them all.
        g.listMinions = Build.Many<B5Color>("Minion", g.transform, 5);
        for (int i = 0; i < 5; i++) g.listMinions[i].transform.localPosition = new Vector3(-4 + 2 * i, 0, 0);
        return g;
    }

    static MiniGameBase B6()
    {
        var g = Game<B6CatchMinions, PanelB6CatchMinions>("B6", ModeGame.Single);
        // The box near the bottom; a touch anywhere on the screen-wide area below it moves it.
        g.box.transform.localPosition = new Vector3(0, -4, 0);
        g.box.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        Build.Obj("TouchArea", g.transform, typeof(BoxCollider)).tag = "GameController";
        // Minions fall from the top of the screen, 10 units above the box.
        var c = Build.Template("Minion", typeof(B6Character), typeof(BoxCollider), typeof(Rigidbody)).GetComponent<B6Character>();
        c.GetComponent<Rigidbody>().isKinematic = true;
        Build.Add<SkeletonAnimation>("ske", c.transform);
        c.transform.localPosition = new Vector3(0, 6, 0);
        g.charPrefab = c;
        return g;
    }

    static MiniGameBase B7()
    {
        var g = Game<B7BouncingBit, PanelB7BouncingBit>("B7", ModeGame.Single);
        g.grid.transform.localPosition = new Vector3(-4.5f, 6, 5);
        var ball = Build.Template("Ball", typeof(B7Ball), typeof(SphereCollider), typeof(Rigidbody)).GetComponent<B7Ball>();
        ball.body = ball.GetComponent<Rigidbody>();
        ball.ske = Build.Add<SkeletonAnimation>("ske", ball.transform);
        g.ballPrefab = ball;
        // The minion stands near the bottom and follows the finger that drags it; the floor lies under it.
        g.minion.transform.localPosition = new Vector3(0, -4, 5);
        g.minion.gameObject.AddComponent<BoxCollider>();
        var follow = g.minion.gameObject.AddComponent<TouchFollow>();
        follow.target = g.minion.gameObject;
        follow.targetPosition = g.minion.transform.localPosition;
        Area(Build.Obj("Floor", g.transform).transform, "B7Floor", new Vector3(0, -7, 5));
        g.listBalls = new List<B7Ball>();
        return g;
    }

    static MiniGameBase B8()
    {
        var g = Game<B8Petanca, PanelB8Petanca>("B8", ModeGame.Single);
        // Thrown from the bottom toward the target at the top.
        Area(g.initPositionBall, "Element", new Vector3(0, -6, 0));
        g.ballPrefab = PetancaBall();
        Destiny(g.colliderDestiny, (PanelB8Petanca)g.panelPrefab, 5);
        return g;
    }

    static MiniGameBase B8Versus()
    {
        var g = Game<B8PetancaMulti, PanelB8Petanca>("B8", ModeGame.Versus);
        // Each player throws from his end toward the target in the middle; the round is judged by the game
        // itself when the bar is empty (castFinishOnEndBar stays false, so a tie can be broken).
        Area(g.initPositionBall1, "InitPosition1", new Vector3(0, -6, 0));
        Area(g.initPositionBall2, "InitPosition2", new Vector3(0, 6, 0));
        g.ballPrefab = PetancaBall();
        Destiny(g.colliderDestiny, (PanelB8Petanca)g.panelPrefab, 0);
        return g;
    }

    /// <summary>An empty object at a local position.</summary>
    static Transform Place(string name, Transform parent, Vector3 at)
    {
        Transform t = Build.Obj(name, parent).transform;
        t.localPosition = at;
        return t;
    }

    /// <summary>A touch area: the object gets a collider and the tag the code compares.</summary>
    static GameObject Area(Transform t, string tag, Vector3 at)
    {
        t.localPosition = at;
        t.tag = tag;
        if (t.GetComponent<Collider>() == null) t.gameObject.AddComponent<BoxCollider>();
        return t.gameObject;
    }

    /// <summary>Two layouts of n target slots each, spread across the middle of the board.</summary>
    static List<Transform> Layouts(Transform parent, string prefix, int n)
    {
        var list = new List<Transform>();
        for (int k = 0; k < 2; k++)
        {
            Transform layout = Place(prefix + k, parent, new Vector3(0, 1 + k, 0));
            for (int i = 0; i < n; i++) Place("Slot" + i, layout, new Vector3((i - (n - 1) / 2f) * 1.5f, 0, 0));
            list.Add(layout);
        }
        return list;
    }

    /// <summary>A thrown ball, resting till thrown: its body, its skeleton (with the renderer that tells whether it
    /// is seen) and its collider on the object itself.</summary>
    static GameObject Ball(string tag)
    {
        GameObject go = Build.Template("Ball", typeof(Rigidbody), typeof(SphereCollider), typeof(SkeletonAnimation));
        go.tag = tag;
        go.GetComponent<Rigidbody>().isKinematic = true;
        return go;
    }

    static B1Ball PushBall()
    {
        var ball = Ball("B1Ball").AddComponent<B1Ball>();
        ball.body = ball.GetComponent<Rigidbody>();
        ball.ske = ball.GetComponent<SkeletonAnimation>();
        // Off till thrown, so a swipe starts on the launch area under it.
        ball.col = ball.GetComponent<SphereCollider>();
        ball.col.enabled = false;
        return ball;
    }

    static B1Target Target()
    {
        GameObject go = Build.Template("Target", typeof(B1Target), typeof(Rigidbody), typeof(BoxCollider), typeof(SkeletonAnimation));
        go.tag = "B1Target";
        var target = go.GetComponent<B1Target>();
        target.body = go.GetComponent<Rigidbody>();
        target.ske = go.GetComponent<SkeletonAnimation>();
        target.col = go.GetComponent<BoxCollider>();
        return target;
    }

    static B8Ball PetancaBall()
    {
        var ball = Ball("Untagged").AddComponent<B8Ball>();
        ball.body = ball.GetComponent<Rigidbody>();
        ball.ske = ball.GetComponent<SkeletonAnimation>();
        return ball;
    }

    /// <summary>The target: its trigger at height y, and its sprite on the panel. Their sizes are scene data the
    /// code only scales: a radius of 2 and a sprite of 400.</summary>
    static void Destiny(SphereCollider destiny, PanelB8Petanca panel, float y)
    {
        destiny.transform.localPosition = new Vector3(0, y, 0);
        destiny.isTrigger = true;
        destiny.radius = 2;
        panel.destiny.width = panel.destiny.height = 400;
    }

    /// <summary>A draggable minion: skeleton and trigger on children, as the fill makes them.</summary>
    static T Minion<T>(string name, Transform parent) where T : Component
    {
        return parent == null ? Build.Fill(Build.Template<T>(name)) : Build.Fill(Build.Add<T>(name, parent));
    }

    static void Zone(Transform parent, B3GroupBits.Skins color, Vector3 at)
    {
        var zone = Build.Obj("Zone" + color, parent, typeof(B3Zone), typeof(BoxCollider)).GetComponent<B3Zone>();
        zone.color = color;
        zone.tag = "Element";
        zone.transform.localPosition = at;
    }
}
