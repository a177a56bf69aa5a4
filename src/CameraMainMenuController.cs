/*
 * Zooms the main-menu camera onto a target and back. CenterIn turns off dragging and tweens size
 * and position over 0.2 s; ResetPosition turns dragging back on and returns to size 1 and the
 * saved position.
 */
using UnityEngine;

public class CameraMainMenuController : MonoBehaviour {
	public UIDraggableCameraLORVELIX draggableCamera;
	public Camera camera;
	private Vector3 initPosition;

	public void CenterIn(Transform trans, float zoom){
		draggableCamera.enabled = false;
		initPosition = transform.position;
		TweenOrthoSize.Begin (camera.gameObject, 0.2f, zoom);
		TweenPosition.Begin (camera.gameObject, 0.2f, trans.position, true);
	}

	public void ResetPosition(){
		draggableCamera.enabled = true;
		TweenOrthoSize.Begin (camera.gameObject, 0.2f, 1);
		TweenPosition.Begin (camera.gameObject, 0.2f, initPosition, true);
	}
}
