/*
 * Runs the two-player variant of the grouping game, which plays no sounds of its own. Start sets
 * up the panel. The result reaches the base coroutines either as a plain success or failure, or as
 * a per-player win decided from the two remaining counts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class B3GroupBitsMulti : MiniGameBase
{
    private PanelB3GroupBitsMulti panel;

    void Start()
    {
        panel = panelBase.GetComponent<PanelB3GroupBitsMulti>();
        panel.Setup(this.difficultyLevel, this);
    }

    protected override IEnumerator WaitToShowWin(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Success)
    {
        yield return base.WaitToShowWin(timeWaitShow, timeWaitFinish, result);
    }

    protected override IEnumerator WaitToShowLose(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Lose)
    {
        yield return base.WaitToShowLose(timeWaitShow, timeWaitFinish, result);
    }

    protected override void Lose()
    {
        // Clears the shared running flag first, so drag handlers that check it ignore input during
        // the lose sequence.
        GameManager.Instance.gameRuning = false;
        StartCoroutine(WaitToShowLose(0.5f, 2f, Structs.ResultGame.Lose));
    }

    public void FinishGame(bool correct)
    {
        if (correct)
        {
            StartCoroutine(WaitToShowWin(0.5f, 2f, Structs.ResultGame.Success));
        }
        else
        {
            StartCoroutine(WaitToShowLose(0.5f, 2f, Structs.ResultGame.Lose));
        }
    }

    /// <summary>
    /// Player 1 wins only when amountP1 is down to zero; any other count, amountP2 included, gives
    /// the win to player 2.
    /// </summary>
    public void FinishGame(int amountP1, int amountP2)
    {
        if (amountP1 <= 0)
        {
            // Both player outcomes go through the win coroutine with no delay before showing,
            // unlike the 0.5 s used by the single-result overload.
            StartCoroutine(WaitToShowWin(0f, 2f, Structs.ResultGame.WinPlayer1));
        }
        else
        {
            StartCoroutine(WaitToShowWin(0f, 2f, Structs.ResultGame.WinPlayer2));
        }
    }
}
