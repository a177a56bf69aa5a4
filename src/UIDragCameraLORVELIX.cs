/*
 * Forwards NGUI press, drag and scroll events on this object to a UIDraggableCameraLORVELIX, also
 * in edit mode. If no target is assigned, Awake searches the parent hierarchy for one. Each event
 * is passed on only while this component is enabled, its object is active, and the target exists
 * and is enabled.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIDragCameraLORVELIX : MonoBehaviour
{
    public UIDraggableCameraLORVELIX draggableCamera;

    private void Awake()
    {
        if (this.draggableCamera == null)
        {
            // This stays null if no parent has the component, and the guards in each handler then
            // drop every event.
            this.draggableCamera = NGUITools.FindInParents<UIDraggableCameraLORVELIX>(base.gameObject);
        }
    }

    private void OnPress(bool isPressed)
    {
        if (base.enabled && NGUITools.GetActive(base.gameObject) && this.draggableCamera != null && this.draggableCamera.enabled)
        {
            this.draggableCamera.Press(isPressed);
        }
    }

    private void OnDrag(Vector2 delta)
    {
        if (base.enabled && NGUITools.GetActive(base.gameObject) && this.draggableCamera != null && this.draggableCamera.enabled)
        {
            this.draggableCamera.Drag(delta);
        }
    }

    private void OnScroll(float delta)
    {
        if (base.enabled && NGUITools.GetActive(base.gameObject) && this.draggableCamera != null && this.draggableCamera.enabled)
        {
            this.draggableCamera.Scroll(delta);
        }
    }
}
