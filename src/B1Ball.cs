/*
 * Drives one thrown ball through a state field that B1PushBitsMulti also reads, so swipes are
 * accepted only while the ball is Idle or New. Move launches the ball and sets Rolling. Several
 * events end in DoDestroy, which acts only once: the ball stopping, leaving view, hitting a target
 * while a minigame is attached, or reaching the current player's goal. Outside single mode,
 * DoDestroy also has the minigame spawn the next ball and targets.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class B1Ball : MonoBehaviour
{
    public Rigidbody body;
    public SkeletonAnimation ske;
    public float maxVelocity=3000;
    public Collider col;

    private Vector2 lastVelocity;
    /// <summary>
    /// Latches at the first physics step where speed drops, and only Setup clears it. Right after
    /// Move the body may still read zero speed, and this flag keeps the stop check in FixedUpdate
    /// from firing at that moment.
    /// </summary>
    private bool lowVelocity;
    private B1PushBitsMulti minigame;
    public State state;

    /// <summary>
    /// Spine raises Complete at the end of every cycle, looping ones included. So a ball in New
    /// becomes Idle after its first Idle cycle, and Hit returns to the rolling animation and state.
    /// </summary>
    private void OnComplete(TrackEntry track)
    {
        if (state == State.New)
        {
            ChangeAnim("Idle", true);
            state = State.Idle;
        }
        else if (state == State.Win)
        {
            ChangeAnim("Win", true);
        }
        else if (state == State.Lose)
        {
            ChangeAnim("Loose", true);
        }
        else if (state == State.Hit)
        {
            ChangeAnim("Throw", true);
            state = State.Rolling;
        }
    }

    void FixedUpdate()
    {
        Vector2 thisVelocity = (Vector2)body.velocity;
        if (state== State.Rolling && lowVelocity && thisVelocity.magnitude<0.5f)
        {
            DoDestroy();
        }

        if (!lowVelocity && lastVelocity.magnitude > thisVelocity.magnitude)
        {
            lowVelocity = true;
        }
        lastVelocity = thisVelocity;

        //Comprobar si no se ve.
        if (!GetComponent<Renderer>().isVisible)
        {
            DoDestroy();
        }
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.CompareTag("B1Target"))
        {
            ChangeAnim("Hit", false);
            state = State.Hit;
            AudioManager.Instance.soundController.PsHitBall();
            if (minigame != null)
            {
                this.col.enabled = false;
                DoDestroy();
            }
        }
    }

    /// <summary>
    /// DoDestroy runs before BallDestiny, but the ball it spawns reads isP1Turn only after 0.3 s.
    /// By then BallDestiny has flipped the turn, so the new ball appears at the next player's
    /// start.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (GameManager.Instance.modeGame != Structs.ModeGame.Single)
        {
            if (minigame.isP1Turn && col.gameObject.CompareTag("B1DestinyP1"))
            {
                DoDestroy();
                minigame.BallDestiny();
            }
            else if (!minigame.isP1Turn && col.gameObject.CompareTag("B1DestinyP2"))
            {
                DoDestroy();
                minigame.BallDestiny();
            }
        }
    }

    void ChangeAnim(string anim, bool loop)
    {
        ske.state.SetAnimation(0, anim, loop);
    }
    public void Setup(State state)
    {
        ChangeAnim("Idle", true);
        ske.state.Complete += OnComplete;

        this.state = state;

        lastVelocity = Vector2.zero;
        lowVelocity = false;
    }

    public void Setup(State state, B1PushBitsMulti minigame)
    {
        this.minigame = minigame;
        Setup(state);
    }
    /// <summary>
    /// Example: a swipe velocity of 5000 is clamped to 3000, giving an impulse of 3000 × 0.02 = 60
    /// along dir, which the caller passes already normalized.
    /// </summary>
    public void Move(Vector2 dir,float velocity)
    {
        if (velocity > maxVelocity)
        {
            velocity = maxVelocity;
        }

        col.enabled = true;

        body.isKinematic = false;
        body.AddForce((Vector3)dir*velocity * 0.02f, ForceMode.Impulse);
        ChangeAnim("Throw", true);
        state = State.Rolling;
        AudioManager.Instance.soundController.PsSlide();
        AudioManager.Instance.soundController.PsMvoices();
    }

    public void DoDestroy()
    {
        if (state == State.Destroy)
        {
            return;
        }

        body.drag = 15;
        state = State.Destroy;
        iTween.ScaleTo(gameObject, iTween.Hash("scale",Vector3.zero,"time",0.5f,"easetype",iTween.EaseType.easeInBack));
        Destroy(gameObject,0.5f);

        if (GameManager.Instance.modeGame != Structs.ModeGame.Single)
        {
            // These coroutines run on this ball, and Unity stops them when its object is
            // destroyed. Their 0.3 s delay is shorter than the 0.5 s Destroy delay, so they finish
            // first.
            StartCoroutine(minigame.CreateBall(0.3f));
            StartCoroutine(minigame.CreateAllTargets(0.3f, false));
        }
    }

    public void DoStop()
    {
        body.isKinematic = true;

    }

    public void ShowWin()
    {
        ChangeAnim("Win", false);
        state = State.Idle;
    }

    public void ShowLose()
    {
        ChangeAnim("Loose", false);
        state = State.Idle;
    }

    public enum State
    {
        New,
        Idle,
        Rolling,
        Hit,
        Destroy,
        Win,
        Lose
    }
}
