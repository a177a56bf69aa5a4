/*
 * Plays a smaller set of effects from AudioSources assigned in the Inspector, and each method
 * checks its source for null and logs the name instead of playing. Its Awake is empty, and
 * AudioManager has no field of this type, so it is not registered anywhere. Looping sounds use
 * isPlaying guards. PsMvoices keeps the last index so that the next random voice differs from it.
 */
using UnityEngine;

public class SoundControllerv2 : MonoBehaviour {

	// Audio Sources ////////
	public AudioSource touch;
	public AudioSource touchReverse;
	public AudioSource uiTouch;
	public AudioSource increasePoints;
	public AudioSource points;
	
	public AudioSource [] dress;
	public AudioSource lostLife;
	public AudioSource winLife;
	public AudioSource shine;
	public AudioSource openGift;
	/////////////////////////
	
	//MINION VOICES
	public AudioSource minwin;
	public AudioSource minfail;
	public AudioSource [] mvoices;
	public AudioSource multitude;
	//R6
	public AudioSource correct;
	public AudioSource fail;

	//ROOM 5
	public AudioSource ramwin;
	public AudioSource ramlose;
	
	
	//ROOM 3
	public AudioSource woosh;
	public AudioSource hitball;
	public AudioSource winvoice;
	public AudioSource spotlight;
	public AudioSource woosh2;
	public AudioSource golf;

	/////////////////////////
	
	//vars aux
	private int random;
	/// <summary>
	/// Last voice index chosen by PsMvoices; 6 lies outside 0 to 3, so the first draw is always
	/// accepted.
	/// </summary>
	private int vozanterior=6;
	
	/// PS ///////////////////////////////////////////////////////
	
	public void PsDress()
	{
		if (dress != null) 
		{
			// Draws 0, 1 or 2, so dress needs at least three entries.
			dress [UnityEngine.Random.Range (0, 3)].Play ();
		} 
		else 
		{
			Debug.Log ("dress null");	
		}
		
		
	}
	public void PsIncreaseScore()
	{
		if (points != null)
		{
			points.Play();
		}
		else
		{
			Debug.Log ("points is null");
		}
	}
	
	/// <summary>
	/// Plays woosh2, a separate source from the woosh that PsSlide plays.
	/// </summary>
	public void PsTransition()
	{
		if (woosh2 != null)
		{
			woosh2.Play();
		}
		else
		{
			Debug.Log ("woosh2 is null");
		}
	}

	public void PsUiTouch()
	{
		if (uiTouch != null)
		{
			uiTouch.Play();
		}
		else
		{
			Debug.Log ("uiTouch is null");
		}
	}
	public void PsTouch()
	{
		if (touch != null)
		{
			touch.Play();
		}
		else
		{
			Debug.Log ("touch is null");
		}
	}

	public void PsTouchReverse()
	{
		if (touchReverse != null)
		{
			touchReverse.Play();
		}
		else
		{
			Debug.Log ("touchReverse is null");
		}
	}

	public void PsLostLife()
	{
		if (lostLife != null)
		{
			lostLife.Play();
		}
		else
		{
			Debug.Log ("lostLife is null");
		}
	}

	public void PsWinLife()
	{
		if (winLife != null)
		{
			winLife.Play();
		}
		else
		{
			Debug.Log ("winLife is null");
		}
	}
	
	public void PsGiftShine(bool play)
	{
		if (shine != null)
		{
			if (play)
			{
				if (!shine.isPlaying)
				{
					shine.Play();
				}
			}
			else
			{
				shine.Stop();
			}
		}
		else
		{
			Debug.Log ("shine is null");
		}
	}

	/// <summary>
	/// Unlike SoundController.PsOpenGift, a call while the clip is playing is ignored instead of
	/// restarting it.
	/// </summary>
	public void PsOpenGift()
	{
		if (openGift != null)
		{
			if (!openGift.isPlaying)
			{
				openGift.Play();
			}
		}
		else
		{
			Debug.Log ("openGift is null");
		}
	}
	
	/// <summary>
	/// reset true returns pitch to 1 without playing. Every other call plays and then raises pitch
	/// by 0.2, giving 1.0, 1.2 and 1.4 across three calls after a reset.
	/// </summary>
	public void PsIncreasePoints(bool reset)
	{
		if (increasePoints != null)
		{
			if(reset)
				increasePoints.pitch=1f;
			else
			{
				increasePoints.Play();
				increasePoints.pitch+=0.2f;
			}
		}
		else
		{
			Debug.Log ("increasePoints is null");
		}
	}
	
	public void PsMvoices()
	{
		// Redraws from 0 to 3 until the index differs from the last one, so mvoices needs at least
		// four entries and the same voice is never chosen twice in a row.
		do{
			random=UnityEngine.Random.Range(0,4);

		}while(random==vozanterior);
		if (mvoices != null) 
		{
			mvoices [random].Play ();
		} 
		else 
		{
			Debug.Log ("mvoices null");	
		}
		
		vozanterior = random;
	}

	public void PsMinionFail()
	{
		if (minfail != null)
		{
			minfail.Play();
		}
		else
		{
			Debug.Log ("minfail is null");
		}
	}

	/// <summary>
	/// Needs both ramwin and ramlose assigned; play true picks ramwin and false picks ramlose.
	/// </summary>
	public void PsRamVoice(bool play)
	{
		if (ramwin != null && ramlose != null)
		{
			if (play)
			{
				ramwin.Play();
			}
			else
			{
				ramlose.Play();
			}
		}
		else
		{
			Debug.Log ("ramwin//ramlose is null");
		}
	}

	public void PsMinionWin()
	{
		if (minwin != null)
		{
			minwin.Play();
		}
		else
		{
			Debug.Log ("minwin is null");
		}
	}

	

	public void PsCorrectVoice(bool play)
	{
		if (correct != null && fail != null)
		{
			if (play)
			{
				correct.Play();
			}
			else
			{
				fail.Play();
			}
		}
		else
		{
			Debug.Log ("correct//fail is null");
		}
	}



	
	
	public void PsWinVoice()
	{
		if (winvoice != null)
		{
			winvoice.Play();
		}
		else
		{
			Debug.Log ("winvoice is null");
		}
	}

	
	
	
	/// <summary>
	/// true starts multitude only when it is not already playing, so repeated calls do not restart
	/// it; false stops it.
	/// </summary>
	public void PsMultitudeVoice(bool play)
	{
		if (multitude != null)
		{
			if (play)
			{
				if (!multitude.isPlaying)
				{
					multitude.Play();
				}
			}
			else
			{
				multitude.Stop();
			}
		}
		else
		{
			Debug.Log ("multitude is null");
		}
	}
	
	
	public void PsGolf()
	{
		if (golf != null)
		{
			golf.Play();
		}
		else
		{
			Debug.Log ("golf is null");
		}
	}
	public void PsSlide()
	{
		if (woosh != null)
		{
			woosh.Play();
		}
		else
		{
			Debug.Log ("woosh is null");
		}
	}
	
	public void PsHitBall()
	{
		if (hitball != null)
		{
			hitball.Play();
		}
		else
		{
			Debug.Log ("hitball is null");
		}
	}
	
	public void PsSpotlight()
	{
		if (spotlight != null)
		{
			spotlight.Play();
		}
		else
		{
			Debug.Log ("spotlight is null");
		}
	}


	
	
	// Methods 
	void Awake()
	{
	}
	
	void Update()
	{

	}
}
