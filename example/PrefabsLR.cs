// The L and R minigame prefabs (Light's and Ram's games): the children, tags, positions and inspector values
// each game's code reads. A collider's size gives the width within which a trigger or collision is reported.
using System.Collections.Generic;
using Structs;
using UnityEngine;

public static partial class MiniGames
{
    static MiniGameBase L1()
    {
        L1Runner game = Game<L1Runner, PanelL1Runner>("L1", ModeGame.Single);
        // Three lanes 3.5 apart (the player's slide); a box comes small from far ahead, passes the player
        // (y 0) and stops behind it.
        Transform[] init = { game.posInitLeft, game.posInitCenter, game.posInitRight };
        Transform[] end = { game.posEndLeft, game.posEndCenter, game.posEndRight };
        for (int i = 0; i < 3; i++)
        {
            init[i].localPosition = new Vector3(3.5f * (i - 1), 16f, 0f);
            init[i].localScale = Vector3.one * 0.2f;
            end[i].localPosition = new Vector3(3.5f * (i - 1), -4f, 0f);
        }
        game.boxPrefab.tag = "Element";
        // Twenty rows 0.6 s apart, then the last boxes' 2 s run past the player: 15 s of bar.
        game.panelPrefab.barSpeed = 1 / 15f;
        Collide(game.boxPrefab.gameObject, 2f);
        Collide(game.player.gameObject, 1f);
        return game;
    }

    static MiniGameBase L2()
    {
        L2Ski game = Game<L2Ski, PanelMiniGameBase>("L2", ModeGame.Single);
        // Level 5 takes about 17 s from the top to the landing zone: 20 s of bar.
        game.panelPrefab.barSpeed = 0.05f;
        Collide(game.player.gameObject, 1f);
        // A ring: the gate, 3 wide, with an outer collider on each side.
        Collide(Part("Gate", game.ringPrefab.transform, "L2RingCollider", 0f, 0f), 3f);
        Collide(Part("OuterLeft", game.ringPrefab.transform, "L2OuterCollider", -3f, 0f), 3f);
        Collide(Part("OuterRight", game.ringPrefab.transform, "L2OuterCollider", 3f, 0f), 3f);
        game.landingZonePrefab.tag = "L2VictoryCollider";
        Collide(game.landingZonePrefab, 20f);
        // The two halves of the screen steer; they go with the camera.
        Part("SteerLeft", game.minigameCamera.transform, "L2LeftFingerDown", -4f, 0f);
        Part("SteerRight", game.minigameCamera.transform, "L2RightFingerDown", 4f, 0f);
        return game;
    }

    static MiniGameBase L8Versus()
    {
        L8TennisMulti game = Game<L8TennisMulti, PanelL8Tennis>("L8", ModeGame.Versus);
        PartyTimeOut(game);
        // The ball's own body, its gravity off until the round runs.
        Object.Destroy(game.ball.ballRigidBody.gameObject);
        game.ball.ballRigidBody = game.ball.gameObject.AddComponent<Rigidbody>();
        game.ball.ballRigidBody.useGravity = false;
        game.ball.gameObject.AddComponent<SphereCollider>();
        // Player 1 at the bottom, player 2 at the top; behind each one the trigger that scores for the rival.
        game.player1.localPosition = new Vector3(0f, -6f, 0f);
        game.player2.localPosition = new Vector3(0f, 6f, 0f);
        game.player1.tag = game.player2.tag = "L8Player";
        Collide(game.player1.gameObject, 2f);
        Collide(game.player2.gameObject, 2f);
        Collide(Part("Score1", game.transform, "L8Score1", 0f, 8f), 20f);
        Collide(Part("Score2", game.transform, "L8Score2", 0f, -8f), 20f);
        return game;
    }

    static MiniGameBase R2Coop()
    {
        R2ChargePhoneMulti game = Game<R2ChargePhoneMulti, PanelR2ChargePhoneMulti>("R2", ModeGame.Cooperative);
        PartyTimeOut(game);
        // Six places in a row (level 5 uses them all) and the plug shapes, each with its button.
        game.listPositions = new List<Transform>();
        for (int i = 0; i < 6; i++) game.listPositions.Add(Part("Position" + i, game.transform, "Untagged", -5f + 2f * i, -2f).transform);
        game.listShapes = new List<string> { "Round", "Square", "Triangle" };
        foreach (string button in new[] { "ButtonRotate", "ButtonNext", "ButtonPrev", "ButtonRound", "ButtonSquare", "ButtonTriangle" })
            Build.Obj(button, game.panelPrefab.transform, typeof(UIButton));
        return game;
    }

    static MiniGameBase R3()
    {
        R3HowMany game = Game<R3HowMany, PanelR3HowMany>("R3", ModeGame.Single);
        var panel = (PanelR3HowMany)game.panelPrefab;
        // The red button and the blue one, each drawn in its colour's picture.
        panel.buttonType1.buttonType = R3HowMany.R3ButtonType.TypeRed;
        panel.buttonType2.buttonType = R3HowMany.R3ButtonType.TypeBlue;
        foreach (R3Button button in new[] { panel.buttonType1, panel.buttonType2 })
            button.gameObject.AddComponent<UISprite>().spriteName = button.buttonType.ToString();
        return game;
    }

