// Stand-in for FingerGestures: the gesture and finger event data the scripts read. No recognition here; the host fills them and sends them by message name (OnSwipe, OnDrag, OnTap, OnFingerDown, OnFingerUp).
using UnityEngine;

namespace FingerGestures
{
    // One file imports this namespace; a type keeps it in the assembly.
    internal class Placeholder { }
}

public enum ContinuousGesturePhase { None, Started, Updated, Ended }

public enum SwipeDirection { None, Right, Left, Up, Down }

public struct ScreenRaycastData
{
    public RaycastHit Hit3D;
}

public class Gesture
{
    public Vector2 Position;
    public GameObject Selection;
    public GameObject StartSelection;
    public ScreenRaycastData Raycast;
}

public class DragGesture : Gesture
{
    public ContinuousGesturePhase Phase;
}

public class SwipeGesture : Gesture
{
    public Vector2 Move;
    public float Velocity;
    public SwipeDirection Direction;
}

public class TapGesture : Gesture { }

public class FingerEvent
{
    public GameObject Selection;
    public ScreenRaycastData Raycast;
}

public class FingerDownEvent : FingerEvent { }

public class FingerUpEvent : FingerEvent { }

public class DragRecognizer : MonoBehaviour { }
