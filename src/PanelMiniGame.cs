/*
 * Holds the UIPanel reference for a mini-game screen; declares no behavior.
 */
using UnityEngine;

public class PanelMiniGame : MonoBehaviour {

    public UIPanel panel;
}
