// Stand-in for NGUI's controls: UIButtonColor, UIButton, UIInput, UIProgressBar and UISlider keep what is set.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    [SerializeField] protected State mState;

    public void SetState(State state, bool instant)
    {
        mState = state;
    }
}

public class UIButton : UIButtonColor
{
    /// <summary>As in NGUI: switches the button's collider, or the button itself when it has none.</summary>
    public bool isEnabled
    {
        get
        {
            Collider col = GetComponent<Collider>();
            return enabled && (col == null || col.enabled);
        }
        set
        {
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value;
            else enabled = value;
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }
}

public class UIInput : MonoBehaviour
{
    [SerializeField] string mValue = "";

    public string value { get { return mValue; } set { mValue = value; } }
}

public class UIProgressBar : MonoBehaviour
{
    [SerializeField] float mValue = 1f;

    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar
{
}
