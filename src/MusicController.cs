using UnityEngine;

/// <summary>
/// Music player. Each PM method plays or stops its assigned source or logs the field name when that
/// source is unassigned, so a missing clip never stops the caller.
/// </summary>
public class MusicController : MonoBehaviour {

	public AudioSource menu;
	public AudioSource ingame;
	public AudioSource beach;
	public AudioSource logo;
	public AudioSource gameOver;
	public AudioSource stingerGOver;
	public AudioSource stingerGift;
	public AudioSource stingerGiftB;

	void Awake()
	{
		AudioManager.Instance.musicController = this;
	}

	private void Play(AudioSource source, string sourceName, bool play, float delay)
	{
		if (source != null)
		{
			if (play)
				source.PlayDelayed(delay);
			else
				source.Stop();
		}
		else
		{
			Debug.Log(sourceName + " is null");
		}
	}

	// The menu loop replaces whatever music was playing.
	public void PMMenu()
	{
		Play(ingame, "ingame", false, 0f);
		Play(gameOver, "gameOver", false, 0f);
		Play(menu, "menu", true, 0f);
	}

	public void PMIngame(bool play)
	{
		Play(menu, "menu", !play, 0f);
		Play(ingame, "ingame", play, 0f);
	}

	public void PMBeach(bool play)
	{
		Play(menu, "menu", !play, 0f);
		Play(beach, "beach", play, 0f);
	}

	public void PMLogo()
	{
		Play(logo, "logo", true, 0f);
	}

	// The delay is in seconds and counts from this call.
	public void PMGameOver(bool play, float delay)
	{
		Play(ingame, "ingame", false, 0f);
		Play(gameOver, "gameOver", play, delay);
	}

	public void PMStingerGOver()
	{
		Play(ingame, "ingame", false, 0f);
		Play(stingerGOver, "stingerGOver", true, 0f);
	}

	public void PMStingerGift()
	{
		Play(stingerGift, "stingerGift", true, 0f);
	}

	public void PMStingerGiftB()
	{
		Play(stingerGiftB, "stingerGiftB", true, 0f);
	}
}
