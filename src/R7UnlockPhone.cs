/*
 * Runs a pattern-unlock minigame. A random dot sequence is read from a text file chosen by
 * difficulty level, drawn as a hint, and cleared after a few seconds or as soon as the player
 * starts drawing. OnDrag turns a drag across dots into a chain of line segments and records each
 * dot touched in listCurrentDots. Releasing the finger judges that chain against listTargetDots.
 * The attempt wins if it matches the target in either direction; otherwise the loss view redraws
 * the target in blue and the attempt in red.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class R7UnlockPhone : MiniGameBase
{
    /// <summary>
    /// Colour for the hint pattern, for each segment the player draws, and for the target shown
    /// again on loss.
    /// </summary>
    public Material matLineBlue;
    /// <summary>
    /// Colour used only to redraw the player's attempt on loss.
    /// </summary>
    public Material matLineRed;
    /// <summary>
    /// Dot number n in a movement file maps to listDots[n - 1]. On the 9-dot levels the last three
    /// entries are removed, so only numbers 1 to 9 are valid there.
    /// </summary>
    public List<R7Dot> listDots;
    public LineRenderer linePrefab;
    /// <summary>
    /// Holds the segments made by DrawLine, so they can be cleared by destroying its children.
    /// </summary>
    public Transform linesPatternParent;
    /// <summary>
    /// Holds the segments the player draws.
    /// </summary>
    public Transform linesParent;
    private PanelR7UnlockPhone panel;
    private DragRecognizer dragRecognizer;
    private List<R7Dot> listTargetDots;
    private List<R7Dot> listCurrentDots;
    /// <summary>
    /// One entry per file line, each a list of 1-based dot numbers kept as strings.
    /// </summary>
    private List<List<string>> listMovements;
    /// <summary>
    /// Segment being dragged. Point 0 sits on lastDot, and point 1 follows the finger until another
    /// dot is reached.
    /// </summary>
    private LineRenderer currentLine;
    /// <summary>
    /// True until the first dot is touched. This lets that touch start the game before WaitToStart
    /// runs out.
    /// </summary>
    private bool isFirstDot;
    /// <summary>
    /// Set by whichever comes first, the first touch or the end of WaitToStart. This way
    /// WaitToStart does not switch gameRuning on again after a touch has.
    /// </summary>
    private bool alreadyStarted;
    /// <summary>
    /// True while currentLine is open from lastDot and waiting for its end dot.
    /// </summary>
    private bool lineBegin;
    /// <summary>
    /// Dot the open segment starts from; touching it again does not close the segment.
    /// </summary>
    private R7Dot lastDot;

    #region INIT
    private void Start()
    {
        this.panel = this.panelBase.GetComponent<PanelR7UnlockPhone>();
        this.dragRecognizer = this.GetComponent<DragRecognizer>();
        this.SetupDots();
    }

    /// <summary>
    /// Picks the dot count and hint time by level: levels 1 and 2 use 9 dots, levels 3 to 5 use 12,
    /// and all wait 3 seconds. Any other level keeps amountDots at 0, so no dots are removed and
    /// the hint wait is 0.
    /// </summary>
    private void SetupDots()
    {
        this.isFirstDot = true;
        int amountDots = 0;
        float timeWait = 0;
        switch (this.difficultyLevel)
        {
            case 1:
                amountDots = 9;
                timeWait = 3;
                break;
            case 2:
                amountDots = 9;
                timeWait = 3;
                break;
            case 3:
                amountDots = 12;
                timeWait = 3;
                break;
            case 4:
                amountDots = 12;
                timeWait = 3;
                break;
            case 5:
                amountDots = 12;
                timeWait = 3;
                break;
        }
        if (amountDots == 9)
        {
            this.listDots[9].Disable();
            this.listDots[10].Disable();
            this.listDots[11].Disable();

            // Each RemoveAt(9) shifts the next dot down to index 9, so three calls drop dots 10,
            // 11 and 12.
            this.listDots.RemoveAt(9);
            this.listDots.RemoveAt(9);
            this.listDots.RemoveAt(9);
        }
        // Level 3, for example, reads file R7Dif3.
        this.LoadFileMovements("R7Dif" + this.difficultyLevel);

        this.listTargetDots = new List<R7Dot>();
        // Random.Range with ints excludes its upper bound, so any line can be picked. A line of
        // 1#5#9 becomes listDots[0], listDots[4] and listDots[8].
        List<string> currentMove = this.listMovements[UnityEngine.Random.Range(0, this.listMovements.Count)];
        this.listTargetDots.Add(this.listDots[int.Parse(currentMove[0]) - 1]);
        for (int i = 1; i < currentMove.Count; i++)
        {
            this.listTargetDots.Add(this.listDots[int.Parse(currentMove[i]) - 1]);
        }
        this.DrawPattern(this.listTargetDots, this.matLineBlue, 10f);

        StartCoroutine(this.WaitToStart(timeWait));
        this.listCurrentDots = new List<R7Dot>();
    }

    /// <summary>
    /// Draws one segment between each pair of consecutive dots, so 1-5-9 gives 1 to 5 and 5 to 9;
    /// fewer than two dots draws nothing. Depth replaces the z of both ends, which lets the loss
    /// view put the target and the attempt on separate planes.
    /// </summary>
    private void DrawPattern(List<R7Dot> listDots, Material mat, float depth)
    {
        if (listDots.Count > 0)
        {
            Vector3 lastPos = listDots[0].transform.position;
            for (int i = 1; i < listDots.Count; i++)
            {
                Vector3 newPos = listDots[i].transform.position;
                this.DrawLine(lastPos, newPos, mat, depth);
                lastPos = newPos;
            }
        }
    }

    /// <summary>
    /// Every segment goes under linesPatternParent, including the red attempt drawn on loss.
    /// </summary>
    private void DrawLine(Vector3 lastPos, Vector3 newPos, Material mat, float depth)
    {
        LineRenderer newLine = GameObject.Instantiate(this.linePrefab) as LineRenderer;
        newLine.startWidth = .6f;
        newLine.endWidth = .6f;
        newLine.material = mat;
        newLine.transform.parent = this.linesPatternParent;
        newLine.transform.localScale = Vector3.one;
        newLine.transform.localPosition = Vector3.zero;
        lastPos = new Vector3(lastPos.x, lastPos.y, depth);
        newPos = new Vector3(newPos.x, newPos.y, depth);
        newLine.SetPositions(new Vector3[] { lastPos, newPos });
    }

    private void LoadFileMovements(string fileName)
    {
        string[] lines = UtilsIXROVEL.GetLinesFromFile(fileName);
        this.listMovements = new List<List<string>>();
        foreach (string line in lines)
        {
            List<string> newList = new List<string>();
            // Empty pieces are kept. An empty piece, such as one from a trailing '#', makes
            // int.Parse in SetupDots throw.
            string[] splits = line.Split(new string[] { "#" }, StringSplitOptions.None);
            foreach (string spl in splits)
            {
                newList.Add(spl);
            }
            this.listMovements.Add(newList);
        }
    }

    /// <summary>
    /// Waits up to max seconds, adding deltaTime each frame, but stops on the first frame after the
    /// player opens a segment. With max 3, the hint stays about 3 seconds unless drawing starts
    /// earlier.
    /// </summary>
    private IEnumerator WaitToStart(float max)
    {
        float time = 0;
        while (time <= max && !this.lineBegin)
        {
            yield return new WaitForEndOfFrame();
            time += Time.deltaTime;
        }
        // Destroy is deferred to the end of the frame, so destroying children while iterating the
        // transform skips none of them.
        foreach (Transform t in this.linesPatternParent)
        {
            Destroy(t.gameObject);
        }
        // If the first touch already started the game, nothing more happens here.
        if (!this.alreadyStarted)
        {
            this.alreadyStarted = true;
            GameManager.Instance.gameRuning = true;
        }
    }
    #endregion
    #region GESTURES
    /// <summary>
    /// Handles each drag update in three cases. A drag over an object tagged Element grows the
    /// chain, a drag over empty space stretches the open segment, and the end of the drag judges
    /// the chain. Nothing happens while the game is paused.
    /// </summary>
    private void OnDrag(DragGesture gesture)
    {
        if (!GameManager.Instance.isPaused)
        {
            // Before the game runs, only a touch on a dot gets through, because isFirstDot is
            // still true, and that touch starts the game.
            if ((GameManager.Instance.gameRuning || this.isFirstDot) && (gesture.Selection != null) && gesture.Selection.CompareTag("Element") && (gesture.Phase != ContinuousGesturePhase.Ended))
            {
                if (this.isFirstDot)
                {
                    GameManager.Instance.gameRuning = true;
                    this.isFirstDot = false;
                    this.alreadyStarted = true;
                }
                R7Dot touchDot = gesture.Selection.GetComponent<R7Dot>();
                // Reaching a new active dot while a segment is open pins the segment's end onto it
                // and closes it. lineBegin is then false, so the block below opens the next
                // segment from the same dot in the same call. Dragging 1 to 5 to 9 leaves segments
                // 1-5 and 5-9 and adds each dot once to listCurrentDots.
                if ((touchDot.isActive && this.lineBegin) && (touchDot != this.lastDot))
                {
                    this.lastDot = touchDot;
                    this.currentLine.SetPosition(1, new Vector3(gesture.Selection.transform.position.x, gesture.Selection.transform.position.y, 10));
                    this.lineBegin = false;
                }
                if (touchDot.isActive && !this.lineBegin)
                {
                    AudioManager.Instance.soundController.PsTouch();
                    AudioManager.Instance.soundController.PsMvoices();
                    touchDot.ChangeAnim("On");
                    this.lineBegin = true;
                    this.listCurrentDots.Add(touchDot);
                    this.lastDot = touchDot;
                    this.currentLine = GameObject.Instantiate(this.linePrefab) as LineRenderer;
                    this.currentLine.transform.parent = this.linesParent;
                    this.currentLine.material = this.matLineBlue;
                    this.currentLine.startWidth = .6f;
                    this.currentLine.endWidth = .6f;
                    this.currentLine.SetPosition(0, new Vector3(gesture.Selection.transform.position.x, gesture.Selection.transform.position.y, 10));
                    this.currentLine.SetPosition(1, new Vector3(gesture.Selection.transform.position.x, gesture.Selection.transform.position.y, 10));
                }
                else
                {
                    // Over an inactive dot or lastDot itself, the segment end just follows the
                    // finger.
                    Vector2 newPos = Camera.main.ScreenToWorldPoint(gesture.Position);
                    this.currentLine.SetPosition(1, new Vector3(newPos.x, newPos.y, 10));
                }
            }
            else if (GameManager.Instance.gameRuning && (gesture.Selection == null) && (gesture.Phase == ContinuousGesturePhase.Updated) && (this.currentLine != null))
            {
                // Finger over empty space: only the Updated phase moves the end, and only once a
                // segment exists.
                Vector2 newPos = Camera.main.ScreenToWorldPoint(gesture.Position);
                this.currentLine.SetPosition(1, new Vector3(newPos.x, newPos.y, 10));
            }
            else if ((gesture.Phase == ContinuousGesturePhase.Ended) && (this.currentLine != null))
            {
                // Only the segment still hanging from the last dot is removed; segments already
                // pinned to dots stay in linesParent. If no segment was ever opened, releasing
                // does nothing.
                Destroy(this.currentLine.gameObject);
                this.CheckEndGame();
            }
        }
    }
    #endregion
    #region GAME LOGIC
    /// <summary>
    /// The forward pass compares target[i] with current[i]; the reverse pass compares target[i]
    /// with current read from the end. For a target of 1-5-9, drawing 9-5-1 passes the reverse
    /// check; an attempt of another length passes neither.
    /// </summary>
    private void CheckEndGame()
    {
        bool forwardCheck = true;
        bool reverseCheck = true;
        for (int i = 0; i < this.listTargetDots.Count; i++)
        {
            // The count test is evaluated first, so listCurrentDots is never indexed when the
            // lengths differ.
            if ((this.listCurrentDots.Count != this.listTargetDots.Count) || (this.listTargetDots[i] != this.listCurrentDots[i]))
            {
                forwardCheck = false;
            }
        }
        for (int i = 0; i < this.listTargetDots.Count; i++)
        {
            if ((this.listCurrentDots.Count != this.listTargetDots.Count) || (this.listTargetDots[i] != this.listCurrentDots[this.listCurrentDots.Count - i - 1]))
            {
                reverseCheck = false;
            }
        }
        if (forwardCheck || reverseCheck)
        {
            // Both results show after 0.5 seconds; the second time is passed on to the base
            // coroutine.
            StartCoroutine(this.WaitToShowWin(.5f, 2.5f, Structs.ResultGame.Success));
        }
        else
        {
            StartCoroutine(this.WaitToShowLose(.5f, 3, Structs.ResultGame.Lose));
        }
    }
    #endregion
    #region WIN/LOSE
    protected override IEnumerator WaitToShowWin(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Success)
    {
        // Yielding the base coroutine runs it to its end first, so the dots' Win animation and the
        // sounds come after it.
        yield return base.WaitToShowWin(timeWaitShow, timeWaitFinish, result);
        foreach (R7Dot dot in this.listCurrentDots)
        {
            dot.ChangeAnim("Win");
        }
        AudioManager.Instance.soundController.PsMinionWin();
        AudioManager.Instance.soundController.PsWinFeedback(0);
    }

    protected override IEnumerator WaitToShowLose(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Lose)
    {
        yield return base.WaitToShowLose(timeWaitShow, timeWaitFinish, result);
        // Every target dot is marked sad first, so the next loop plays Wrong only on touched dots
        // that are not in the target. For target 1-5-9 and attempt 1-5-6, dots 1, 5 and 9 play
        // Loose and dot 6 plays Wrong.
        foreach (R7Dot dot in this.listTargetDots)
        {
            dot.isSad = true;
            dot.ChangeAnim("Loose");
        }
        foreach (R7Dot dot in this.listCurrentDots)
        {
            if (!dot.isSad)
            {
                dot.ChangeAnim("Wrong");
            }
        }
        // Both line groups are cleared before the comparison is drawn: the target in blue at z 7
        // and the attempt in red at z 10.
        foreach (Transform t in this.linesParent)
        {
            Destroy(t.gameObject);
        }
        foreach (Transform t in this.linesPatternParent)
        {
            Destroy(t.gameObject);
        }
        this.DrawPattern(this.listTargetDots, this.matLineBlue, 7);
        this.DrawPattern(this.listCurrentDots, this.matLineRed, 10);
        AudioManager.Instance.soundController.PsMinionFail();
        AudioManager.Instance.soundController.PsWrong();
    }
    protected override void Lose()
    {
        // Starts the same loss display as a wrong pattern, with the same delays.
        StartCoroutine(this.WaitToShowLose(.5f, 3f, Structs.ResultGame.Lose));
    }
    #endregion
}
