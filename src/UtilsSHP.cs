using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's helpers; the ones shared with UtilsIXROVEL are written there.
/// </summary>
public static class UtilsSHP {

	public static string[] GetLinesFromFile(string resourcePath){
		return UtilsIXROVEL.GetLinesFromFile (resourcePath);
	}

	public static void LoadListOrdered(out List<MiniGameBase> listOrdered, List<MiniGameBase> listMiniGames){
		UtilsIXROVEL.LoadListOrdered (out listOrdered, listMiniGames);
	}

	public static void Shuffle<T>(List<T> list){
		UtilsIXROVEL.Shuffle (list);
	}

	/// <summary>
	/// Removes random elements in place until at most maxElements are left.
	/// </summary>
	public static void ReduceList<T>(List<T> list, int maxElements){
		while (list.Count > maxElements)
			list.RemoveAt (Random.Range (0, list.Count));
	}

	/// <summary>
	/// The ad test-device id only exists on an Android device; there is none here.
	/// </summary>
	public static string GetAndroidAdMobID(){
		return "";
	}
}
