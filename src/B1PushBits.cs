/*
 * Runs a swipe-to-throw mini game: Setup sets gravity and the floor, picks one layout of targets
 * by difficulty and spawns a ball at the start point. Each upward swipe on the start area launches
 * the current ball and spawns the next one 0.4 s later. Update polls the targets while the game
 * runs and starts the win sequence once none is active. The win and lose coroutines store the
 * result, so a ball spawned afterwards starts in the matching state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class B1PushBits : MiniGameBase {
    public Transform initPositionBall;
    public B1Ball ballPrefab;
    public B1Target targetPrefab;
    public List<Transform> list1MinionsPositions;
    public List<Transform> list2MinionsPositions;
    public List<Transform> list3MinionsPositions;
    public List<Transform> list4MinionsPositions;
    public GameObject floor;

    private PanelB1PushBits panel;

    private B1Ball currentBall;
    public B1Ball currentBallMoving;
    private List<B1Target> listTargets;
    /// <summary>
    /// Stays None until a win or lose coroutine sets it; CreateBall reads it to choose the new
    /// ball's state.
    /// </summary>
    private Structs.ResultGame result;

    private void Start() {
        panel = panelBase.GetComponent<PanelB1PushBits>();
        Setup();


    }

    void Update() {
        if (GameManager.Instance.gameRuning) {
            CheckFinish();
        }
    }

    /// <summary>
    /// Counts the game as finished only when every target has isActive false; an empty target list
    /// also counts as finished.
    /// </summary>
    private bool CheckFinish() {
        bool finish = true;
        foreach (B1Target target in listTargets) {
            if (target.isActive)
                finish = false;
        }
        if (finish) {
            StartCoroutine(WaitToShowWin(0.5f, 2f));
        }

        return finish;
    }

    private void Setup() {
        // Sets the global gravity along +z for every physics body in the scene.
        Physics.gravity = new Vector3(0, 0f, 9);

        // The cast makes this a float division; for example, 1080 / 1920 * 20 gives a width of
        // 11.25.
        float containerWidth = (float) Screen.currentResolution.height / Screen.currentResolution.width * 20;

        floor.transform.localScale = new Vector3(containerWidth, 18, 1);

        float sizeBall = 1;

        List<Transform> listPosition = new List<Transform>();

        // Levels 2 and 3 share the same layouts and differ only in target size.
        switch (difficultyLevel) {
            case 1:
                sizeBall = 1;
                listPosition = new List<Transform>(list1MinionsPositions);
                break;
            case 2:
                sizeBall = 1;
                listPosition = new List<Transform>(list2MinionsPositions);
                break;
            case 3:
                sizeBall = 0.7f;
                listPosition = new List<Transform>(list2MinionsPositions);
                break;
            case 4:
                sizeBall = 0.7f;
                listPosition = new List<Transform>(list3MinionsPositions);
                break;
            case 5:
                sizeBall = 0.7f;
                listPosition = new List<Transform>(list4MinionsPositions);
                break;
        }

        result = Structs.ResultGame.None;

        listTargets = new List<B1Target>();
        Transform miniOn = listPosition[UnityEngine.Random.Range(0, listPosition.Count)];
        // Enumerating a Transform visits its direct children, so each child of the chosen layout
        // gets one target.
        foreach (Transform t in miniOn) {
            CreateTarget(t, sizeBall);
        }

        StartCoroutine(CreateBall(0.4f));

    }

    public void CreateTarget(Transform pos, float sizeBall) {
        var obj = Instantiate(targetPrefab);
        obj.transform.parent = pos;
        obj.transform.localScale = Vector3.one * sizeBall;
        obj.transform.localPosition = Vector3.zero;
        obj.Setup();
        listTargets.Add(obj);
    }

    /// <summary>
    /// After the delay, the new ball takes the Win or Lose state if the game has already ended with
    /// that result, and Idle otherwise.
    /// </summary>
    public IEnumerator CreateBall(float delay) {
        yield return new WaitForSeconds(delay);
        currentBall = Instantiate(ballPrefab);
        currentBall.transform.parent = initPositionBall.transform;
        currentBall.transform.localScale = Vector3.one;
        currentBall.transform.localPosition = Vector3.zero;
        iTween.PunchScale(currentBall.gameObject, iTween.Hash("amount", Vector3.one * 2, "time", 0.6f));
        if (!GameManager.Instance.gameRuning && result == Structs.ResultGame.Success) {
            currentBall.Setup(B1Ball.State.Win);
        } else if (!GameManager.Instance.gameRuning && result == Structs.ResultGame.Lose) {
            currentBall.Setup(B1Ball.State.Lose);
        } else
            currentBall.Setup(B1Ball.State.Idle);
    }

    private void OnSwipe(SwipeGesture gesture) {
              // Only accepts swipes that start on the object tagged B1InitP1, while the ball is
              // Idle or in its default state, and that do not point downward.
              if (GameManager.Instance.gameRuning && !GameManager.Instance.isPaused) {
            if (gesture.StartSelection != null && gesture.StartSelection.CompareTag("B1InitP1")) {
                if (currentBall.state == B1Ball.State.Idle || currentBall.state == default(B1Ball.State)) {
                    if (gesture.Move.y >= 0) {
                        Debug.Log("Velocity: " + gesture.Velocity + " Move: " + gesture.Move + " MOVE NORMALIZED: " +
                                  gesture.Move.normalized);
                        // A swipe with no speed still throws the ball at its maxVelocity.
                        if (gesture.Velocity > 0)
                            currentBall.Move(gesture.Move.normalized, gesture.Velocity);
                        else
                            currentBall.Move(gesture.Move.normalized, currentBall.maxVelocity);

                        currentBallMoving = currentBall;
                        StartCoroutine(CreateBall(0.4f));
                    }
                }
            }
        }
    }

    protected override IEnumerator WaitToShowWin(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Success) {
        yield return base.WaitToShowWin(timeWaitShow, timeWaitFinish, result);
        // Stored only after the base coroutine has finished.
        this.result = result;

        // A ball still in its default state has its state set to Win directly; an Idle ball plays
        // ShowWin.
        if (currentBall.state == default(B1Ball.State))
            currentBall.state = B1Ball.State.Win;
        else if (currentBall.state == B1Ball.State.Idle)
            currentBall.ShowWin();

        AudioManager.Instance.soundController.PsWinFeedback(0f);
    }

    protected override IEnumerator WaitToShowLose(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Lose)  {
        yield return base.WaitToShowLose(timeWaitShow, timeWaitFinish, result);
        this.result = result;

        foreach (B1Target target in listTargets) {
            target.DoStop();
        }

        if (currentBallMoving != null) {
            currentBallMoving.DoStop();
        }

        AudioManager.Instance.soundController.PsWrong();

        currentBall.ShowLose();
    }

    protected override void Lose() {
        // Clearing the flag first stops Update from checking the targets and makes OnSwipe ignore
        // new swipes.
        GameManager.Instance.gameRuning = false;
        StartCoroutine(WaitToShowLose(0, 2f));
    }
}
