/*
 * Eases the target object each frame toward the last point dragged to, plus the offset between
 * this object and targetPosition taken at Start.
 */
using UnityEngine;

public class TouchFollow : MonoBehaviour
{
    public float smoothing = 5.0f;
    public Vector3 targetPosition;
    public GameObject target;
    public bool ignoreGameTime = false;
    private Vector3 offset;
    private float lastRealTime = 0;
    private Vector2 lastMov = Vector2.zero;


    #region INIT
    void Start()
    {
        this.lastRealTime = Time.realtimeSinceStartup;
        this.offset = transform.position - this.targetPosition;
    }

    void Update()
    {
        float timer = Time.deltaTime;
        if (this.ignoreGameTime)
        {
            // With ignoreGameTime set, real time between frames is used, so the follow keeps
            // moving when Time.timeScale is 0.
            timer = Time.realtimeSinceStartup - this.lastRealTime;
            this.lastRealTime = Time.realtimeSinceStartup;
        }
        Vector3 targetCampos = this.targetPosition + this.offset;
        // The lerp factor is smoothing x frame time. For 5 x 0.02 = 0.1, each frame covers 10% of
        // the remaining distance; Lerp clamps factors above 1.
        this.target.transform.position = Vector3.Lerp(this.target.transform.position, targetCampos, smoothing * timer);
    }
    #endregion
    #region GESTURES
    void OnDrag(DragGesture gesture)
    {
        // Only the Updated phase moves the goal, and z is fixed at 5 before the offset is added.
        if (gesture.Phase.ToString() == "Updated")
        {
            this.targetPosition = Camera.main.ScreenToWorldPoint(gesture.Position);
            this.targetPosition = new Vector3(this.targetPosition.x, this.targetPosition.y, 5);
        }
    }
    #endregion
}
