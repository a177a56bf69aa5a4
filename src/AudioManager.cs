/*
 * Holds one global audio hub. A static constructor finds or creates a GameObject named
 * AudioManager and caches its component, and SoundController stores itself in that component from
 * its own Awake. Awake keeps the object alive across scene loads, and pause and resume act on all
 * audio at once through AudioListener.pause.
 */
using UnityEngine;

/*
*	Singleton object that handling all game sounds
* 	Use AudioManager.Instance.soundController
*/

public class AudioManager : MonoBehaviour {

    // internal variables // 
    private AudioListener audioListener;

    // references to all sound controllers
    public SoundController soundController;
	public R1_Audio_Controller r1Controller;
	public R2_Audio_Controller r2Controller;
    public R3_Audio_Controller r3Controller;
    public R4_Audio_Controller r4Controller;
    public R5_Audio_Controller r5Controller;
    public MusicController musicController;

    // singleton stuff
    private static AudioManager instance;
    public static AudioManager Instance 
    { 
       get 
       {
            return instance;
       }
    }
    /// <summary>
    /// Runs once, before the first use of Instance, so a scene object with that exact name is
    /// reused instead of a second one being made.
    /// </summary>
    static AudioManager()
    {
        GameObject container = GameObject.Find("AudioManager");
        if (container == null)
            container = new GameObject("AudioManager",typeof(AudioManager));

        instance = container.GetComponent<AudioManager>();
    }

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    // methods
    public void PauseSounds()
    {
        AudioListener.pause = true;
    }
    public void PlaySounds()
    {
        AudioListener.pause = false;
    }
}
