/*
 * Tracks a physics target through two public flags that B1PushBitsMulti polls. isActive is cleared
 * when the target leaves the floor or goes out of view. isMoving is set by any non-floor contact
 * and cleared once planar speed drops to 0.5 or the target turns inactive. The state field reuses
 * B1Ball.State only to switch the Hit animation back to Idle.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class B1Target : MonoBehaviour
{
    public bool isMoving;
    public Rigidbody body;
    public float mag;
    public SkeletonAnimation ske;
    public Collider col;
    public bool isActive = true;
    public B1Ball.State state;
    private B1PushBitsMulti minigame;

    private void OnComplete(TrackEntry track)
    {
        if (state == B1Ball.State.Hit)
        {
            ChangeAnim("Idle", true);
            state = B1Ball.State.Idle;
        }
    }

    void ChangeAnim(string anim, bool loop)
    {
        ske.state.SetAnimation(0, anim, loop);
    }

    void OnCollisionExit(Collision col)
    {
        if (col.gameObject.CompareTag("B1Floor"))
        {
            Debug.Log("EXIT");
            isActive = false;
        }
    }

    void Update()
    {
        //Comprobar si no se ve.
        if (!GetComponent<Renderer>().isVisible && isActive)
        {
            isActive = false;
        }

        mag = ((Vector2)body.velocity).magnitude;

        if (isMoving)
        {
            if (mag <= 0.5f || !isActive)
            {
                isMoving = false;
            }
        }
    }

    /// <summary>
    /// Any non-floor contact, such as the ball or another target, reactivates the target and marks
    /// it moving. A knocked target therefore holds off the lose decision until it settles.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        if (!col.gameObject.CompareTag("B1Floor"))
        {
            isMoving = true;
            isActive = true;
        } 

        if(col.gameObject.CompareTag("B1Ball"))
        {
            ChangeAnim("Hit",false);
            state = B1Ball.State.Hit;
        }
    }


    public void Setup(B1PushBitsMulti minigame)
    {
        this.minigame = minigame;
        Setup();
    }
    public void Setup()
    {
        ske.state.Complete += OnComplete;
        isActive = true;
        isMoving = false;
        state = B1Ball.State.Idle;
    }
    /// <summary>
    /// Disabling the collider at once stops contacts during the 0.2 s shrink before the object is
    /// destroyed.
    /// </summary>
    public void DoDestroy()
    {
        col.enabled = false;
        state = B1Ball.State.Destroy;
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.2f, "easetype", iTween.EaseType.easeInBack));
        Destroy(gameObject, 0.2f);

    }
    public void DoStop()
    {
        body.isKinematic = true; 

    } 
}
