/*
 * Runs a dialling minigame. Ten R8Button keys get digits in a layout set by the difficulty level,
 * and a row of three to five R8Target digits is drawn at random. Each key release calls
 * OnClickButton, which checks the digit against the next target. The first wrong digit loses at
 * once, and matching every target wins. Start builds the keys and the targets through InitButtons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class R8Call : MiniGameBase
{
    [Header("SPECIFIC FIELDS")]
    public GameObject scene;
    /// <summary>
    /// Needs at least ten entries. Index 9 is the key that shows 0 in the normal and reversed
    /// layouts.
    /// </summary>
    public List<R8Button> listNumberButtons;
    public R8Target targetPrefab;
    public UIGrid gridTargets;
    private PanelR8Call panel;
    /// <summary>
    /// Index into listTargets of the next digit to press.
    /// </summary>
    private int currentTarget;
    private List<R8Target> listTargets;
    #region INIT
    private void Start()
    {
        this.panel = this.panelBase.GetComponent<PanelR8Call>();
        this.InitButtons();
    }

    /// <summary>
    /// Hides the whole scene while paused and shows it again on resume.
    /// </summary>
    protected override void OnPause(bool b)
    {
        this.scene.SetActive(!b);
    }

    /// <summary>
    /// Level 1 uses normal keys and 3 targets; level 2 uses reversed keys and 3; level 3 uses
    /// normal or reversed keys with even odds and 4; level 4 uses shuffled keys and 4; level 5 uses
    /// shuffled keys and 5. Any other level leaves the keys and listTargets unset.
    /// </summary>
    private void InitButtons()
    {
        switch (this.difficultyLevel)
        {
            case 1:
                this.InitNormal();
                this.InitTarget(3);
                break;
            case 2:
                this.InitReverse();
                this.InitTarget(3);
                break;
            case 3:
                if (UnityEngine.Random.Range(0, 100) >= 50)
                {
                    this.InitNormal();
                }
                else
                {
                    this.InitReverse();
                }
                this.InitTarget(4);
                break;
            case 4:
                this.InitRandom();
                this.InitTarget(4);
                break;
            case 5:
                this.InitRandom();
                this.InitTarget(5);
                break;
        }
    }

    private void InitNormal()
    {
        for (int i = 1; i <= 9; i++)
        {
            this.listNumberButtons[i - 1].Setup(this, i.ToString());
        }
        this.listNumberButtons[9].Setup(this, "0");
    }

    /// <summary>
    /// Keys 0 to 8 show 9 down to 1, so key 0 shows 9 and key 8 shows 1.
    /// </summary>
    private void InitReverse()
    {
        int matrix = 9;
        for (int i = 1; i <= 9; i++)
        {
            this.listNumberButtons[i - 1].Setup(this, matrix.ToString());
            matrix--;
        }
        this.listNumberButtons[9].Setup(this, "0");
    }

    /// <summary>
    /// Draws digits without replacement, so each of 0 to 9 lands on exactly one key.
    /// </summary>
    private void InitRandom()
    {
        List<string> list = new List<string>();
        for (int i = 0; i < 10; i++)
        {
            list.Add(i.ToString());
        }
        int matrix = 0;
        while (list.Count > 0)
        {
            int num = UnityEngine.Random.Range(0, list.Count);
            this.listNumberButtons[matrix].Setup(this, list[num]);
            matrix++;
            list.RemoveAt(num);
        }
    }

    /// <summary>
    /// Target digits are drawn independently from 0 to 9 and may repeat.
    /// </summary>
    private void InitTarget(int amount)
    {
        this.currentTarget = 0;
        this.listTargets = new List<R8Target>();
        for (int i = 1; i <= amount; i++)
        {
            R8Target newTarget = GameObject.Instantiate(this.targetPrefab) as R8Target;
            newTarget.transform.parent = this.gridTargets.transform;
            if (amount == 3)
            {
                newTarget.transform.localScale = Vector3.one;
            }
            else if (amount == 4)
            {
                newTarget.transform.localScale = Vector3.one * .9f;
            }
            else if (amount == 5)
            {
                newTarget.transform.localScale = Vector3.one * .8f;
            }
            int rnd = UnityEngine.Random.Range(0, 10);
            newTarget.Setup(rnd.ToString());
            this.listTargets.Add(newTarget);
        }
        // Cell widths of 3, 2.6 and 2.19 for 3, 4 and 5 targets give rows of about 9, 10.4 and
        // 10.95 units, used together with the smaller scales set above.
        if (amount == 3)
        {
            this.gridTargets.cellWidth = 3f;
            this.gridTargets.transform.localPosition = new Vector3(0f, 5f, 0f);
        }
        else if (amount == 4)
        {
            this.gridTargets.cellWidth = 2.6f;
            this.gridTargets.transform.localPosition = new Vector3(0f, 5.08f, 0f);
        }
        else if (amount == 5)
        {
            this.gridTargets.cellWidth = 2.19f;
            this.gridTargets.transform.localPosition = new Vector3(0f, 5.24f, 0f);
        }
        // Tells the grid to lay out the new children.
        this.gridTargets.repositionNow = true;
    }
    #endregion
    #region WIN/LOSE
    protected override IEnumerator WaitToShowWin(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Success)
    {
        // Once the base coroutine ends, every target plays its win animation.
        yield return base.WaitToShowWin(timeWaitShow, timeWaitFinish, result);
        foreach (R8Target t in this.listTargets)
        {
            t.OnWin();
        }
        AudioManager.Instance.soundController.PsWinVoice(true);
    }

    protected override IEnumerator WaitToShowLose(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Lose)
    {
        yield return base.WaitToShowLose(timeWaitShow, timeWaitFinish, result);
        foreach (R8Target t in this.listTargets)
        {
            t.OnLose();
        }
        AudioManager.Instance.soundController.PsWrong();
    }
    protected override void Lose()
    {
        StartCoroutine(this.WaitToShowLose(.5f, 3f));
    }
    #endregion
    /// <summary>
    /// Called by R8Button on release. For targets 4-0-7, pressing 4, 0 and 7 advances currentTarget
    /// to 3 and wins; pressing 4 then 1 marks the second target red and loses.
    /// </summary>
    public void OnClickButton(string number)
    {
        if (GameManager.Instance.gameRuning)
        {
            AudioManager.Instance.soundController.PsTouch();
            if (number == this.listTargets[this.currentTarget].number)
            {
                this.listTargets[this.currentTarget].NumberChecked(true);
                this.currentTarget++;
                if (currentTarget == this.listTargets.Count)
                {
                    StartCoroutine(this.WaitToShowWin(.5f, 3f));
                }
            }
            else
            {
                this.listTargets[this.currentTarget].NumberChecked(false);
                StartCoroutine(this.WaitToShowLose(.5f, 3f));
            }
        }
    }
}
