/*
 * A MonoBehaviour with no members, so attaching it changes nothing.
 */
using UnityEngine;

public class R3_Audio_Controller : MonoBehaviour {
}
