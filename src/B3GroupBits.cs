/*
 * Drives one round of sorting bits by color. Start passes the difficulty and this object to the
 * panel, which ends the round through FinishGame with a right or wrong result, while Lose handles
 * a loss that comes from the base game flow. Each outcome plays a sound and then starts the
 * matching base win or lose coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class B3GroupBits : MiniGameBase
{

    /// <summary>
    /// Member names are used as Spine skin names, and B3Minion picks a random skin from the first
    /// numColors members, so their order decides which colors appear.
    /// </summary>
    public enum Skins
    {
        Blue,
        Green,
        Red,
        Yellow
    }

    private PanelB3GroupBits panel;

    void Start()
    {
        panel = panelBase.GetComponent<PanelB3GroupBits>();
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
        GameManager.Instance.gameRuning = false;
        AudioManager.Instance.soundController.PsWrong();
        StartCoroutine(WaitToShowLose(0.5f, 2f, Structs.ResultGame.Lose));
    }

    public void FinishGame(bool correct)
    {
        if (correct)
        {
            AudioManager.Instance.soundController.PsWinVoice(true);
            AudioManager.Instance.soundController.PsWinFeedback(0f);
            StartCoroutine(WaitToShowWin(0.5f, 2f, Structs.ResultGame.Success));
        }
        else
        {
            AudioManager.Instance.soundController.PsWrong();
            StartCoroutine(WaitToShowLose(0.5f, 2f, Structs.ResultGame.Lose));
        }
    }
}
