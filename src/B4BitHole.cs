/*
 * Sets up a ball-and-hole maze mini game and judges the result when every ball has settled. Setup
 * turns on the maze for the current difficulty level, spawns one ball per start position with a
 * shuffled colour, and gives every drop area a shuffled target colour. Balls report back through
 * CheckAllPlaced and CheckFinish. The game is won only when all balls are finished in areas whose
 * target matches their colour, and lost once all are finished with any mismatch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class B4BitHole : MiniGameBase
{
    public List<B4Laberynth> listLaberynth;
    public B4Ball ballPrefab;

    public List<B4Ball> listBalls;

    public float gravity;

    B4DropArea[] dropAreas;

    PanelB4BitHole panel;

    private void Start()
    {
        panel = panelBase.GetComponent<PanelB4BitHole>();
        // Sets the global 2D gravity, which affects every Rigidbody2D in the scene and not just
        // these balls.
        Physics2D.gravity = new Vector2(0, -15);

        Setup();
    }

    private void Update()
    {
    }

    private void Setup()
    {
        // Level 1 maps to maze 0, so difficultyLevel must be from 1 to listLaberynth.Count.
        int indexMap = difficultyLevel - 1;
        panel.ActiveLab(indexMap);
        listLaberynth[indexMap].gameObject.SetActive(true);


        dropAreas = gameObject.GetComponentsInChildren<B4DropArea>();
        listBalls = new List<B4Ball>();

        int QuantityBall = 0;
        int QuantityTypeColor = 0;
        // Levels 1–2 use 2 balls and 2 colours, level 3 uses 3 and 3, level 4 uses 3 balls and 4
        // target colours, and higher levels use 4 and 4.
        if (difficultyLevel <= 2)
        {
            QuantityBall = QuantityTypeColor = 2;
        }
        else if (difficultyLevel == 3)
        {
            QuantityBall = QuantityTypeColor = 3;
        }
        else if (difficultyLevel == 4)
        {
            QuantityBall = 3;
            QuantityTypeColor = 4;
        }
        else
        {
            QuantityBall = QuantityTypeColor = 4;
        }

        System.Random random = new System.Random();
        // Sorting by random keys yields a permutation, for example [2, 0, 1] for three balls, so
        // no two balls share a colour.
        List<int> ran = Enumerable.Range(0, QuantityBall).OrderBy(x => random.NextDouble()).ToList();

        // ran[i] is read for each start position, so the maze must have no more start positions
        // than QuantityBall.
        for (int i = 0; i < listLaberynth[indexMap].listPosInit.Count; i++)
        {
            B4Ball ball = Instantiate(ballPrefab, listLaberynth[indexMap].transform, false);
            ball.Setup(listLaberynth[indexMap].listPosInit[i].position, this, ran[i]);
            listBalls.Add(ball);
        }

        // A fresh permutation is drawn for the areas, and dropAreas.Length must not exceed
        // QuantityTypeColor. At level 4, one of the four target colours has no matching ball.
        ran = Enumerable.Range(0, QuantityTypeColor).OrderBy(x => random.NextDouble()).ToList();
        for (int i = 0; i < dropAreas.Length; i++)
        {
            dropAreas[i].TargetColor = (B4Ball.TypeColor)ran[i];
        }
    }

    protected override IEnumerator WaitToShowWin(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Success)
    {
        yield return base.WaitToShowWin(timeWaitShow, timeWaitFinish, result);
        foreach (B4Ball ball in listBalls)
        {
            ball.DoWin();
        }
    }

    protected override IEnumerator WaitToShowLose(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Lose)
    {
        yield return base.WaitToShowLose(timeWaitShow, timeWaitFinish, result);
        foreach (B4Ball ball in listBalls)
        {
            // Making the bodies static freezes the balls in place before their lose animation.
            ball.body.bodyType = RigidbodyType2D.Static;
            ball.DoLose();
        }
    }

    protected override void Lose()
    {
        StartCoroutine(WaitToShowLose(0, 1f, Structs.ResultGame.Lose));
    }

    /// <summary>
    /// Checks every ball without stopping early and clears gameRuning only when all of them are in
    /// the maze.
    /// </summary>
    public void CheckAllPlaced()
    {
        var checkAll = true;
        foreach (var p in listBalls)
        {
            if (p.isInLab == false)
            {
                checkAll = false;
            }
        }

        if (checkAll)
            GameManager.Instance.gameRuning = false;
    }

    public void CheckFinish()
    {
        var checkCorrect = true;
        var checkAllFinish = true;
        // A mismatch on a finished ball is recorded but only acted on once no ball is still
        // unfinished. With an empty list, both flags stay true and this counts as a win.
        foreach (var p in listBalls)
        {
            if (p.isFinished && p.currentArea.TargetColor != p.typeColor)
            {
                checkCorrect = false;
            }

            if (!p.isFinished)
            {
                checkAllFinish = false;
            }
        }

        if (checkAllFinish && checkCorrect)
        {
            AudioManager.Instance.soundController.PsWinFeedback(0f);
            StartCoroutine(WaitToShowWin(0, 2, Structs.ResultGame.Success));
        }
        else if (checkAllFinish && !checkCorrect)
        {
            StartCoroutine(WaitToShowLose(0, 2, Structs.ResultGame.Lose));
            AudioManager.Instance.soundController.PsWrong();
        }
    }
}
