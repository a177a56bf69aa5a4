/*
 * Controls the runner character across three lanes. Setup links the minigame, starts the looping
 * "Run" animation and marks the player as in the center lane. DoSlideLeft and DoSlideRight shift
 * the player one lane over 0.1 s, and isSliding blocks any new move until CompleteMove clears it.
 * A hit on an "Element" plays "HitLoose" and reports the loss to the minigame.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class L1Player : MonoBehaviour
{
    /// <summary>
    /// This is the lane width in local x. Center to Left shifts x by -3.5, and getting from Left to
    /// Right takes two moves totalling +7.
    /// </summary>
    private const float distanceMove = 3.5f;
    public SkeletonAnimation ske;
    public bool isSliding;
    public Position currentPosition;
    public L1Runner minigame;

    public enum Position
    {
        Left,
        Center,
        Right,
        None
    }

    void OnEndAnim(TrackEntry track)
    {
        Debug.Log("Finish Anim: " + track.animation.name);
        // Complete fires at the end of every loop of "Run" too. Those events are ignored, so the
        // handler stays subscribed until the one-shot animation ends.
        if (track.Animation.name != "Run")
        {
            // This pairs with the += in DoSlide; without it, each call would stack another
            // handler.
            ske.state.Complete -= OnEndAnim;

            isSliding = false;
            ske.state.SetAnimation(0, "Run", true);
        }
    }

    void DoSlide(string anim)
    {
        ske.state.SetAnimation(0, anim, false);
        ske.state.Complete += OnEndAnim;
    }

    void CompleteMove()
    {
        isSliding = false;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Element"))
        {
            ske.state.SetAnimation(0, "HitLoose", false);
            minigame.OnFinish();
        }
    }

    public void Setup(L1Runner minigame)
    {
        this.minigame = minigame;
        DoRun();
        isSliding = false;
        currentPosition = Position.Center;
    }

    public void DoRun()
    {
        ske.state.SetAnimation(0, "Run", true);
    }

    public void DoSlideLeft()
    {
        // A move is refused while one is still tweening or when the player is already in the left
        // lane. From Right the player goes only to Center.
        if (!isSliding && currentPosition != Position.Left)
        {
            isSliding = true;

            if (currentPosition == Position.Center)
            {
                currentPosition = Position.Left;
            }
            else if (currentPosition == Position.Right)
            {
                currentPosition = Position.Center;
            }
            // The target is computed from the current x, so a move started mid-tween would land
            // off-lane; the isSliding guard prevents that.
            iTween.MoveTo(gameObject, iTween.Hash(
                "x", transform.localPosition.x - distanceMove,
                "time", 0.1f,
                "islocal", true,
                "easetype", iTween.EaseType.linear,
                "oncomplete", "CompleteMove"));
        }
    }

    public void DoSlideRight()
    {
        // This mirrors DoSlideLeft: from Left the player goes only to Center.
        if (!isSliding && currentPosition != Position.Right)
        {
            isSliding = true;

            if (currentPosition == Position.Center)
            {
                currentPosition = Position.Right;
            }
            else if (currentPosition == Position.Left)
            {
                currentPosition = Position.Center;
            }
            iTween.MoveTo(gameObject, iTween.Hash(
                "x", transform.localPosition.x + distanceMove,
                "time", 0.1f,
                "islocal", true,
                "easetype", iTween.EaseType.linear,
                "oncomplete", "CompleteMove"));
        }
    }
}
