/*
 * Plays the game's sound effects from AudioSource fields assigned in the Inspector, with public
 * methods that each trigger one effect or one of a pair. Awake stores this component in
 * AudioManager so other code can reach it. Most methods check their source for null and log its
 * name instead of playing. Looping sounds get play/stop toggles, some guarded by isPlaying, and
 * the beach ambience fades through two coroutines. Two random-voice methods share one field
 * holding the last index, so the index just used is not picked again on the next call.
 */
using UnityEngine;
using System.Collections;

public class SoundController : MonoBehaviour {

		// Audio Sources ////////
		public AudioSource touch;
		public AudioSource touchReverse;
		public AudioSource uiTouch;
		public AudioSource uiTouchB;
		public AudioSource wrong;
		public AudioSource wrongtutorial;
		public AudioSource stick;
		public AudioSource increasePoints;
		public AudioSource increasePointsMulti;
		public AudioSource points;
		public AudioSource achievement_1;
		public AudioSource achievement_2;
		public AudioSource cristal;
		public AudioSource happiness;

		public AudioSource [] dress;
		public AudioSource lostLife;
		public AudioSource winLife;
		public AudioSource shine;
		public AudioSource openGift;
		public AudioSource tambor;
		public AudioSource seawaves;
		/////////////////////////

		//room1
		public AudioSource airplane;

		//Room 2
		public AudioSource minwin;
		public AudioSource minfail;
		public AudioSource [] mvoices;
		public AudioSource winvoice;
		public AudioSource failvoice;

		//room 6
		public AudioSource [] r6voices;
		public AudioSource correct;
		public AudioSource fail;

		//Room 3
		public AudioSource soloWinVoice;
		public AudioSource [] voiceWin;
		public AudioSource [] voiceLose;
		public AudioSource woosh;
		public AudioSource hitball;
		public AudioSource golf;
		public AudioSource golfB;
		public AudioSource cut;

		//room 4
		public AudioSource headphones;
		public AudioSource rotate;
		public AudioSource singlefill;
		public AudioSource singlefail;
		public AudioSource multifill;
		public AudioSource multifail;
		public AudioSource appear;
		public AudioSource[] sing;

		//room 5
		public AudioSource connect;
		public AudioSource connectSucces;
		public AudioSource plop;
		public AudioSource wrongitem;
		public AudioSource minionfall;
		public AudioSource boing;
		public AudioSource[] footsteps;

		//var aux
		private int random;
		/// <summary>
		/// Holds the last index picked by PsFootSteps or PsMvoices. Both share it, so a footstep
		/// index also blocks that same index for the next voice. It starts at 6, outside both
		/// ranges, so the first draw accepts any value.
		/// </summary>
		private int vozanterior = 6;
		public AudioSource slideb;
		/// PS ///////////////////////////////////////////////////////



		public void PsFootSteps()
		{
			// Range with int arguments excludes the upper bound, so this draws 0 to 4 and redraws
			// while the value equals the last pick; with last pick 2, the result is 0, 1, 3 or 4.
			// footsteps therefore needs at least five entries.
			do {
				random = UnityEngine.Random.Range (0, 5);

			} while (random==vozanterior);

			if (footsteps != null) {
				footsteps [random].Play ();
			} else {
				Debug.Log ("footsteps null");
			}

			vozanterior = random;
		}

		public void PsSlideB()
		{
			if (slideb!=null)
			{
				slideb.Play();
			}
			else
			{
				Debug.Log ("slideb is null");
			}
		}

		/// <summary>
		/// gana true plays winLife and false plays lostLife; each branch checks only its own
		/// source.
		/// </summary>
		public void PsLife(bool gana)
		{
			if (gana)
			{
				if (winLife!=null)
				{
					winLife.Play();
				}
				else
				{
					Debug.Log ("winLife is null");
				}
			}
			else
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
		}

		public void PsHappiness()
		{
			if (happiness!=null)
			{
				happiness.Play();
			}
			else
			{
				Debug.Log ("happiness is null");
			}
		}
		public void PsWrong()
		{
			if (wrong!=null)
			{
				wrong.Play();
			}
			else
			{
				Debug.Log ("wrong is null");
			}
		}
		
		public void PsWrongTutorial()
		{
			if (wrongtutorial!=null)
			{
				wrongtutorial.Play();
			}
			else
			{
				Debug.Log ("wrongTutorial is null");
			}
		}

		public void PsSticks()
		{
			if(stick!=null)
			{
				stick.Play();
			}
			else
			{
				Debug.Log("stick is null");
			}
		}

