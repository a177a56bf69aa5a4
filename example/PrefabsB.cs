// The B minigame prefabs (Bit's games).
using Structs;

public static partial class MiniGames
{
    static MiniGameBase B1() { return Game<B1PushBits, PanelB1PushBits>("B1", ModeGame.Single); }
    static MiniGameBase B2() { return Game<B2FindBit, PanelB2FindBit>("B2", ModeGame.Single); }
    static MiniGameBase B3() { return Game<B3GroupBits, PanelB3GroupBits>("B3", ModeGame.Single); }
    static MiniGameBase B4() { return Game<B4BitHole, PanelB4BitHole>("B4", ModeGame.Single); }
    static MiniGameBase B5() { return Game<B5SameColor, PanelB5SameColor>("B5", ModeGame.Single); }
    static MiniGameBase B6() { return Game<B6CatchMinions, PanelB6CatchMinions>("B6", ModeGame.Single); }
    static MiniGameBase B7() { return Game<B7BouncingBit, PanelB7BouncingBit>("B7", ModeGame.Single); }
    static MiniGameBase B8() { return Game<B8Petanca, PanelB8Petanca>("B8", ModeGame.Single); }
    static MiniGameBase B1Coop() { return Game<B1PushBitsMulti, PanelB1PushBitsMulti>("B1", ModeGame.Cooperative); }
    static MiniGameBase B2Coop() { return Game<B2FindBitMulti, PanelB2FindBitMulti>("B2", ModeGame.Cooperative); }
    static MiniGameBase B3Versus() { return Game<B3GroupBitsMulti, PanelB3GroupBitsMulti>("B3", ModeGame.Versus); }
    static MiniGameBase B8Versus() { return Game<B8PetancaMulti, PanelB8Petanca>("B8", ModeGame.Versus); }
}
