/*
 * Runs the lane-dodging minigame: it loads a row pattern for the difficulty level, spawns boxes
 * row by row and reports a win or a loss through MiniGameBase. Setup loads the pattern, prepares
 * the player and starts ShowBoxes. ShowBoxes waits for gameRuning, then every 0.6 s takes the
 * first row from listBoxes and instantiates one box per occupied lane. Swipes move the player
 * while the round runs. A hit ends in a loss through OnFinish, and a win needs the pattern to run
 * out with the game still running after the last boxes' travel time. Both result coroutines freeze
 * the floor animation at their end.
 */
using FingerGestures;
using Spine;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class L1Runner : MiniGameBase
{
    [Header("PLAYERS")]
    public L1Player player;
    public L1Box boxPrefab;
    public SkeletonAnimation skeFloor;

    [Header("POSITIONS")]
    public Transform posInitLeft;
    public Transform posInitCenter;
    public Transform posInitRight;
    public Transform posEndLeft;
    public Transform posEndCenter;
    public Transform posEndRight;

    /// <summary>
    /// Holds one row of the pattern. hasBox is true when any lane flag is set, which lets an empty
    /// row skip spawning while still using its time slot.
    /// </summary>
    public struct BoxLine
    {
        public bool hasBox;
        public bool hasBoxLeft;
        public bool hasBoxCenter;
        public bool hasBoxRight;
    }
    PanelL1Runner panel;
    List<BoxLine> listBoxes;
    List<L1Box> listCurrentBoxes;

    void Start()
    {
        panel = panelBase.GetComponent<PanelL1Runner>();
        Setup();
    }

    void Setup()
    {
        // Only levels 1 to 5 load a pattern.
        switch (difficultyLevel)
        {
            case 1:
                // Random.Range with ints excludes the upper bound, so each level loads its file _1.
                LoadFileBoxes("L1Dif1_" + Random.Range(1, 2));
                break;
            case 2:
                LoadFileBoxes("L1Dif2_" + Random.Range(1, 2));
                break;
            case 3:
                LoadFileBoxes("L1Dif3_" + Random.Range(1, 2));
                break;
            case 4:
                LoadFileBoxes("L1Dif4_" + Random.Range(1, 2));
                break;
            case 5:
                LoadFileBoxes("L1Dif5_" + Random.Range(1, 2));
                break;
        }

        player.Setup(this);

        StartCoroutine(ShowBoxes());
    }

    IEnumerator ShowBoxes()
    {
        while (!GameManager.Instance.gameRuning)
        {
            yield return null;
        }

        // The sorting order drops by one for each box spawned, so earlier boxes draw in front of
        // later ones; a first row with left and right boxes gives them 50 and 49.
        var layerBox = 50;
        listCurrentBoxes = new List<L1Box>();
        // The end of the round stops the spawning for good; a pause only holds the wait, as time
        // stands still.
        while (listBoxes.Count > 0 && GameManager.Instance.gameRuning)
        {
            if (listBoxes[0].hasBox)
            {
                var box = new L1Box();
                if (listBoxes[0].hasBoxLeft)
                {
                    // Boxes are parented under the player's parent with worldPositionStays false,
                    // so their local position and scale are in the same space as the player's.
                    box = Instantiate(boxPrefab, player.transform.parent, false);
                    box.Setup(L1Player.Position.Left, posInitLeft, posEndLeft, layerBox);
                    layerBox--;
                }
                if (listBoxes[0].hasBoxCenter)
                {
                    box = Instantiate(boxPrefab, player.transform.parent, false);
                    box.Setup(L1Player.Position.Center, posInitCenter, posEndCenter, layerBox);
                    layerBox--;
                }
                if (listBoxes[0].hasBoxRight)
                {
                    box = Instantiate(boxPrefab, player.transform.parent, false);
                    box.Setup(L1Player.Position.Right, posInitRight, posEndRight, layerBox);
                    layerBox--;
                }
                listCurrentBoxes.Add(box);
            }
            listBoxes.RemoveAt(0);
            // An empty row still costs this wait, so it becomes a gap between waves.
            yield return new WaitForSeconds(0.6f);
        }
        // The round is won once the last row's boxes have run past the player without a hit.
        if (listBoxes.Count == 0)
        {
            yield return new WaitForSeconds(boxPrefab.timeToComplete);
            // This is checked again because a hit during the wait ends the round, and a win must
            // not follow that loss.
            if (GameManager.Instance.gameRuning)
                StartCoroutine(WaitToShowWin(0.5f, 1.5f));
        }
    }

    void LoadFileBoxes(string filename)
    {
        var lines = UtilsIXROVEL.GetLinesFromFile(filename);
        listBoxes = new List<BoxLine>();
        for (int i = 0; i < lines.Length; i++)
        {
            var infoLine = lines[i].Split(new string[] { "#" }, System.StringSplitOptions.None);
            BoxLine boxLine;
            // Each line has '#'-separated fields for left, center and right, and any value other
            // than "0" means a box there; "1#0#2" sets left and right.
            boxLine.hasBoxLeft = infoLine[0] != "0";
            boxLine.hasBoxCenter = infoLine[1] != "0";
            boxLine.hasBoxRight = infoLine[2] != "0";
            boxLine.hasBox = boxLine.hasBoxLeft || boxLine.hasBoxCenter || boxLine.hasBoxRight;
            listBoxes.Add(boxLine);
        }
    }

    void OnSwipe(SwipeGesture gesture)
    {
        Debug.Log("SLIDE " + gesture.Direction);
        // Swipes are ignored outside a running round and during a lane change. The slide sound
        // still plays when the player is at an edge lane and does not move.
        if (GameManager.Instance.gameRuning && !player.isSliding)
        {
            AudioManager.Instance.soundController.PsSlide();
            if (gesture.Direction == SwipeDirection.Left)
            {
                player.DoSlideLeft();
            }
            else if (gesture.Direction == SwipeDirection.Right)
            {
                player.DoSlideRight();
            }
        }
    }

    protected override IEnumerator WaitToShowWin(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Success)
    {
        yield return base.WaitToShowWin(timeWaitShow, timeWaitFinish, result);
        // Setting TimeScale to 0 freezes the floor's Spine animation once the base result sequence
        // has finished.
        skeFloor.state.TimeScale = 0;
    }

    protected override IEnumerator WaitToShowLose(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Lose)
    {
        // The wrong-answer sound plays at once, before the base delays.
        AudioManager.Instance.soundController.PsWrong();

        yield return base.WaitToShowLose(timeWaitShow, timeWaitFinish, result);
        skeFloor.state.TimeScale = 0;
    }

    protected override void Lose()
    {
        // This uses the 0.5 s and 1.5 s delays, while OnFinish passes 0 s and 1 s.
        StartCoroutine(WaitToShowLose(0.5f, 1.5f));
    }

    //_____ RESULT METHODS ______

    public void OnFinish()
    {
        // L1Player calls this when it hits an "Element".
        StartCoroutine(WaitToShowLose(0f, 1f));
    }
}