		public void PsWrongItem()
		{
			if(wrongitem!=null)
			{
				wrongitem.Play();
			}
			else
			{
				Debug.Log("wrongitem is null");
			}
		}

		public void PsCristal()
		{
			if(cristal!=null)
			{
				cristal.Play();
			}
			else
			{
				Debug.Log("cristal is null");
			}
		}

        /// <summary>
        /// Plays the points source, which PsWinFeedback also plays after a delay.
        /// </summary>
        public void PsIncreaseScore()
        {
			if(points!=null)
			{
            points.Play();
			}
			else
			{
				Debug.Log("points is null");
			}
        }

		public void PsIncreaseScoreMulti()
		{
			if(increasePointsMulti!=null)
			{
				increasePointsMulti.Play ();
			}
			else
			{
				Debug.Log("increaspointsmulti is null");
			}

		}
		//ACHIEVMENT 1
		public void PsAchievement()
        {
			if(achievement_1!=null)
			{
            	achievement_1.Play();
			}
			else
			{
				Debug.Log("achievement_1 is null");
			}
        }
        
		//ACHIEVMENT 2
        public void PsAchievementB(float delay = 0f)
        {
			if(achievement_2!=null)
			{
            	// delay is in seconds; the default of 0 plays at once.
            	achievement_2.PlayDelayed(delay);
			}
			else
			{
				Debug.Log("achievement_2 is null");
			}
        }

        //WIN SOUND FEEDBACK
        public void PsWinFeedback(float timedelay = 0f)
        {
			if(points!=null)
			{
            		// Same points clip as PsIncreaseScore, started after timedelay seconds.
            		points.PlayDelayed(timedelay);
			}
			else
			{
				Debug.Log("timedelay is null");
			}
        }
        
		//TOUCH
        public void PsTouch()
        {
			if(touch!=null)
			{
            	touch.Play();
			}
			else
			{
				Debug.Log("touch is null");
			}
        }

		public void PsTouchReverse()
		{
			if(touchReverse!=null)
			{
				touchReverse.Play();
			}
			else
			{
				Debug.Log("touchReverse is null");
			}
		}

		public void PsUiTouch()
        {
			if(uiTouch!=null)
			{
            	uiTouch.Play();
			}
			else
			{
				Debug.Log("uiTouch is null");
			}
        }

		public void PsUiTouchB()
		{
			if(uiTouchB!=null)
			{
				uiTouchB.Play();
			}
			else
			{
				Debug.Log("uiTouchB is null");
			}
		}

		/// <summary>
		/// true starts the sound only when it is not already playing, so repeated calls do not
		/// restart it; false stops it.
		/// </summary>
		public void PsAirplane(bool play)
		{
			if (airplane != null) 
			{
				if (play)
				{
					if (!airplane.isPlaying)
					{
						airplane.Play();
					}
				}
				else
				{
					airplane.Stop();
				}
			}
			else
			{
				Debug.Log("airplane is null");
			}
		}

