/*
 * Declares an empty component; it holds no state and handles nothing.
 */
using UnityEngine;

public class R4_Audio_Controller : MonoBehaviour {
}
