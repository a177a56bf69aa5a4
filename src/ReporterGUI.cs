/*
 * Forwards each Unity OnGUI call to the sibling Reporter component's draw method.
 */
using UnityEngine;

public class ReporterGUI : MonoBehaviour {
    private Reporter reporter;
    private void Awake(){
        reporter = gameObject.GetComponent<Reporter>();
    }
    
    
    private void OnGUI () {
        reporter.OnGUIDraw();
    }
}
