/*
 * Number key of the dialling minigame. Setup gives it a digit, shown by playing the animation
 * named after that digit, and a release on the key sends the digit to R8Call.OnClickButton.
 */
using UnityEngine;
using Spine.Unity;

public class R8Button : MonoBehaviour
{
    public SkeletonAnimation ske;
    private R8Call director;
    private string number;

    #region INIT
    public void Setup(R8Call director, string num)
    {
        this.director = director;
        this.ske.state.SetAnimation(0, num, true);
        this.number = num;
    }

    private void ClearColor()
    {
        this.ske.skeleton.SetColor(Color.white);
    }
    #endregion
    #region GESTURES
    /// <summary>
    /// Press feedback: the key shrinks to 0.9 over 0.2 seconds and tints light blue. Input is
    /// ignored until the game runs, and also when the touch selected another object.
    /// </summary>
    void OnFingerDown(FingerDownEvent e)
    {
        if (GameManager.Instance.gameRuning)
        {
            if ((e.Selection != null) && (e.Selection == this.gameObject))
            {
                iTween.ScaleTo(this.gameObject, iTween.Hash("scale", Vector3.one * .9f, "time", .2f));
                Color newColor;
                ColorUtility.TryParseHtmlString("#B2E9FFFF", out newColor);
                this.ske.skeleton.SetColor(newColor);
                AudioManager.Instance.soundController.PsMvoices();
            }
        }
    }

    /// <summary>
    /// A release on this key restores its scale and colour, then reports the digit; releasing
    /// elsewhere reports nothing.
    /// </summary>
    void OnFingerUp(FingerUpEvent e)
    {
        if (GameManager.Instance.gameRuning)
        {
            if ((e.Selection != null) && (e.Selection == this.gameObject))
            {
                iTween.ScaleTo(this.gameObject, iTween.Hash("scale", Vector3.one * 1, "time", .2f));
                this.ClearColor();
                this.director.OnClickButton(this.number);
            }
        }
    }
    #endregion
}
