// The minigame prefabs of the scene's lists, each with its panel and info panel and the children, tags and
// inspector values its code reads. The games' own parts are in PrefabsB.cs and PrefabsLR.cs.
using System.Collections.Generic;
using Structs;
using UnityEngine;

public static partial class MiniGames
{
    /// <summary>GameDirector.listMiniGames: the first-run tutorial plays indices 9 (a B2FindBit), 12 and 1.</summary>
    public static List<MiniGameBase> Single()
    {
        return new List<MiniGameBase> { B1(), R8(), B3(), B4(), B5(), B6(), B7(), B8(), L1(), B2(), L2(), R3(), R6(), R7(), R5() };
    }

    public static List<MiniGameBase> Coop() { return new List<MiniGameBase> { B1Coop(), B2Coop(), R2Coop(), R6Coop() }; }

    public static List<MiniGameBase> Versus() { return new List<MiniGameBase> { B3Versus(), B8Versus(), L8Versus(), R3Versus() }; }

    /// <summary>A minigame prefab with its panel prefab and info panel prefab (one time bar, or one per
    /// player in versus), filled. Its character follows its code: R is Ram (0), B is Bit (1), L is Light (2).</summary>
    static T Game<T, TPanel>(string code, ModeGame mode) where T : MiniGameBase where TPanel : PanelMiniGameBase
    {
        T game = Build.Template<T>(code + mode);
        game.idAnalitics = code;
        game.modeGame = mode;
        game.idCharacter = "RBL".IndexOf(code[0]);
        game.mainColorBackground = Color.grey;
        TPanel panel = Build.Template<TPanel>("Panel" + code + mode);
        panel.CodeGame = code;
        // A round lasts 10 s of bar (barSpeed is the share of the bar drained per second).
        panel.barSpeed = 0.1f;
        panel.showInfoInit = true;
        panel.panelInfoGamePrefab = mode == ModeGame.Versus
            ? (PanelInfoGameBase)Build.Fill(Build.Template<PanelInfoGameMulti>("PanelInfo" + code + mode))
            : Build.Fill(Build.Template<PanelInfoGameSingle>("PanelInfo" + code + mode));
        Build.Fill(panel);
        game.panelPrefab = panel;
        Build.Fill(game);
        return game;
    }
}
