/*
 * Drives a tennis ball that stays without gravity until the game starts running, plays a hit sound
 * on touching the player, and reports a point to its L8TennisMulti when it enters a scoring
 * trigger. Setup must supply that game before the ball reaches a scoring zone.
 */
using UnityEngine;

public class L8Ball : MonoBehaviour
{
    [SerializeField] private Rigidbody _ballRigidbody;

    private SphereCollider ballCollider;

	private bool _hasBeenHit;

	private L8TennisMulti multi;

	public Rigidbody ballRigidBody
	{
		get { return _ballRigidbody; }
		set { _ballRigidbody = value; }
	}

	/// <summary>
	/// Assigning marks the ball as hit and moves it to z = 2.
	/// </summary>
	public bool hasBeenHit
	{
		get { return _hasBeenHit; }
		set {
			_hasBeenHit = true;
			transform.position = new Vector3(transform.position.x, transform.position.y, 2f);
		}
	}

    private void Awake()
    {
        ballCollider = GetComponent<SphereCollider>();
    }

	public void Setup(L8TennisMulti game)
	{
		multi = game;
	}
    
    private void Update()
    {
		// Turns gravity on the first frame the game is running; nothing in this class turns it off
		// again.
		if (!_ballRigidbody.useGravity && GameManager.Instance.gameRuning)
        {
			_ballRigidbody.useGravity = true;
		}
    }

	private void OnCollisionEnter(Collision collision)
	{
		Debug.Log("Collided with :" + collision.collider.gameObject.name);

		if (collision.collider.CompareTag("L8Player"))
		{
			AudioManager.Instance.soundController.PsHitBall();
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		Debug.Log("Triggered: " + other.gameObject.name + ", " + other.tag);
		// A ball entering L8Score1 or L8Score2 awards the point to Player1 or Player2
		// respectively, and any other trigger is ignored.
		switch (other.tag)
		{
			case "L8Score1":
				multi.PlayerWin("Player1");
				break;
			case "L8Score2":
				multi.PlayerWin("Player2");
				break;
		}
	}
}
