// The L and R minigame prefabs (Light's and Ram's games).
using Structs;

public static partial class MiniGames
{
    static MiniGameBase L1() { return Game<L1Runner, PanelL1Runner>("L1", ModeGame.Single); }
    static MiniGameBase L2() { return Game<L2Ski, PanelMiniGameBase>("L2", ModeGame.Single); }
    static MiniGameBase L8Versus() { return Game<L8TennisMulti, PanelL8Tennis>("L8", ModeGame.Versus); }
    static MiniGameBase R2Coop() { return Game<R2ChargePhoneMulti, PanelR2ChargePhoneMulti>("R2", ModeGame.Cooperative); }
    static MiniGameBase R3() { return Game<R3HowMany, PanelR3HowMany>("R3", ModeGame.Single); }
    static MiniGameBase R3Versus() { return Game<R3HowManyMulti, PanelR3HowManyMulti>("R3", ModeGame.Versus); }
    static MiniGameBase R5() { return Game<R5ConnectWires, PanelR5ConnectWires>("R5", ModeGame.Single); }
    static MiniGameBase R6() { return Game<R6UnlockSafe, PanelR6UnlockSafe>("R6", ModeGame.Single); }
    static MiniGameBase R6Coop() { return Game<R6UnlockSafeMulti, PanelR6UnlockSafeMulti>("R6", ModeGame.Cooperative); }
    static MiniGameBase R7() { return Game<R7UnlockPhone, PanelR7UnlockPhone>("R7", ModeGame.Single); }
    static MiniGameBase R8() { return Game<R8Call, PanelR8Call>("R8", ModeGame.Single); }
}
