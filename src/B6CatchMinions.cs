/*
 * Runs a catching mini-game in which falling characters are spawned and the player slides a box
 * under them to catch them. Setup picks the fall speed, spawn interval and count from the
 * difficulty and starts a coroutine that waits for the game to run and then drops the characters
 * one by one at random x positions. Touch and drag input set a target x, and Update eases the box
 * toward that target each frame. Each catch calls TakeMinion, which counts down until every
 * spawned character is caught and then starts the win sequence.
 */
using UnityEngine;
using System.Collections;

public class B6CatchMinions : MiniGameBase {

	public Transform scene;
	public B6Character charPrefab;
	public B6Box box;

	PanelB6CatchMinions panel;
	/// <summary>
	/// currentPosX is the box's smoothed x; lastPosX is the target x set by touch input.
	/// </summary>
	float currentPosX, lastPosX;
	float speedMinions, timeBetweenMinions;
	/// <summary>
	/// numMinions counts spawns still to come; totalMinions counts catches still needed.
	/// </summary>
	int numMinions, totalMinions;
	bool posLeft;
	bool lost;

	void Start()
	{
		panel = panelBase.GetComponent<PanelB6CatchMinions>();
		lost = false;
		Setup();
	}

	void Update() {
		if (GameManager.Instance.gameRuning && !GameManager.Instance.isPaused)
		{
			// The factor deltaTime*30 is 0.5 at 60 fps, so the box halves its distance to the
			// target each frame; at 30 fps or slower the factor reaches 1 and the box snaps to the
			// target.
			currentPosX = Mathf.Lerp(currentPosX, lastPosX, Time.deltaTime * 30);
			box.transform.position = new Vector3(currentPosX, box.transform.position.y, box.transform.position.z);
		}
	}

	IEnumerator GeneratorMinions() {
		while(!GameManager.Instance.gameRuning)
		{
			yield return null;
		}
		// Each pass spawns, waits, then decrements, so at level 1 the three characters appear at
		// 0, 1.2 and 2.4 seconds; the loop ends early if the game stops running.
		while(numMinions > 0 && GameManager.Instance.gameRuning) {
			CreateMinion();
			yield return new WaitForSeconds(timeBetweenMinions);
			numMinions--;
		}
	}

	void Setup() {
		currentPosX = box.transform.position.x;
		lastPosX = box.transform.position.x;
		// A level outside 1 to 5 leaves every value at zero, so the generator spawns nothing.
		switch(difficultyLevel)	{
			case 1:
				speedMinions = 8;
				timeBetweenMinions = 1.2f;
				numMinions = 3;
				break;
			case 2:
				speedMinions = 8;
				timeBetweenMinions = 0.7f;
				numMinions = 5;
				break;
			case 3:
				speedMinions = 10;
				timeBetweenMinions = 0.5f;
				numMinions = 8;
				break;
			case 4:
				speedMinions = 10;
				timeBetweenMinions = 0.3f;
				numMinions = 10;
				break;
			case 5:
				speedMinions = 12;
				timeBetweenMinions = 0.3f;
				numMinions = 12;
				break;
		}
		totalMinions = numMinions;
		posLeft = true;
		box.Setup();
		StartCoroutine(GeneratorMinions());
	}
	void CreateMinion() {
		var c = (B6Character)Instantiate(charPrefab, scene, false);
		c.Setup(B6Character.B6TypeMinion.Good, speedMinions, this);
		float pos = 0;
		
		// The x is random within [-4, 4]; the prefab's y and z are kept.
		pos = UnityEngine.Random.Range(-4f,4f);
		c.transform.position = new Vector3(pos, c.transform.position.y, c.transform.position.z);

		// Once the lose sequence has set lost, new drops make no sound.
		if(!lost)
		{
			AudioManager.Instance.soundController.PSMinionFall();
		}

	}

	void OnFingerDown(FingerDownEvent e){
		// Only touches on objects tagged GameController move the target, using the x of the 3D
		// raycast hit.
		if (e.Selection != null && e.Selection.CompareTag ("GameController")) {
			lastPosX = e.Raycast.Hit3D.point.x;
		}
	}

	void OnDrag(DragGesture gesture){
		if (gesture.Selection != null && gesture.Selection.CompareTag ("GameController")) {
			lastPosX = gesture.Raycast.Hit3D.point.x;
		}
	}

	protected override IEnumerator WaitToShowWin(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Success) {
		yield return base.WaitToShowWin(timeWaitShow, timeWaitFinish, result);
		box.Win();
		AudioManager.Instance.soundController.PsWinFeedback (0.5f);
	}

	protected override IEnumerator WaitToShowLose(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Lose) {
		AudioManager.Instance.soundController.PsWrong();
		yield return base.WaitToShowLose(timeWaitShow, timeWaitFinish, result);
		lost = true;
		box.Lose();
	}

	protected override void Lose() {
		StartCoroutine(WaitToShowLose(0, 1, Structs.ResultGame.Lose));
	}

	public void FinishGame(bool res) {
		if(res)
			StartCoroutine(WaitToShowWin(0, 2, Structs.ResultGame.Success));
		else
			StartCoroutine(WaitToShowLose(0, 2, Structs.ResultGame.Lose));		
	}
	public void TakeMinion() {
		AudioManager.Instance.soundController.PsSlide();
		box.Hit();
		// The win starts only when the count reaches exactly zero.
		totalMinions--;
		if(totalMinions == 0)
			FinishGame(true);
	}
}
