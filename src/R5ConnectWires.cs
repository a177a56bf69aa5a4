using UnityEngine;
using System.Collections;

/// <summary>
/// Each wire on the left must be joined to the wire of its colour on the right by dragging a line
/// from one to the other. The panel holds the wires and the line being drawn.
/// </summary>
public class R5ConnectWires : MiniGameBase {
	private PanelR5ConnectWires panel;
	private int numConnected;

	void Start(){
		panel = panelBase.GetComponent<PanelR5ConnectWires>();
		panel.SetupWires(difficultyLevel, this);
	}

	/// <summary>
	/// A line starts on a wire not yet connected, follows the finger and is judged where the drag
	/// ends.
	/// </summary>
	void OnDrag(DragGesture gesture){
		if(!GameManager.Instance.gameRuning || GameManager.Instance.isPaused){
			return;
		}
		R5Wire wire = gesture.Selection != null ? gesture.Selection.GetComponent<R5Wire>() : null;
		if(!panel.isDrawingLine){
			if(wire == null || wire.isConnected){
				return;
			}
			panel.isDrawingLine = true;
			panel.wireOrigin = wire;
			panel.currentLine = Instantiate(panel.lineWirePrefab, panel.linesParent, false);
			panel.currentLine.SetPosition(0, wire.transform.position);
			AudioManager.Instance.soundController.PSConnect(true);
		}
		Vector3 pos = UtilsIXROVEL.GetWorldPos(gesture.Position);
		panel.currentLine.SetPosition(1, new Vector3(pos.x, pos.y, panel.wireOrigin.transform.position.z));
		if(gesture.Phase == ContinuousGesturePhase.Ended){
			panel.isDrawingLine = false;
			AudioManager.Instance.soundController.PSConnect(false);
			WireConnected(panel.wireOrigin, wire);
		}
	}

	/// <summary>
	/// A line dropped on no wire is taken back; one dropped on a wire of another colour loses. The
	/// level is the number of pairs.
	/// </summary>
	void WireConnected(R5Wire origin, R5Wire target){
		if(target == null || target == origin){
			Destroy(panel.currentLine.gameObject);
			AudioManager.Instance.soundController.PSPlop();
		}else if(target.type == origin.type){
			origin.isConnected = true;
			target.isConnected = true;
			panel.currentLine.SetPosition(1, target.transform.position);
			AudioManager.Instance.soundController.PSConnectSucces();
			numConnected++;
			if(numConnected == difficultyLevel){
				StartCoroutine(WaitToShowWin(0.5f, 2f));
			}
		}else{
			StartCoroutine(WaitToShowLose(0.5f, 2f));
		}
	}

	protected override IEnumerator WaitToShowWin(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Success){
		yield return base.WaitToShowWin(timeWaitShow, timeWaitFinish, result);
		AudioManager.Instance.soundController.PsWinFeedback(0f);
	}

	protected override IEnumerator WaitToShowLose(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Lose){
		AudioManager.Instance.soundController.PSConnect(false);
		yield return base.WaitToShowLose(timeWaitShow, timeWaitFinish, result);
		AudioManager.Instance.soundController.PsWrong();
	}
}
