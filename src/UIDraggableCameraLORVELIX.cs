using UnityEngine;

/// <summary>
/// Moves the menu camera against the finger's drag, as NGUI's draggable camera does; scale limits
/// the axes (0 on an axis keeps it fixed).
/// </summary>
public class UIDraggableCameraLORVELIX : MonoBehaviour
{
    public Vector2 scale = Vector2.one;

    /// <summary>
    /// There is no momentum to stop, so a press changes nothing.
    /// </summary>
    public void Press(bool isPressed)
    {
    }

    public void Drag(Vector2 delta)
    {
        transform.localPosition -= new Vector3(delta.x * scale.x, delta.y * scale.y, 0f);
    }

    public void Scroll(float delta)
    {
        Drag(new Vector2(delta, 0f));
    }
}
