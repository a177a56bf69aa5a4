/*
 * Draws a trail that follows a drag. Start creates a LineRenderer on a new object in layer 8. Each
 * drag update then adds the pointer position, projected 15 units in front of the main camera, as a
 * new vertex.
 */
using UnityEngine;

public class LinesHandler : MonoBehaviour {
	GameObject lineGO ;
	LineRenderer lineRenderer ;
	int i = 0 ;   
	public Color c1 = Color.yellow;
	public Color c2 = Color.red;


	void Start () {
		lineGO = new GameObject ("Line");
		lineGO.layer = 8;
		lineGO.AddComponent<LineRenderer>(); 
		lineRenderer = lineGO.GetComponent<LineRenderer>();
		lineRenderer.material = new Material (Shader.Find("Mobile/Particles/Additive"));

		lineRenderer.SetColors(c1, c2);
		lineRenderer.SetWidth(0.3f,0f);
		lineRenderer.SetVertexCount(0);

	}

	void OnDrag ( DragGesture gesture ) {
		
		if (gesture.Phase == ContinuousGesturePhase.Updated){
			lineRenderer.SetVertexCount(i + 1);

			Vector3 touch = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 15) ;
			lineRenderer.SetPosition(i, Camera.main.ScreenToWorldPoint(touch));
			i++ ;
		} else if (gesture.Phase == ContinuousGesturePhase.Ended){
			// Ending a drag only resets the index, so the old trail stays visible until the next
			// update cuts the vertex count to one and overwrites the first point.
			i = 0 ;
		}
	}

}
