/*
 * A target digit in the dial row. Setup freezes the digit's animation on the Target skin, and
 * NumberChecked reinitialises the skeleton on the Button skin and shows the result. OnWin or
 * OnLose then loop the digit's W or L animation, such as 7W.
 */
using UnityEngine;
using Spine.Unity;

public class R8Target : MonoBehaviour
{
    public SkeletonAnimation ske;
    [HideInInspector]
    public string number;

    #region INIT
    public void Setup(string num)
    {
        this.number = num;
        this.ske.initialSkinName = "Target";
        this.ske.AnimationName = num;
        // A time scale of 0 holds the first pose.
        this.ske.timeScale = 0;
    }

    public void NumberChecked(bool correct)
    {
        this.ske.initialSkinName = "Button";
        this.ske.timeScale = 1;
        this.ske.Initialize(true);
        if (correct)
        {
            iTween.ShakeScale(this.ske.gameObject, Vector3.one * .1f, .2f);
        }
        else
        {
            this.ske.skeleton.SetColor(Color.red);
        }
    }
    #endregion
    #region WIN/LOSE
    public void OnWin()
    {
        this.ske.state.SetAnimation(0, number + "W", true);
        this.ske.timeScale = 1;
    }

    public void OnLose()
    {
        this.ske.state.SetAnimation(0, number + "L", true);
        this.ske.timeScale = 1;
    }
    #endregion
}
