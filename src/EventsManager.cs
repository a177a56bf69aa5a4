/*
 * Keeps the game's events as public static delegate fields that any object can subscribe to, and
 * raises each one through a matching Cast method. Because the fields are static, their handlers
 * survive scene loads. A hook registered in the static constructor strips out handlers whose Unity
 * object was destroyed, after every scene load. Every access to a field runs that constructor
 * first, so the hook is in place before any handler can be added.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Reflection;

public static class EventsManager {

	public delegate void ActionEventColor(Color color);

	public static Action OnActiveProfileAlert;
	public static Action OnActiveStageAlert;
	public static Action OnChangeAvatar;
	public static ActionEventColor OnChangeBackgroundColor;
	public static Action<int, int, int, int> OnChangeCharacter;
	public static Action<string> OnChangeFriend;
	public static Action OnChangeLanguage;
	public static Action OnChangePlayerStats;
	public static Action OnChangeSound;
	public static Action OnFinishHalfTransition;
	public static Action OnFinishFullTransition;
	public static Action<Structs.ResultGame> OnFinishGame;
	public static Action OnGoHome;
	public static Action<AdsManager.ResponseVideoRewards> OnVideoRewarded;
	public static Action<Structs.ResultGame> OnEndGame;
	public static Action OnEndBarTime;
	public static Action<bool> OnPauseGame;

	// The handlers of the objects a scene load destroyed go with them, since these fields outlive
	// the scene (the debug switches reload GameFinal).
	static EventsManager(){
		// Registered once, when the type is first used, and never removed.
		SceneManager.sceneLoaded += (scene, mode) => DropDestroyed ();
	}

	static void DropDestroyed(){
		// Every public static field of this class is a delegate type, so the cast on the next line
		// holds for all of them.
		foreach (FieldInfo field in typeof(EventsManager).GetFields (BindingFlags.Public | BindingFlags.Static)) {
			Delegate handlers = (Delegate)field.GetValue (null);
			if (handlers == null)
				continue;
			// GetInvocationList returns a separate array, so removing from handlers while looping
			// does not disturb the loop. Handlers of static methods have a null Target and are
			// kept, as are handlers on plain C# objects. Only Unity objects that compare equal to
			// null are dropped, and that includes destroyed ones.
			foreach (Delegate h in handlers.GetInvocationList ())
				if (h.Target is UnityEngine.Object && (UnityEngine.Object)h.Target == null)
					handlers = Delegate.Remove (handlers, h);
			// If every handler was dropped, Delegate.Remove has left null, and the field is
			// cleared.
			field.SetValue (null, handlers);
		}
	}

	// Each cast copies the delegate first, since handlers often remove themselves while it runs.
	public static void CastActiveProfileAlert(){
		Action h = OnActiveProfileAlert;
		if (h != null) h ();
	}

	public static void CastActiveStageAlert(){
		Action h = OnActiveStageAlert;
		if (h != null) h ();
	}

	public static void CastChangeAvatar(){
		Action h = OnChangeAvatar;
		if (h != null) h ();
	}

	public static void CastChaneBackgroundColor(Color color){
		ActionEventColor h = OnChangeBackgroundColor;
		if (h != null) h (color);
	}

	/// <summary>
	/// Arguments reach handlers in the order character, outfit, head, accessory.
	/// </summary>
	public static void CastChangeCharacter(int idCharacter, int idOutfit, int idHead, int idAcc){
		Action<int, int, int, int> h = OnChangeCharacter;
		if (h != null) h (idCharacter, idOutfit, idHead, idAcc);
	}

	public static void CastChangeFriend(string userId){
		Action<string> h = OnChangeFriend;
		if (h != null) h (userId);
	}

	public static void CastChangeLanguage(){
		Action h = OnChangeLanguage;
		if (h != null) h ();
	}

	public static void CastChangePlayerStats(){
		Action h = OnChangePlayerStats;
		if (h != null) h ();
	}

	public static void CastChangeSound(){
		Action h = OnChangeSound;
		if (h != null) h ();
	}

	public static void CastFinishHalfTranstion(){
		Action h = OnFinishHalfTransition;
		if (h != null) h ();
	}

	public static void CastFinishFullTranstion(){
		Action h = OnFinishFullTransition;
		if (h != null) h ();
	}

	public static void CastFinishGame(Structs.ResultGame result){
		Action<Structs.ResultGame> h = OnFinishGame;
		if (h != null) h (result);
	}

	public static void CastGoHome(){
		Action h = OnGoHome;
		if (h != null) h ();
	}

	/// <summary>
	/// AdsManager.showRewardBasedVideo raises this once per shown video, with Failed when none was
	/// loaded.
	/// </summary>
	public static void CastVideoRewarded(AdsManager.ResponseVideoRewards response){
		Action<AdsManager.ResponseVideoRewards> h = OnVideoRewarded;
		if (h != null) h (response);
	}

	public static void CastEndGame(Structs.ResultGame result){
		Action<Structs.ResultGame> h = OnEndGame;
		if (h != null) h (result);
	}

	public static void CastEndBarTime(){
		Action h = OnEndBarTime;
		if (h != null) h ();
	}

	/// <summary>
	/// One event covers both pausing and resuming; the flag tells handlers which one happened.
	/// </summary>
	public static void CastPauseGame(bool isPaused){
		Action<bool> h = OnPauseGame;
		if (h != null) h (isPaused);
	}
}
