/*
 * Runs a two-player round. Setup copies the layout list for the difficulty level, CreateAllTargets
 * places one target on each child of a chosen layout, and CreateBall puts a ball at the current
 * player's start. A swipe launches the ball; when it reaches that player's goal, B1Ball calls
 * BallDestiny, which scores, passes the turn and rebuilds targets until both players have two
 * points. Lose waits for the ball and every target to settle before deciding.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class B1PushBitsMulti : MiniGameBase
{
    public Transform initPositionBallP1;
    public Transform initPositionBallP2;
    public B1Ball ballPrefab;
    public B1Target targetPrefab;
    public List<Transform> listLvl1Positions;
    public List<Transform> listLvl2Positions;
    public List<Transform> listLvl3Positions;

    public GameObject floor;

    private PanelB1PushBitsMulti panel;
    private B1Ball currentBall;
    /// <summary>
    /// Set when a swipe launches a ball and not cleared here. Once that ball's object is destroyed,
    /// Unity's null comparison treats this field as null, which is what WaitToShowLose waits for.
    /// </summary>
    private B1Ball currentBallMoving;

    private int numCorrectP1;
    private int numCorrectP2;
	
    public bool isP1Turn;

    private List<Transform> currentListPositions;
    private int idPositions;

    private List<B1Target> listTargets;

    private Structs.ResultGame result;

    void Start ()
    {
        panel = panelBase.GetComponent<PanelB1PushBitsMulti>();
        Setup();
    }
	
	void Update () {
        if (GameManager.Instance.gameRuning)
        {
        }	
	}



    /// <summary>
    /// Returns true only when no target is still active, which also holds for an empty list, and in
    /// that case starts the win sequence itself.
    /// </summary>
    private bool CheckFinish()
    {
        bool b=true;
        foreach (B1Target item in listTargets)
        {
            if(item.isActive)
            {
                b = false;
            }
        }

        if (b)
        {
            StartCoroutine(WaitToShowWin(0.5f, 2f, Structs.ResultGame.Success));
        }

        return b;
    }

    private void Setup()
    {
        Debug.Log(initPositionBallP1.name);
        Debug.Log(initPositionBallP1.tag);

        // Gravity acts along +z rather than screen y. Speed checks in B1Ball and B1Target cast
        // velocity to Vector2 and so ignore its z part.
        Physics.gravity = new Vector3(0, 0, 9f);

        // The floor's x scale follows the display aspect: 1080 high by 1920 wide gives 1080 / 1920
        // × 20 = 11.25. Casting height to float first keeps the division from truncating.
        float height= (float)Screen.currentResolution.height / Screen.currentResolution.width * 20;
        floor.transform.localScale = new Vector3(height, 18, 1);

        isP1Turn = true;
        numCorrectP1 = 0;
        numCorrectP2 = 0;
        panel.SetupChecks(numCorrectP1, numCorrectP2);

        currentListPositions = new List<Transform>();
        // Levels above 3 (the party goes up to 5) use the level 3 layouts.
        switch (difficultyLevel)
        {
            case 1:
                currentListPositions = new List<Transform>(listLvl1Positions);
                break;
            case 2:
                currentListPositions = new List<Transform>(listLvl2Positions);
                break;
            default:
                currentListPositions = new List<Transform>(listLvl3Positions);
                break;
        }

        listTargets = new List<B1Target>(); //LIMPIAR AL EMPEZAR
        StartCoroutine(CreateAllTargets(0, true));

        StartCoroutine(CreateBall(0));

    }
    /// <summary>
    /// Destroys the current targets, then fills a layout again. When newLevel is true a fresh
    /// random index is picked; otherwise idPositions repeats the last one. Int Random.Range
    /// excludes the maximum, so 3 layouts give 0 to 2, and the list must not be empty. Enumerating
    /// the layout Transform visits its direct children, and each child gets one target.
    /// </summary>
    public IEnumerator CreateAllTargets(float delay, bool newLevel)
    {
        yield return new WaitForSeconds(delay);
        foreach (B1Target item in listTargets)
        {
            item.DoDestroy();
        }

        if (newLevel)
        {
            idPositions = Random.Range(0, currentListPositions.Count); //Depende del nivel
        }

        listTargets = new List<B1Target>();
        foreach (Transform item in currentListPositions[idPositions])
        {
            CreateTarget(item);
        }
    }

    public void CreateTarget(Transform pos)
    {
        B1Target currentTarget = Instantiate(targetPrefab) as B1Target;
        // Zero local position and unit local scale, applied after parenting, make the target sit
        // on its marker and take on the marker's scale.
        currentTarget.transform.parent = pos;
        currentTarget.transform.localScale = Vector3.one;
        currentTarget.transform.localPosition = Vector3.zero;

        currentTarget.Setup(this);
        listTargets.Add(currentTarget);
    }

    public IEnumerator CreateBall(float delay)
    {
        yield return new WaitForSeconds(delay);
        currentBall = Instantiate(ballPrefab) as B1Ball;
        if (isP1Turn)
        {
            currentBall.transform.parent = initPositionBallP1.transform;
            currentBall.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            currentBall.transform.parent = initPositionBallP2.transform;
            currentBall.transform.localEulerAngles = new Vector3(0, 0, 180);
        }
        currentBall.transform.localScale = Vector3.one;
        currentBall.transform.localPosition = Vector3.zero;

        iTween.PunchScale(currentBall.gameObject, iTween.Hash("amount", Vector3.one * 2, "time", 0.6f));

        currentBall.Setup(B1Ball.State.Idle, this);
    }



    /// <summary>
    /// Scores the player whose turn it is, then passes the turn before checking for the end.
    /// Example: at 2–1 after P1's second goal, P2 scores, making 2–2 and starting the win. Any
    /// other score rebuilds the targets on a new layout.
    /// </summary>
    public void BallDestiny()
    {
        AudioManager.Instance.soundController.PsWinFeedback();

        //AÑADIR PUNTO
        if (isP1Turn)
        {
            numCorrectP1++;
        }
        else
        {
            numCorrectP2++;
        }

        panel.SetupChecks(numCorrectP1, numCorrectP2);


        isP1Turn = !isP1Turn;

        if(numCorrectP1==2 &&   numCorrectP2==2)
        {
            StartCoroutine(WaitToShowWin(1f, 2f, Structs.ResultGame.Success));
        }
        else
        {
            StartCoroutine(CreateAllTargets(0.3f, true));

        }
    }

    /// <summary>
    /// A launch needs a waiting ball, a swipe that starts on the current player's zone and heads
    /// away from it (P1 up, P2 down), and a positive speed. Because the direction is normalized,
    /// only Velocity sets the impulse size.
    /// </summary>
    private void OnSwipe(SwipeGesture gesture)
    {
        if (GameManager.Instance.gameRuning && !GameManager.Instance.isPaused)
        {
            if (gesture.StartSelection != null)
            {
                if (currentBall.state == B1Ball.State.Idle || currentBall.state == B1Ball.State.New)
                {
                    if (
                        (gesture.StartSelection.CompareTag("B1InitP1") && isP1Turn && gesture.Move.y >= 0) ||
                        (gesture.StartSelection.CompareTag("B1InitP2") && !isP1Turn && gesture.Move.y <= 0)
                    )
                    {
                        if (gesture.Velocity > 0)
                        {
                            Debug.Log(gesture.Velocity);
                            currentBall.Move(gesture.Move.normalized, gesture.Velocity);
                            currentBallMoving = currentBall;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// A ball still in New is only marked Win, and B1Ball's OnComplete switches it to the looping
    /// Win animation at the end of its current cycle. An Idle ball plays Win at once.
    /// </summary>
    protected override IEnumerator WaitToShowWin(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Success)
    {        
        yield return base.WaitToShowWin(timeWaitShow, timeWaitFinish, result);
        this.result = result;

        if (currentBall.state == B1Ball.State.New)
        {
            currentBall.state = B1Ball.State.Win;
            
        }
        else if(currentBall.state == B1Ball.State.Idle)
        {
            currentBall.ShowWin();
        }
    }

    /// <summary>
    /// Decides only after the thrown ball is gone and every target has stopped moving. It then runs
    /// CheckFinish, which still turns the outcome into a win when no target remains active.
    /// </summary>
    protected override IEnumerator WaitToShowLose(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Lose)
    {
        
        while (currentBallMoving != null)
        {
            yield return null;
        }

        bool moving = true;

        while (moving)
        {
            moving = false;

            foreach (B1Target item in listTargets)
            {
                if (item.isMoving)
                {
                    moving = true;
                }
            }

            yield return null;
        }

        bool finish = CheckFinish();
        
        if (!finish)
        {
            AudioManager.Instance.soundController.PsWrong();

            currentBall.ShowLose();

            yield return base.WaitToShowLose(timeWaitShow, timeWaitFinish, result);
        }

        
    }

    /// <summary>
    /// Clearing gameRuning first makes OnSwipe ignore input while the lose check waits.
    /// </summary>
    protected override void Lose()
    {
        GameManager.Instance.gameRuning = false;
        StartCoroutine(WaitToShowLose(0.5f, 2f, Structs.ResultGame.Lose));        

    }

   
}
