/*
 * Marks a drop zone by the color that minion skins are compared against.
 */
using UnityEngine;

public class B3Zone : MonoBehaviour {

    public B3GroupBits.Skins color;
}
