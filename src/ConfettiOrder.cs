/*
 * Activates each confetti object in list order, 0.3 s apart, starting when the component starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ConfettiOrder : MonoBehaviour {
    public List<GameObject> listConfetti;
    IEnumerator Start() {
        foreach (var confetti in listConfetti) {
            confetti.SetActive(true);
            yield return new WaitForSeconds(0.3f); 
        }
    }
}
