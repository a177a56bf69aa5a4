using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// General helpers: data files, play orders, lists and screen positions. UtilsSHP hands its
/// shared helpers on to these.
/// </summary>
public static class UtilsIXROVEL {

	/// <summary>
	/// Reads a text file from Resources and returns its lines, without '\r' and without empty
	/// lines, so parsers can split every line.
	/// </summary>
	public static string[] GetLinesFromFile(string resourcePath){
		TextAsset file = Resources.Load (resourcePath) as TextAsset;
		return file.text.Replace ("\r", "").Split (new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
	}

	/// <summary>
	/// A new random order of the unlocked minigames; with none unlocked it takes the whole list, so
	/// the result is never empty.
	/// </summary>
	public static void LoadListOrdered(out List<MiniGameBase> listOrdered, List<MiniGameBase> listMiniGames){
		listOrdered = listMiniGames.FindAll (m => m.isUnlocked);
		if (listOrdered.Count == 0)
			listOrdered = new List<MiniGameBase> (listMiniGames);
		Shuffle (listOrdered);
	}

	public static void Shuffle<T>(List<T> list){
		for (int i = list.Count - 1; i > 0; i--) {
			int j = UnityEngine.Random.Range (0, i + 1);
			T temp = list [i];
			list [i] = list [j];
			list [j] = temp;
		}
	}

	/// <summary>
	/// Single slots are named by the minigame's code (B1..B8); the party slots take the party games
	/// of that character in list order. Null hides the slot.
	/// </summary>
	public static MiniGameBase FindMinigame(Structs.ModeGame mode, string codeChar, int number){
		List<MiniGameBase> list = GameManager.Instance.gameDirector.listMiniGames;
		if (mode == Structs.ModeGame.Cooperative)
			list = GameManager.Instance.multiGameDirector.listMiniGamesCoop;
		else if (mode == Structs.ModeGame.Versus)
			list = GameManager.Instance.multiGameDirector.listMiniGamesVersus;

		int found = 0;
		foreach (MiniGameBase minigame in list) {
			if (mode == Structs.ModeGame.Single) {
				if (minigame.idAnalitics == codeChar + number)
					return minigame;
			} else if (minigame.idAnalitics.StartsWith (codeChar) && ++found == number) {
				return minigame;
			}
		}
		return null;
	}

	public static Vector3 GetWorldPos(Vector2 screenPosition){
		return Camera.main.ScreenToWorldPoint (screenPosition);
	}
}
