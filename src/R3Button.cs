using UnityEngine;

/// <summary>
/// An answer button of PanelR3HowMany; its NGUI click calls PanelR3HowMany.OnButtonType with it.
/// </summary>
public class R3Button : MonoBehaviour {
	public UILabel labType;
	public R3HowMany.R3ButtonType buttonType;
}
