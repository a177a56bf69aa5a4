/*
 * Moves one box in a straight line from a start transform to an end transform, changing both its
 * position and its scale. Setup stores the two endpoints, places the box at the start and gives
 * its skeleton renderer a sorting order. It then starts an iTween value tween from 0 to 1 whose
 * per-frame callback is UpdateMove. When the box touches an object tagged "Element", its skeleton
 * is lifted to sorting order 61.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class L1Box : MonoBehaviour
{
    public float timeToComplete = 2f;
    public SkeletonDataAsset skeLeft;
    public SkeletonDataAsset skeCenter;
    public SkeletonDataAsset skeRight;
    public SkeletonAnimation ske;

    private L1Player.Position boxPosition;
    private Transform posInit;
    private Transform posEnd;
    private float length;
    private float startTime;
    private int layerSke;

    /// <summary>
    /// Called by iTween each frame with 0..1; once the round stops the box holds still. A pause
    /// stops time, and the tween with it.
    /// </summary>
    void UpdateMove(float val)
    {
        if (GameManager.Instance.gameRuning)
        {
            // A val of 0 gives the start transform and 1 gives the end transform; at 0.5, a path
            // from local z 10 to 0 puts the box at z 5.
            transform.localPosition = Vector3.LerpUnclamped(posInit.localPosition, posEnd.localPosition, val);
            transform.localScale = Vector3.LerpUnclamped(posInit.localScale, posEnd.localScale, val);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        Debug.Log(col.gameObject.name);
        if (col.gameObject.CompareTag("Element"))
        {
            // This order is above the values L1Runner hands out (50 and counting down), so after
            // the hit the box draws in front of every other box.
            ske.gameObject.GetComponent<MeshRenderer>().sortingOrder = 61;
        }
    }

    public void Setup(L1Player.Position boxPosition, Transform posInit, Transform posEnd, int layerSke)
    {
        this.boxPosition = boxPosition;
        this.posInit = posInit;
        this.posEnd = posEnd;
        this.layerSke = layerSke;
        length = Vector3.Distance(posInit.localPosition, posEnd.localPosition);
        startTime = Time.time;

        ske.gameObject.GetComponent<MeshRenderer>().sortingOrder = layerSke;

        transform.localPosition = posInit.localPosition;
        transform.localScale = posInit.localScale;

        // iTween calls UpdateMove by name on this GameObject, so renaming that method leaves the
        // box frozen at its start with no error.
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 0f,
            "to", 1f,
            "time", timeToComplete,
            "onupdate", "UpdateMove"));
    }
}
