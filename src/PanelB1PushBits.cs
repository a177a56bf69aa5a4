/*
 * Panel type that adds no members of its own to PanelMiniGameBase.
 */
using UnityEngine;

public class PanelB1PushBits : PanelMiniGameBase {

}
