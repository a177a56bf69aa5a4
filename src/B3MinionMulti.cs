/*
 * Makes one single-use minion for the two-player grouping game. Setup assigns the panel and skin
 * and plays a pop-in scale punch. Starting a drag registers the minion with the panel through
 * AddExternalPos. Releasing it judges the zone underneath and reports only a color match through
 * CheckMinion; the minion then shrinks and is destroyed whether it matched, mismatched or landed
 * outside any zone.
 */
using UnityEngine;

public class B3MinionMulti : MonoBehaviour
{
    private int idAnim;
    protected UIRoot mRoot;
    private B3Zone currentZone;
    private PanelB3GroupBitsMulti panel;
    public Spine.Unity.SkeletonAnimation ske;
    public B3GroupBits.Skins skin;
    public bool isMoved;
    public BoxCollider triggerCollider;

    private void ChangeAnim(string anim, bool loop)
    {
        ske.state.SetAnimation(0, anim + idAnim, loop);
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Element"))
        {
            // Records the last entered zone tagged Element.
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
            // Marks the minion as held so that DoHide leaves it alone while it is being dragged.
            isMoved = true;
            panel.AddExternalPos(this);
            ske.state.SetAnimation(0, "GrabL", true);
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
                    ChangeAnim("Win", true);
                    // Called only on a match, so both arguments are equal here.
                    panel.CheckMinion(skin, currentZone.color);
                    AudioManager.Instance.soundController.PsMvoices();
                }
                else
                {
                    ChangeAnim("Loose", false);
                }
            }
            // Clearing isMoved must come before DoHide, which does nothing while the flag is set.
            isMoved = false;
            DoHide();
            triggerCollider.enabled = false;
        }
    }

    public void Setup(PanelB3GroupBitsMulti panel, B3GroupBits.Skins skin)
    {
        this.panel = panel;
        mRoot = NGUITools.FindInParents<UIRoot>(transform.parent);
        isMoved = false;
        idAnim = Random.Range(0, 6);
        ChangeAnim("Idle", true);
        this.skin = skin;
        ske.skeleton.SetSkin(skin.ToString());
        iTween.PunchScale(this.gameObject, iTween.Hash("amount", Vector3.one*0.5f, "time", 0.8f));
        // Red minions are flipped vertically through a negative y scale.
        if(skin == B3GroupBits.Skins.Red)
        {
            transform.localScale = new Vector3(1f, -1f, 1f);
        }
    }

    public void DoHide()
    {
        if (!isMoved)
        {
            iTween.ScaleTo(this.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.2f, "easetype", iTween.EaseType.easeInBack));
            // Destroy is delayed by the 0.2 s of the shrink tween, so the object is removed as the
            // tween ends.
            Destroy(this.gameObject, 0.2f);
        }
    }

    public void DoWin()
    {
        ChangeAnim("Win", false);
    }

    public void DoLoose()
    {
        ChangeAnim("Loose", false);
    }

}
