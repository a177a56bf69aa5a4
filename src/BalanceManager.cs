/// <summary>
/// Numbers and formulas of the game's economy and difficulty. The game gives none of them; these
/// are the plainest values that let every part of the game play: rewards and difficulty steps every five
/// wins, costs rising by a fixed step.
/// </summary>
public static class BalanceManager {

	public const float timeTextTutorial = 1f;
	public const int numHappinessPerHour = 10;
	public const int maxHoursToFull = 6;
	public const int maxLevelEasyUnlockMedium = 5;
	public const int maxLevelMediumUnlockHard = 5;

	/// <summary>
	/// Happiness paid by the numReward-th streak reward (one every 5 won minigames).
	/// </summary>
	public static int AmountHappiness(int numReward){
		return 10 * numReward;
	}

	public static int CalculateGiftItemCost(int numGiftsOpened){
		return 100 * (numGiftsOpened + 1);
	}

	/// <summary>
	/// The difficulty goes up by one every 5 minigames won in a run.
	/// </summary>
	public static bool CheckChangeDifficulty(int numGamesWon){
		return numGamesWon > 0 && numGamesWon % 5 == 0;
	}
}
