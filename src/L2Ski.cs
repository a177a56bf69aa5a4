/*
 * Runs a downhill ski level read from a text file, in which each line describes one row of rings.
 * Setup loads the file for the current difficulty, then SetupLevel stacks the rings vertically
 * above a landing zone and puts the player and camera at the top. Each frame, Update moves the
 * camera and player downward and steers the player sideways from the finger flags. Setting
 * playerHasWon or playerHasLost starts the matching animation and result screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DigitalRubyShared;
using Spine.Unity;
using UnityEngine;

public class L2Ski : MiniGameBase
{
	private const string Level1FileName = "L2Dif1_";
	private const string Level2FileName = "L2Dif2_";
	private const string Level3FileName = "L2Dif3_";
	private const string Level4FileName = "L2Dif4_";
	private const string Level5FileName = "L2Dif5_";

	[Header("Scene components")]
	public L2Player player;
	public GameObject landingZonePrefab;
	public GameObject ringPrefab;
	public GameObject minigameCamera;

	private List<RingLine> ringLines;

	private PanelMiniGameBase panel;

	private int numberOfLines;

	private bool moveRight, moveLeft;
	private float lastPositionX;

	private bool _playerHasWon;
	private bool _playerHasLost;

	[Header("Adjustable parameters")]
	public float movementFactor = 3f;

	/// <summary>
	/// Setting this to true starts the win animation unless the player has already lost; each such
	/// assignment starts it again.
	/// </summary>
	public bool playerHasWon
	{
		get { return _playerHasWon; }
		set
		{
			_playerHasWon = value;
			if (_playerHasWon && !playerHasLost)
			{
				StartCoroutine(TriggerWinAnimation());
			}
		}
	}

	/// <summary>
	/// Setting this to true starts the defeat animation, which also speeds up the descent.
	/// </summary>
	public bool playerHasLost
	{
		get { return _playerHasLost; }
		set
		{
			_playerHasLost = value;
			if (_playerHasLost)
			{
				StartCoroutine(TriggerDefeatAnimation());
			}
		}
	}

	public struct RingLine
	{
		public bool hasRingLeft;
		public bool hasRingCenter;
		public bool hasRingRight;
	}

	private void Start()
	{
		panel = panelBase;

		Setup();
	}

	public void Setup()
	{
		switch (difficultyLevel)
		{
			case 1:
				// Random.Range with int bounds excludes the maximum, so Range(1, 2) returns 1 and
				// the name becomes e.g. L2Dif1_1.
				LoadFile(Level1FileName + UnityEngine.Random.Range(1, 2));
				break;
			case 2:
				LoadFile(Level2FileName + UnityEngine.Random.Range(1, 2));
				break;
			case 3:
				LoadFile(Level3FileName + UnityEngine.Random.Range(1, 2));
				break;
			case 4:
				LoadFile(Level4FileName + UnityEngine.Random.Range(1, 2));
				break;
			case 5:
				LoadFile(Level5FileName + UnityEngine.Random.Range(1, 2));
				break;
		}
		
		player.Setup(this);
		SetupLevel();
	}

	private void SetupLevel()
	{
		float rightOffset = 3f, spaceBetweenLines = 7f;

		// With 10 lines and a spacing of 7, the player starts at y = 77 and the camera 4 units
		// lower, at y = 73.
		player.transform.position = new Vector2(player.transform.position.x, numberOfLines * spaceBetweenLines + spaceBetweenLines);
		minigameCamera.transform.position = player.transform.position - new Vector3(0f, 4f, 0f);

		// Consumes numberOfLines down to 0, placing the ring for line index n−1 at y = n·7 − 2. A
		// line flagged neither left nor right, including one with no ring flagged at all, still
		// gets a ring at x = 0.
		while (numberOfLines > 0)
		{
			float height = numberOfLines * spaceBetweenLines;
			float ringPositionX = 0f;

			if (ringLines[numberOfLines - 1].hasRingLeft)
			{
				ringPositionX = -rightOffset;
			}
			else if (ringLines[numberOfLines - 1].hasRingRight)
			{
				ringPositionX = rightOffset;
			}

			var ring = Instantiate(ringPrefab, transform);
			ring.transform.position = new Vector2(ringPositionX, height - 2f);

			numberOfLines--;
		}

		var land = Instantiate(landingZonePrefab, transform);
		land.transform.position = new Vector2(0f, -9f);
	}

	/// <summary>
	/// Each line is split on '#' and needs at least three fields, or indexing fails; a field equal
	/// to "0" means no ring, and any other text means a ring.
	/// </summary>
	private void LoadFile(string fileName)
	{
		var lines = UtilsSHP.GetLinesFromFile(fileName);
		ringLines = new List<RingLine>();

		foreach (var txtLine in lines)
		{
			var ringLine = txtLine.Split(new[] { "#" }, StringSplitOptions.None);
			RingLine line = new RingLine();

			line.hasRingLeft = ringLine[0] != "0";
			line.hasRingCenter = ringLine[1] != "0";
			line.hasRingRight = ringLine[2] != "0";

			ringLines.Add(line);
		}

		numberOfLines = ringLines.Count;
	}

	private void Update()
	{
		// Negative downward step per frame; with movementFactor 3 and a frame of 0.02 s it is
		// −0.06, i.e. 3 units per second.
		float dt = -1f * movementFactor * Time.deltaTime;

		if (GameManager.Instance.gameRuning)
		{
			if (!playerHasLost)
			{
				// The camera stops once its local Y reaches 0 and freezes as soon as the player
				// loses.
				if (minigameCamera.transform.localPosition.y > 0f)
				{
					minigameCamera.transform.localPosition = new Vector3(0f, minigameCamera.transform.localPosition.y + dt, 0f);
				}
			}

			if (!playerHasWon)
			{
				float x = 0f;

				if (moveRight)
				{
					// The sideways speed is 6 units per second whichever way the player steers.
					x = 3f * Time.deltaTime * 2f;
				}
				else if (moveLeft)
				{
					x = -3f * Time.deltaTime * 2f;
				}
				
				float finalX = player.transform.localPosition.x + x;
				// A nonzero lastPositionX pulls finalX toward it at a rate of deltaTime·30. The
				// value is cleared below, so each pull lasts a single frame.
				if (lastPositionX != 0f)
				{
					finalX = Mathf.Lerp(finalX, lastPositionX, Time.deltaTime * 30f);
				}

				player.transform.localPosition = new Vector3(finalX, player.transform.localPosition.y + dt, player.transform.localPosition.z);

				lastPositionX = 0f;
			}
		}
	}

	private IEnumerator TriggerWinAnimation()
	{
		player.ske.state.SetAnimation(0, "Win", false);

		yield return WaitToShowWin(1.5f, 1.5f);
	}

	/// <summary>
	/// Hops the player 0.5 units up, then starts a 4 s slide to y = −6. The coroutine waits only
	/// one frame after starting the slide, so the base win sequence starts while the slide is still
	/// running.
	/// </summary>
	private IEnumerator MovePlayerVictory()
	{
		iTween.MoveTo(player.gameObject, new Vector3(player.transform.position.x, player.transform.position.y + 0.5f, player.transform.position.z), 0.5f);
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(player.gameObject, new Vector3(player.transform.position.x, -6f, player.transform.position.z), 4f);
		yield return null;	
	}

	private IEnumerator TriggerDefeatAnimation()
	{
		player.ske.state.SetAnimation(0, "Fall", true);
		// Because dt is derived from movementFactor, the player now falls 1.75 times faster, e.g.
		// 3 becomes 5.25.
		this.movementFactor *= 1.75f;
		yield return new WaitForSeconds(1.5f);
		yield return WaitToShowLose(0f, 1.5f);
	}

	protected override IEnumerator WaitToShowWin(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Success)
	{
		yield return MovePlayerVictory();
		yield return base.WaitToShowWin(timeWaitShow, timeWaitFinish, result);
	}

	protected override IEnumerator WaitToShowLose(float timeWaitShow, float timeWaitFinish, Structs.ResultGame result = Structs.ResultGame.Lose)
	{
		yield return base.WaitToShowLose(timeWaitShow, timeWaitFinish, result);
	}

    protected override void Lose()
    {
        StartCoroutine(WaitToShowLose(0.5f, 1.5f));
    }

	public void OnFinish()
	{
		StartCoroutine(WaitToShowLose(0f, 1f));
	}

	#region [ Fat Finger Input ]

	/// <summary>
	/// Pressing one zone sets its direction and clears the other; the press is ignored once the
	/// game is not running or is already won or lost.
	/// </summary>
	private void OnFingerDown(FingerDownEvent e)
	{
		if (GameManager.Instance.gameRuning && !_playerHasLost && !_playerHasWon)
		{
			if (e.Selection.CompareTag("L2LeftFingerDown"))
			{
				moveLeft = true;
				moveRight = false;
			}
			else if (e.Selection.CompareTag("L2RightFingerDown"))
			{
				moveRight = true;
				moveLeft = false;
			}
		}
	}

	private void OnFingerUp()
	{
		moveLeft = false;
		moveRight = false;
	}

	#endregion

}