    static MiniGameBase R3Versus()
    {
        R3HowManyMulti game = Game<R3HowManyMulti, PanelR3HowManyMulti>("R3", ModeGame.Versus);
        PartyTimeOut(game);
        var panel = (PanelR3HowManyMulti)game.panelPrefab;
        // Three answers in each player's row.
        panel.buttonsP1 = Build.Many<R3ButtonMulti>("ButtonP1_", panel.transform, 3);
        panel.buttonsP2 = Build.Many<R3ButtonMulti>("ButtonP2_", panel.transform, 3);
        return game;
    }

    static MiniGameBase R5()
    {
        R5ConnectWires game = Game<R5ConnectWires, PanelR5ConnectWires>("R5", ModeGame.Single);
        var panel = (PanelR5ConnectWires)game.panelPrefab;
        // Five wires a side, one of each colour.
        panel.listWiresLeft = Build.Many<R5Wire>("WireLeft", panel.gridWiresLeft.transform, 5);
        panel.listWiresRight = Build.Many<R5Wire>("WireRight", panel.gridWiresRight.transform, 5);
        panel.gridWiresLeft.transform.localPosition = new Vector3(-3f, 0f, 0f);
        panel.gridWiresRight.transform.localPosition = new Vector3(3f, 0f, 0f);
        for (int i = 0; i < 5; i++)
            panel.listWiresLeft[i].transform.localPosition = panel.listWiresRight[i].transform.localPosition = new Vector3(0f, 2f - i, 0f);
        panel.listTypes = new List<R5Wire.R5WireType>((R5Wire.R5WireType[])System.Enum.GetValues(typeof(R5Wire.R5WireType)));
        panel.listPosFinish = new List<Transform>();
        return game;
    }

    static MiniGameBase R6()
    {
        R6UnlockSafe game = Game<R6UnlockSafe, PanelR6UnlockSafe>("R6", ModeGame.Single);
        // Degrees per second the pointer turns.
        ((PanelR6UnlockSafe)game.panelPrefab).speed = 90;
        return game;
    }

    static MiniGameBase R6Coop()
    {
        R6UnlockSafeMulti game = Game<R6UnlockSafeMulti, PanelR6UnlockSafeMulti>("R6", ModeGame.Cooperative);
        PartyTimeOut(game);
        var panel = (PanelR6UnlockSafeMulti)game.panelPrefab;
        panel.speed = 90;
        // Each lock's check, on both players' sides, and each player's push button.
        panel.listCheck1 = Build.Many<UISprite>("Check1_", panel.transform, 2);
        panel.listCheck2 = Build.Many<UISprite>("Check2_", panel.transform, 2);
        panel.listCheck3 = Build.Many<UISprite>("Check3_", panel.transform, 2);
        Build.Obj("ButtonP1", panel.transform, typeof(UIButton));
        Build.Obj("ButtonP2", panel.transform, typeof(UIButton));
        return game;
    }

    static MiniGameBase R7()
    {
        R7UnlockPhone game = Game<R7UnlockPhone, PanelR7UnlockPhone>("R7", ModeGame.Single);
        game.gameObject.AddComponent<DragRecognizer>();
        // Twelve dots, three a row, numbered from the top left as the level files count them.
        game.listDots = Build.Many<R7Dot>("Dot", game.transform, 12);
        for (int i = 0; i < 12; i++)
        {
            game.listDots[i].tag = "Element";
            game.listDots[i].transform.localPosition = new Vector3(-3f + 3f * (i % 3), 4.5f - 3f * (i / 3), 0f);
        }
        game.matLineBlue = new Material(null) { name = "LineBlue" };
        game.matLineRed = new Material(null) { name = "LineRed" };
        return game;
    }

    static MiniGameBase R8()
    {
        R8Call game = Game<R8Call, PanelR8Call>("R8", ModeGame.Single);
        // A phone keypad: keys 1-9 in rows of three, then 0 under the middle column.
        game.listNumberButtons = Build.Many<R8Button>("Key", game.scene.transform, 10);
        for (int i = 0; i < 10; i++)
            game.listNumberButtons[i].transform.localPosition = i < 9 ? new Vector3(-2f + 2f * (i % 3), 2f - 2f * (i / 3), 0f) : new Vector3(0f, -4f, 0f);
        return game;
    }

    /// <summary>A party game's time-out ends the round as a loss (the versus info panel reads this).</summary>
    static void PartyTimeOut(MiniGameBase game)
    {
        game.panelPrefab.castFinishOnEndBar = true;
    }

    static GameObject Part(string name, Transform parent, string tag, float x, float y)
    {
        GameObject go = Build.Obj(name, parent);
        go.tag = tag;
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    static GameObject Collide(GameObject go, float width)
    {
        go.AddComponent<BoxCollider>().size = new Vector3(width, 1f, 1f);
        return go;
    }
}
