// Stands in for the game's ad service (rewarded videos); no ad network is here.
using UnityEngine;

/// <summary>
/// Rewarded videos. No video is loaded unless loadedVideo is set, naming the result the video will
/// give; showing it answers through EventsManager.OnVideoRewarded.
/// </summary>
public class AdsManager : MonoBehaviour {

	public enum ResponseVideoRewards {
		Rewarded,
		Failed,
		Closed
	}

	public ResponseVideoRewards? loadedVideo;

	public static AdsManager instance;

	/// <summary>
	/// Runs once, on the first use of the type, like AudioManager.
	/// </summary>
	static AdsManager () {
		GameObject container = GameObject.Find ("AdsManager");
		if (container == null)
			container = new GameObject ("AdsManager", typeof(AdsManager));
		instance = container.GetComponent<AdsManager> ();
	}

	void Awake () {
		DontDestroyOnLoad (this.gameObject);
	}

	public bool isRewardedVideoLoaded () {
		return loadedVideo != null;
	}

	/// <summary>
	/// A video plays once; with none loaded nothing is rewarded.
	/// </summary>
	public void showRewardBasedVideo () {
		ResponseVideoRewards result = loadedVideo ?? ResponseVideoRewards.Failed;
		loadedVideo = null;
		EventsManager.CastVideoRewarded (result);
	}
}
