/*
 * Makes one draggable colored minion for the single-player grouping game. Trigger callbacks track
 * which B3Zone the minion overlaps, and drag callbacks move it with the pointer. Released over a
 * zone, it is judged against its skin, parented to the zone, kept inside it and reported to the
 * panel through CheckFinish; released elsewhere, it tweens back to where the drag began. Setup
 * must run first, because it supplies the panel, the UI root used to scale drags and the random
 * skin.
 */
using UnityEngine;

public class B3Minion : MonoBehaviour
{
    private int idAnim;
    protected UIRoot mRoot;
    private Vector3 lastPos;
    /// <summary>
    /// Last zone entered; it is cleared only when that same zone is left, so with overlapping zones
    /// the newest one counts.
    /// </summary>
    private B3Zone currentZone;
    private PanelB3GroupBits panel;
    public Spine.Unity.SkeletonAnimation ske;
    public Rigidbody body;
    public B3GroupBits.Skins skin;
    public bool isCorrect;
    public bool isMoved;
    public BoxCollider triggerCollider;

    /// <summary>
    /// Animation names carry the per-minion variant suffix, so "Win" with idAnim 3 plays "Win3".
    /// </summary>
    private void ChangeAnim(string anim, bool loop)
    {
        ske.state.SetAnimation(0, anim + idAnim, loop);
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Element"))
        {

            currentZone = col.gameObject.GetComponent<B3Zone>();
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("Element") && currentZone != null)
        {
            if (currentZone.gameObject == col.gameObject)
            {
                currentZone = null;
            }
        }
    }

    private void OnDragStart()
    {
        if (GameManager.Instance.gameRuning)
        {
            ske.state.SetAnimation(0, "GrabL", true);
            lastPos = transform.localPosition;
            // Stops a return tween still running from an earlier miss, which is named after this
            // object, so it cannot pull the minion away from the pointer.
            iTween.StopByName(this.name);
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -1f);
            AudioManager.Instance.soundController.PsTouch();
        }
    }

    private void OnDrag(Vector2 delta)
    {
        if (GameManager.Instance.gameRuning)
        {
            transform.localPosition += transform.InverseTransformDirection((Vector3)delta * mRoot.pixelSizeAdjustment);
        }
    }

    private void OnDragEnd()
    {
        if (GameManager.Instance.gameRuning)
        {
            if (currentZone != null)
            {
                if (currentZone.color == skin)
                {
                    isCorrect = true;
                    ChangeAnim("Win", true);
                    AudioManager.Instance.soundController.PsMvoices();
                }
                else
                {
                    ChangeAnim("Loose", false);
                    isCorrect = false;
                }

                // Each placed minion takes the panel's current depthMinion and then increments it,
                // so later drops get a different z.
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, panel.depthMinion);
                transform.parent = currentZone.transform;
                CenterZone();
                panel.depthMinion += 1;
                // Disabling the trigger ends zone tracking once the minion is placed.
                triggerCollider.enabled = false;
                isMoved = true;
                panel.CheckFinish();
            }
            else
            {
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0f);
                ChangeAnim("Idle", true);
                iTween.MoveTo(gameObject, iTween.Hash("position", lastPos, "islocal", true, "time", 1f, "easetype", iTween.EaseType.easeOutBack, "name", base.name));
            }
        }
    }

    void CenterZone()
    {
        Vector3 newPos = transform.localPosition;
        // Clamps the position, which is relative to the zone after reparenting, into x -466..466
        // and y -177..177; for example, (500, -200) tweens to (466, -177) and z is kept.
        if (transform.localPosition.x < -466)
        {
            newPos = new Vector3(-466, newPos.y, newPos.z);
        }
        else if (transform.localPosition.x > 466)
        {
            newPos = new Vector3(466, newPos.y, newPos.z);
        }

        if (transform.localPosition.y > 177)
        {
            newPos = new Vector3(newPos.x, 177, newPos.z);
        }
        else if (transform.localPosition.y < -177)
        {
            newPos = new Vector3(newPos.x, -177, newPos.z);
        }
        iTween.MoveTo(gameObject, iTween.Hash("position", newPos, "islocal", true, "time", 0.5f));
    }

    public void Setup(int numColors, PanelB3GroupBits panel)
    {
        this.panel = panel;
        mRoot = NGUITools.FindInParents<UIRoot>(transform.parent);
        body.isKinematic = true;
        isCorrect = false;
        isMoved = false;
        idAnim = Random.Range(0, 6);
        ChangeAnim("Idle", true);
        skin = (B3GroupBits.Skins)Random.Range(0, numColors);
        ske.skeleton.SetSkin(skin.ToString());
    }

    public void DoLoose()
    {
        AudioManager.Instance.soundController.PsWrong();
        ChangeAnim("Loose", false);
    }

}