		/// <summary>
		/// Same start-once and stop toggle as PsAirplane, for the shine source.
		/// </summary>
		public void PsGiftShine(bool play)
		{
			if(shine!=null)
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
				Debug.Log("shine is null");
			}
		}

		/// <summary>
		/// A call while the clip is still playing stops it and starts it again from the beginning.
		/// </summary>
		public void PsOpenGift()
		{
			if (openGift!=null)
			{
				if (!openGift.isPlaying)
				{
					openGift.Play();
				}
				else
				{
					openGift.Stop();
					openGift.Play();
				}
			}
			else
			{
				Debug.Log("openGift is null");
			}
		}

		/// <summary>
		/// Picks index 0, 1 or 2 at random, so dress needs at least three entries; unlike the voice
		/// pickers, it may repeat the same clip.
		/// </summary>
		public void PsDress()
		{
			if (dress != null) 
			{
				dress [UnityEngine.Random.Range (0, 3)].Play ();
			} 
			else 
			{
				Debug.Log ("dress null");	
			}


		}

		/// <summary>
		/// Unlike PsAirplane, play true calls Play even while the drum is already playing, which
		/// restarts it.
		/// </summary>
		public void PsTambor(bool play)
		{
			if(tambor!=null)
			{
				if (play)
				{
					tambor.Play();
				}
				else
				{
					tambor.Stop();
				}
			}
			else
			{
				Debug.Log("tambor null");
			}
		}
		
		/// <summary>
		/// reset true only sets pitch back to 1 and plays nothing. Every other call plays and then
		/// raises pitch by 0.2, so three calls after a reset leave the pitch at 1.6.
		/// </summary>
		public void PsIncreasePoints(bool reset)
		{
			if (increasePoints!=null)
			{
				if (reset) 
				{
					increasePoints.pitch = 1f;
				} 
				else 
				{
					increasePoints.Play();
					increasePoints.pitch+=0.2f;
				}
			}
			else
			{
				Debug.Log("increasePoints is null");
			}
		}

		/// <summary>
		/// Starts the waves if silent, then adds 0.1 volume about every 0.01 s, at least one frame
		/// per step, until volume reaches 1; from 0 that takes ten steps. It has no null check of
		/// its own and is started only from PsAmbientBeach, which checks seawaves first.
		/// </summary>
		IEnumerator FadeOn() 
		{  

			if (!seawaves.isPlaying)
			{
				seawaves.Play();
			}
			while (seawaves.volume<1.0f) 
			{
				seawaves.volume = seawaves.volume+0.1f;
				yield return new WaitForSeconds(.01f); 
			}
		}
		
		/// <summary>
		/// Lowers volume by 0.1 per step until it reaches 0, then stops the source so it does not
		/// keep playing at zero volume.
		/// </summary>
		IEnumerator FadeOut() 
		{  
			while (seawaves.volume>0.0f) 
			{
				seawaves.volume = seawaves.volume-0.1f;
				yield return new WaitForSeconds(.01f); 
			}
			if (seawaves.isPlaying)
			{
				seawaves.Stop();
			}
		}

		/// <summary>
		/// The fades are started by name so that StopCoroutine with the same string can cancel the
		/// opposite fade first. Without that, FadeOn and FadeOut could run together and push the
		/// volume in opposite directions.
		/// </summary>
		public void PsAmbientBeach(bool play)
		{

			if (seawaves!=null)
			{
				if (play)
				{
					StopCoroutine ("FadeOut");
					StartCoroutine ("FadeOn");
				}
				else
				{
					// When the source is already silent, no fade runs and the source is simply
					// stopped.
					if (seawaves.volume>0.0f)
					{
						StopCoroutine ("FadeOn");
						StartCoroutine ("FadeOut");
					}
					else
					{
						if (seawaves.isPlaying)
						{
							seawaves.Stop();
						}

					}
				}
			}
			else
			{
				Debug.Log("seawaves is null");
			}


		}

		//r6
		public void PsR6Voice(bool win)
		{
			// Element 0 is the win voice and element 1 the lose voice, so r6voices needs at least
			// two entries.
			if	(r6voices!=null)
			{
				if (win)
				{
					r6voices[0].Play();
				}
				else
				{
					r6voices[1].Play();
				}
			}
			else
			{
				Debug.Log("soloWinVoice is null");
			}
		}

		public void PsSoloMinionWin()
		{
			if	(soloWinVoice!=null)
			{
				soloWinVoice.Play();
			}
			else
			{
				Debug.Log("soloWinVoice is null");
			}
		}

		public void PsMinionFail()
		{
			if(minfail!=null)
			{
				minfail.Play();
			}
			else
			{
				Debug.Log("minfail is null");
			}
		}

		public void PsMinionWin()
		{
			if (minwin!=null)
			{
				minwin.Play();
			}
			else
			{
				Debug.Log("minwin is null");
			}
		}



		/// <summary>
		/// Both sources must be assigned even though only one plays: true plays correct and false
		/// plays fail.
		/// </summary>
		public void PsCorrectVoice(bool play)
		{
			if (correct!=null && fail!=null)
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
				Debug.Log("correct//fail is null");
			}
		}

		/// <summary>
		/// idChar indexes voiceWin or voiceLose directly, so it must be within the length of the
		/// chosen array, and both arrays must be non-null.
		/// </summary>
		public void PsCharVoice(int idChar, bool win)
		{
			if(voiceWin!=null && voiceLose!=null)
			{
				if (win)
				{
					voiceWin[idChar].Play();
				}
				else
				{
					voiceLose[idChar].Play();
				}
			}
			else
			{
				Debug.Log("ramwin//ramlose is null");
			}

		}

		/// <summary>
		/// Uses the same no-repeat draw as PsFootSteps, but over 0 to 3, and shares vozanterior
		/// with it; mvoices needs at least four entries.
		/// </summary>
		public void PsMvoices()
		{
			do {
				random = UnityEngine.Random.Range (0, 4);
				
			} while (random==vozanterior);

			if (mvoices != null) {
				mvoices [random].Play ();
			} else {
				Debug.Log ("mvoices null");
			}
			
			vozanterior = random;
		}

		public void PsWinVoice(bool win)
		{
			if (winvoice!=null && failvoice!=null)
			{
				if (win)
				{
					winvoice.Play();
				}
				else
				{
					failvoice.Play ();
				}

			}
			else
			{
				Debug.Log("winvoice//failvoice is null");
			}

		}

		public void PsCut()
		{
			if (cut!=null)
			{
				cut.Play();
			}
			else
			{
				Debug.Log("cut is null");
			}
		}

		public void PsHeadPhones()
		{
			if (headphones != null) 
			{
				headphones.Play ();
			} 
			else 
			{
				Debug.Log ("headphones is null");
			}
		}

		public void PsRotate()
		{
			if (rotate != null) 
			{
				rotate.Play ();
			} 
			else 
			{
				Debug.Log ("rotate is null");
			}
		}

		/// <summary>
		/// mode true selects the single sounds and false the multi sounds; succes then chooses fill
		/// over fail within that pair, so PsFill(true, false) plays multifill.
		/// </summary>
		public void PsFill(bool succes, bool mode)
		{
			if (mode)
			{
				if(succes)
				{
					if(singlefill!=null)
					{
						singlefill.Play();
					}
					else
					{
						Debug.Log("singlefill is null");
					}
				}
				else
				{
					if(singlefail!=null)
					{
						singlefail.Play();
					}
					else
					{
						Debug.Log("singlefail is null");
					}
				}
			}
			else
			{
				if(succes)
				{
					if(multifill!=null)
					{
						multifill.Play();
					}
					else
					{
						Debug.Log("multifill is null");
					}

				}
				else
				{
					if(multifail!=null)
					{
						multifail.Play();
					}
					else
					{
						Debug.Log("multifail is null");
					}
				}
			}
		}

		public void PsMinionAppear()
		{
			if (appear != null) {
				appear.Play ();
			} else {
				Debug.Log ("appear is null");
			}
		}

		/// <summary>
		/// tone indexes sing directly and must be in range; a null element is logged instead of
		/// played.
		/// </summary>
		public void PsSing(int tone)
		{
			if (sing != null) 
			{
				if (sing [tone] != null) 
				{
					sing [tone].Play ();
				} 
				else 
				{
					Debug.Log ("sing[tone] is null");	
				}
			} 
			else 
			{
				Debug.Log ("array sing is null");
			}
		}

		/// <summary>
		/// true plays connect even while it is already playing, which restarts it; false stops it.
		/// </summary>
		public void PSConnect(bool play)
		{
			if (connect != null)
			{
				if (play)
				{
					connect.Play();
				}
				else
				{
					connect.Stop();
				}
			}
			else
			{
				Debug.Log ("connect is null");
			}
		}

		public void PSConnectSucces()
		{
			if(connectSucces!=null)
			{
				connectSucces.Play();
			}
			else
			{
				Debug.Log ("connectSucces is null");
			}
		}

		public void PSPlop ()
		{
			if(plop!=null)
			{
				plop.Play();
			}
			else
			{
				Debug.Log ("plop is null");
			}
		}




		public void PsSlide()
		{
			if(woosh!=null)
			{
				woosh.Play();
			}
			else
			{
				Debug.Log("woosh is null");
			}
		}
		
		public void PsHitBall()
		{
			if(hitball!=null)
			{
				hitball.Play();
			}
			else
			{
				Debug.Log("hitball is null");
			}
		}

		public void PsGolf()
		{
			if(golf!=null)
			{
				golf.Play();
			}
			else
			{
				Debug.Log("golf is null");
			}
		}

		public void PsGolfB()
		{
			if(golfB!=null)
			{
				golfB.Play();
			}
			else
			{
				Debug.Log("golfB is null");
			}
		}

		/// <summary>
		/// Calls are ignored while the fall sound is still playing, so overlapping calls do not cut
		/// it off.
		/// </summary>
		public void PSMinionFall()
		{
			if(minionfall!=null)
			{
				if (!minionfall.isPlaying)
				{
					minionfall.Play();
				}
			}
			else
			{
				Debug.Log("minionfall is null");
			}
		}

		public void PsBoing()
		{
			if(boing!=null)
			{
				boing.Play();
			}
			else
			{
				Debug.Log("boing is null");
			}
		}


	// Methods 
	void Awake()
	{
		// Reading Instance runs AudioManager's static constructor if it has not run yet, so the
		// manager exists before this assignment. A later SoundController's Awake would replace
		// this reference.
		AudioManager.Instance.soundController = this;
	}

	void Update()
	{

	}
}
