/*
 * Shared enums for minigame results, play modes, party type, difficulty and gesture type.
 */
namespace Structs {

	public enum ResultGame {
		None,
		Success,
		Lose,
		WinPlayer1,
		WinPlayer2
	}

	public enum ModeGame {
		Single,
		Cooperative,
		Versus
	}

	public enum PartyGame {
		Single,
		Multiplayer
	}

	public enum DifficultyMode {
		Easy,
		Medium,
		Hard
	}

	public enum TypeGesture {
		None
	}
}
