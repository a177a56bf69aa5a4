/*
 * Runs a tap-to-find mini game whose panel reports the player's choice through FinishGame. A
 * correct choice starts the win sequence and a wrong one starts the lose sequence, except during
 * the first tutorial run, where a wrong choice only flashes the background red and the game goes
 * on. Both endings run the base coroutine first, then tween the background to colorFinish and show
 * the panel's result with sounds.
 */
using System.Collections;
using UnityEngine;

public class B2FindBit : MiniGameBase
{
    public Color colorFinish;

    private PanelB2FindBit panel;

    private void Start()
    {
        panel = panelBase.GetComponent<PanelB2FindBit>();
        // The panel gets this instance so it can call FinishGame back; panelBase must already hold
        // a PanelB2FindBit when Start runs.
        panel.Setup(difficultyLevel, this);
    }

    protected override IEnumerator WaitToShowWin(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Success)
    {
        yield return base.WaitToShowWin(timeWaitShow, timeWaitFinish, result);
        ShowColorFinish();
        panel.ShowWin();
        AudioManager.Instance.soundController.PsSoloMinionWin();
        AudioManager.Instance.soundController.PsWinFeedback(0f);
    }

    protected override IEnumerator WaitToShowLose(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Lose)
    {
        yield return base.WaitToShowLose(timeWaitShow, timeWaitFinish, result);
        ShowColorFinish();
        panel.ShowError();
        AudioManager.Instance.soundController.PsWrong();
    }

    /// <summary>
    /// Stops the game before the lose sequence, with a three-second finish wait.
    /// </summary>
    protected override void Lose()
    {
        GameManager.Instance.gameRuning = false;
        StartCoroutine(WaitToShowLose(0, 3, Structs.ResultGame.Lose));
    }

    private void ShowColorFinish()
    {
        // iTween calls UpdateBackground by its string name on each update for 0.4 seconds, so
        // renaming that method silently breaks the fade.
        iTween.ValueTo(gameObject, iTween.Hash(
                "from", mainColorBackground,
                "to", colorFinish,
                "time", 0.4f,
                "onupdate", "UpdateBackground"));
    }

    private void UpdateBackground(Color val)
    {
        EventsManager.CastChaneBackgroundColor(val);
    }

    /// <summary>
    /// Shows a 0.1-second red flash and then restores mainColorBackground without ending the game.
    /// </summary>
    private IEnumerator ChangeBackgroundError()
    {
        AudioManager.Instance.soundController.PsWrongTutorial();
        EventsManager.CastChaneBackgroundColor(new Color(1f, 0.4f, 0.4f));
        yield return new WaitForSeconds(0.1f);
        EventsManager.CastChaneBackgroundColor(mainColorBackground);
    }

    public void FinishGame(bool correct)
    {
        if (!correct)
        {
            // During the first tutorial run a mistake is forgiven.
            if (GameManager.Instance.tutorialDirector.isRunningFirst)
            {
                StartCoroutine(ChangeBackgroundError());
            }
            else
            {
                StartCoroutine(WaitToShowLose(0, 3f, Structs.ResultGame.Lose));
            }
        }
        else
        {
            StartCoroutine(WaitToShowWin(0, 3f, Structs.ResultGame.Success));
        }
    }
}
