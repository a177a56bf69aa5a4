/*
 * Drives a heart Spine animation. Setup loops "Idle" plus idAnim (for example "Idle2") or "Empty".
 * LostLife and GainLife play one-shot "Fall" or "Life" and update hasHeart. When their flag is
 * false and a heart is present, they play a "Look" variant instead. OnEndAnim unsubscribes itself
 * when the animation completes.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class UIHeart : MonoBehaviour
{
    public SkeletonAnimation heart;

    private bool hasHeart;

    private int idAnim;

    private void Start()
    {
    }

    private void OnEndAnim(TrackEntry track)
    {
        // Removes the handler added by LostLife or GainLife, so each one-shot animation leaves no
        // lingering subscription.
        this.heart.state.Complete -= this.OnEndAnim;
    }

    public void Setup(bool hasHeart, int idAnim)
    {
        this.hasHeart = hasHeart;
        this.idAnim = idAnim;
        if (hasHeart)
        {
            this.heart.state.SetAnimation(0, "Idle" + idAnim, true);
        }
        else
        {
            this.heart.state.SetAnimation(0, "Empty", true);
        }
    }

    public void LostLife(bool isLose)
    {
        this.heart.state.Complete += this.OnEndAnim;
        if (isLose)
        {
            this.heart.state.SetAnimation(0, "Fall", false);
            this.hasHeart = false;
        }
        else if (this.hasHeart)
        {
            this.heart.state.SetAnimation(0, "FallLook", false);
        }
    }

    public void GainLife(bool isGain)
    {
        this.heart.state.Complete += this.OnEndAnim;
        if (isGain)
        {
            this.heart.state.SetAnimation(0, "Life", false);
            this.hasHeart = true;
        }
        else if (this.hasHeart)
        {
            this.heart.state.SetAnimation(0, "LifeLook", false);
        }
    }
}
