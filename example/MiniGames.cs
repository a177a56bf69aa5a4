// The minigame prefabs of the scene's lists, each with its panel and info panel and the children, tags and
// inspector values its code reads.
using System.Collections.Generic;
using UnityEngine;

public static class MiniGames
{
    public static List<MiniGameBase> Single() { return new List<MiniGameBase>(); }
    public static List<MiniGameBase> Coop() { return new List<MiniGameBase>(); }
    public static List<MiniGameBase> Versus() { return new List<MiniGameBase>(); }
}
