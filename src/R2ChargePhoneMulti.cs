using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;

/// <summary>
/// Co-op plug game: the players pick the plug's shape, turn it and move it along the positions
/// until it matches the phone's socket in all three, which charges the phone.
/// </summary>
public class R2ChargePhoneMulti : MiniGameBase {
	public SkeletonAnimation skePlug;
	public SkeletonAnimation skeSocket;
	public List<Transform> listPositions;
	public List<string> listShapes;

	private PanelR2ChargePhoneMulti panel;
	private int numPositions;
	private string shape, targetShape;
	private int rotation, targetRotation;
	private int position, targetPosition;

	void Start(){
		panel = panelBase.GetComponent<PanelR2ChargePhoneMulti>();
		panel.Setup(this);
		Setup();
	}

	/// <summary>
	/// Level 1 uses 2 positions and each level one more, up to the positions there are; from level
	/// 3 the socket is also turned by a quarter turn or more. The plug starts at the first position,
	/// the socket never does.
	/// </summary>
	void Setup(){
		numPositions = Mathf.Min(difficultyLevel + 1, listPositions.Count);
		targetShape = listShapes[Random.Range(0, listShapes.Count)];
		targetRotation = difficultyLevel >= 3 ? Random.Range(0, 4) : 0;
		targetPosition = Random.Range(1, numPositions);
		skeSocket.skeleton.SetSkin(targetShape);
		skeSocket.transform.position = listPositions[targetPosition].position;
		skeSocket.transform.localEulerAngles = new Vector3(0f, 0f, targetRotation * 90);

		shape = listShapes[Random.Range(0, listShapes.Count)];
		rotation = 0;
		position = 0;
		UpdatePlug();
	}

	void UpdatePlug(){
		skePlug.skeleton.SetSkin(shape);
		skePlug.transform.position = listPositions[position].position;
		skePlug.transform.localEulerAngles = new Vector3(0f, 0f, rotation * 90);
		if(GameManager.Instance.gameRuning && shape == targetShape && rotation == targetRotation && position == targetPosition){
			StartCoroutine(WaitToShowWin(0.5f, 2f));
		}
	}

	bool CanPlay(){
		return GameManager.Instance.gameRuning && !GameManager.Instance.isPaused;
	}

	public void OnRotateShape(){
		if(CanPlay()){
			AudioManager.Instance.soundController.PsRotate();
			rotation = (rotation + 1) % 4;
			UpdatePlug();
		}
	}

	public void OnNextPosition(){
		if(CanPlay()){
			position = (position + 1) % numPositions;
			UpdatePlug();
		}
	}

	public void OnPrevPosition(){
		if(CanPlay()){
			position = (position + numPositions - 1) % numPositions;
			UpdatePlug();
		}
	}

	public void OnButtonShape(string skinShape){
		if(CanPlay()){
			shape = skinShape;
			UpdatePlug();
		}
	}

	protected override IEnumerator WaitToShowWin(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Success){
		AudioManager.Instance.soundController.PsFill(true, false);
		yield return base.WaitToShowWin(timeWaitShow, timeWaitFinish, result);
		AudioManager.Instance.soundController.PsWinFeedback(0f);
	}

	protected override IEnumerator WaitToShowLose(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Lose){
		AudioManager.Instance.soundController.PsFill(false, false);
		yield return base.WaitToShowLose(timeWaitShow, timeWaitFinish, result);
		AudioManager.Instance.soundController.PsWrong();
	}
}
