/*
 * An empty MonoBehaviour: it holds no state and handles no Unity messages.
 */
using UnityEngine;

public class R2_Audio_Controller : MonoBehaviour {
}
