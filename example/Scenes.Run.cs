// The single-player run's screens: the finish panel's hearts and the level strips of the finish panel and
// the game over.
using UnityEngine;

public static partial class Scenes
{
    static partial void RunParts(MenuDirector menu, GameDirector game)
    {
        PanelGameScene scene = game.panelGameScene;
        scene.panelFinishGame.listHearts = Build.Many<UIHeart>("Heart", scene.panelFinishGame.transform, 3);
        foreach (BarProgressLevel bar in new[] { scene.panelFinishGame.barProgressLevel, scene.panelGameOver.barProgressLevel })
        {
            // Indices up to 12 are read; two-digit names keep the table's name order.
            bar.listLevels = Build.Many<LevelProgress>("Level", bar.tableLevels.transform, 13);
            foreach (LevelProgress level in bar.listLevels) level.name = "Level" + level.name.Substring(5).PadLeft(2, '0');
        }
    }
}
