/*
 * Controls a colored ball that is dragged onto a drop area and then falls through a labyrinth
 * under 2D physics. Setup fixes the start position, the color and the owning B4BitHole. A drop
 * over an area moves the ball to that area's layer, makes its body dynamic and tells the game
 * through CheckAllPlaced. The ball stops either in a hole, playing the lose animation if its color
 * differs from the area's target color, or on hitting another ball, which also plays the lose
 * animation; both stops call CheckFinish.
 */
using UnityEngine;
using DG.Tweening;

public class B4Ball : MonoBehaviour
{
    public enum TypeColor
    {
        Blue,
        Red,
        Green,
        Yellow,
        /// <summary>
        /// Setup casts an int straight to this enum, so 0..3 map to Blue, Red, Green and Yellow in
        /// that order.
        /// </summary>
        None=-1
    }
    
    private B4BitHole minigame;
    public bool isInitArea;
    public bool isInLab;
    public bool isFinished;
    public B4DropArea currentArea;
    private Vector3 initPos;
    public TypeColor typeColor;
    public Spine.Unity.SkeletonAnimation ske;
    public Rigidbody2D body;

    private void OnTriggerEnter2D(Collider2D col)
    {
        Debug.Log(col.gameObject.name);
        // A hole counts only after the ball was dropped into a labyrinth; the ball is then frozen,
        // centered on the hole at its own z, and shows the lose animation on a color mismatch.
        if (col.gameObject.CompareTag("Element") && isInLab)
        {
            body.bodyType = RigidbodyType2D.Static;
            isFinished = true;
            minigame.CheckFinish();
            var finalPos = new Vector3(col.transform.position.x, col.transform.position.y, transform.position.z);
            iTween.MoveTo(this.gameObject,iTween.Hash("position",finalPos, "time",0.4f));
            if (currentArea.TargetColor != typeColor)
            {
                DoLose();
            }
        }
        else if(col.gameObject.CompareTag("GameController"))
        {
            isInitArea = true;
            currentArea = col.gameObject.GetComponent<B4DropArea>();
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        // Leaving the recorded area clears the flag but keeps currentArea, which the hole trigger
        // still reads later.
        if(col.gameObject.CompareTag("GameController") && currentArea.gameObject == col.gameObject)
        {
            isInitArea = false;
        }
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        // The layer test limits this to balls in the same labyrinth, since a drop moves the ball
        // onto its area's layerLab.
        if(col.gameObject.layer == gameObject.layer && col.gameObject.CompareTag("B4Ball"))
        {
            body.bodyType = RigidbodyType2D.Static;
            isFinished = true;
            minigame.CheckFinish();
            DoLose();
        }
    }

    void OnDrag(DragGesture gesture)
    {
        // if the starting selection is this object (and not some other thing that happens to be dragged on top of this object)....
        if (gesture.StartSelection == this.gameObject && GameManager.Instance.gameRuning && !GameManager.Instance.isPaused)
        {
            //handle the continous phrase of the gesture --- this includes movinig the object
            if (gesture.Phase == ContinuousGesturePhase.Updated)
            {
                Vector3 worldPos = UtilsIXROVEL.GetWorldPos(gesture.Position);
                transform.position = new Vector3 (worldPos.x, worldPos.y, initPos.z);
                
            }
            else if (gesture.Phase == ContinuousGesturePhase.Ended)
            {
                if (isInitArea)
                {
                    transform.position = currentArea.transform.position;
                    gameObject.layer = currentArea.layerLab;
                    // Draws the ball one sorting step above the area's target skeleton.
                    ske.gameObject.GetComponent<MeshRenderer>().sortingOrder = currentArea.Target.gameObject.GetComponent<MeshRenderer>().sortingOrder + 1;
                    body.bodyType = RigidbodyType2D.Dynamic;
                    isInLab = true;
                     AudioManager.Instance.soundController.PsGolfB();
                    minigame.CheckAllPlaced();
                    if (currentArea.TargetColor == typeColor)
                    {
                        currentArea.Target.state.SetAnimation(0, "Opening", false);
                    }
                }
                else
                {
                    // A missed drop tweens back to the start position given to Setup.
                    iTween.MoveTo(this.gameObject, initPos, 0.5f);
                }
            }
        }
    }

    void ChangeAnim(string anim, int track, bool loop)
    {
        ske.state.SetAnimation(track, anim, loop);
    }

    public void Setup(Vector3 pos, B4BitHole minigame, int idColor)
    {
        initPos = pos;
        this.transform.position = new Vector3(pos.x, pos.y, pos.z);
        this.minigame = minigame;
        typeColor = (TypeColor)idColor;
        ske.skeleton.SetSkin(typeColor.ToString());
        ChangeAnim("Idle", 0, true);
        isInLab = false;
        isInitArea = false;
    }

    public void DoWin()
    {
        ChangeAnim("Win", 0, false);
    }

    public void DoLose()
    {
        ChangeAnim("Loose", 0, false);
    }
}
