/*
 * This component has no fields or methods and adds no behaviour.
 */
using UnityEngine;

public class R5_Audio_Controller : MonoBehaviour {
}
