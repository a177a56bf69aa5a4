/*
 * Panel class with no members beyond those of PanelMiniGameBase.
 */
using UnityEngine;

public class PanelB5SameColor : PanelMiniGameBase {

}
