/*
 * Every analytics event is written to Unity's log through one private helper. Each public method
 * passes its arguments on to it in their parameter order, so the logged line lists values in the
 * same order as the signature. The class keeps no state, needs no setup, and its calls can come in
 * any order.
 */
using UnityEngine;

/// <summary>
/// Analytics events of the game. No analytics service is here, so each event is written to the log
/// with its values.
/// </summary>
public static class AnaliticsManager {

	/// <summary>
	/// The values are joined with ", " after the event name and a colon. For example,
	/// MiniGameStarted(2, "x", "Single") logs "Analytics MiniGameStarted: 2, x, Single". An event
	/// with no values, such as StartAnalitics, leaves the line ending in ": ".
	/// </summary>
	private static void Log(string eventName, params object[] values){
		Debug.Log ("Analytics " + eventName + ": " + string.Join (", ", values));
	}

	public static void StartAnalitics(){
		Log ("StartAnalitics");
	}

	public static void MiniGameStarted(int difficultyLevel, string idMinigame, string mode){
		Log ("MiniGameStarted", difficultyLevel, idMinigame, mode);
	}

	/// <summary>
	/// The six values appear in signature order, with success written as True or False, so the same
	/// event can be told apart by its last two fields.
	/// </summary>
	public static void MiniGameFinished(int difficultyLevel, int numGames, string idMinigame, string mode, bool success, string difficultyMode){
		Log ("MiniGameFinished", difficultyLevel, numGames, idMinigame, mode, success, difficultyMode);
	}

	public static void GameOver(int difficultyLevel, int numGames){
		Log ("GameOver", difficultyLevel, numGames);
	}

	/// <summary>
	/// Both happiness figures are logged side by side: the run's earnings first, then the overall
	/// total.
	/// </summary>
	public static void HomePauseButton(int difficultyLevel, int numGames, int earnedHappiness, int totalHappinessEarned){
		Log ("HomePauseButton", difficultyLevel, numGames, earnedHappiness, totalHappinessEarned);
	}

	public static void PartyStarted(int idLongParty, int numPlayers){
		Log ("PartyStarted", idLongParty, numPlayers);
	}

	public static void PartyFinished(int idLongParty, int numPlayers){
		Log ("PartyFinished", idLongParty, numPlayers);
	}

	public static void TutorialStarted(string tutorial){
		Log ("TutorialStarted", tutorial);
	}

	public static void TutorialFinished(string tutorial){
		Log ("TutorialFinished", tutorial);
	}

	public static void MinigameBought(string idMinigame, string type, int totalHappinessSpent){
		Log ("MinigameBought", idMinigame, type, totalHappinessSpent);
	}

	public static void AccessoryBought(string idAccessory, int totalHappinessSpent){
		Log ("AccessoryBought", idAccessory, totalHappinessSpent);
	}

	public static void ItemBought(string idItem, int totalHappinessSpent){
		Log ("ItemBought", idItem, totalHappinessSpent);
	}

	public static void BuyShop(string productId, bool shopItem){
		Log ("BuyShop", productId, shopItem);
	}

	public static void BuyCostume(string idOutfit){
		Log ("BuyCostume", idOutfit);
	}

	/// <summary>
	/// The flag is logged as True or False after the item id. The logged value is only as
	/// meaningful as the caller's argument.
	/// </summary>
	public static void HappinessCollected(string itemId, bool full){
		Log ("HappinessCollected", itemId, full);
	}

	public static void AchievementCollected(string idAchievement, string stage){
		Log ("AchievementCollected", idAchievement, stage);
	}

	public static void BeachPlane(){
		Log ("BeachPlane");
	}

	public static void BeachPlaneButton(){
		Log ("BeachPlaneButton");
	}

	public static void LeaderboardsButton(){
		Log ("LeaderboardsButton");
	}

	public static void FacebookConnect(string userId, string name, string gender){
		Log ("FacebookConnect", userId, name, gender);
	}

	public static void FacebookSend(bool sent){
		Log ("FacebookSend", sent);
	}

	public static void NotificationsButton(bool active){
		Log ("NotificationsButton", active);
	}

	public static void RateUsPanel(bool rated){
		Log ("RateUsPanel", rated);
	}

	/// <summary>
	/// Like every other method here, this logs its values as given. No call reaches a service, so
	/// nothing can fail beyond writing to the log.
	/// </summary>
	public static void SharePanel(string typePanel, bool shared){
		Log ("SharePanel", typePanel, shared);
	}
}
