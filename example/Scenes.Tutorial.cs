// The scene's parts for the menu pages, the first-run tutorial, the testing menu and the log viewer: the
// bottom bar's colours, the tutorial overlay and its beach pan, the hidden debug switch, the testing menu's
// buttons and the Reporter object.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    static partial void Tutorial(MenuDirector menu, TutorialDirector tutorial)
    {
        // The bottom bar's colours are scene data the code cannot tell: white for the page shown, grey for the rest.
        PanelMainMenuButtons buttons = menu.panelMainMenu.panelMainMenuButtons;
        buttons.colorSelected = Color.white;
        buttons.colorNoSelected = Color.grey;
        Build.Add<UISprite>("ButtonBack", menu.panelProfile.transform);

        // The overlay is a panel of its own over the menu; the guide's bubble is its label.
        PanelTutorial panel = tutorial.panelTutorial;
        panel.name = "PanelTutorial";
        panel.gameObject.AddComponent<UIPanel>().depth = 50;
        panel.labText.transform.SetParent(panel.widgetText.transform, false);
        // The first gift's price (BalanceManager.CalculateGiftItemCost(0)), so the tutorial's gift spends it all.
        tutorial.happinessTutorial = 100;
        // The pan runs the beach camera one screen to each side and back.
        tutorial.cameraStage = menu.cameraMainMenuController.transform;
        tutorial.leftBackground.SetParent(menu.scrollMainMenu.transform, false);
        tutorial.leftBackground.localPosition = new Vector3(-1920, 0, 0);
        tutorial.rightBackground.SetParent(menu.scrollMainMenu.transform, false);
        tutorial.rightBackground.localPosition = new Vector3(1920, 0, 0);

        // The hidden switch on the main menu: a button with nothing drawn.
        Build.Obj("ButtonDebug", menu.panelMainMenu.transform, typeof(BoxCollider));

        // The testing menu: a button per difficulty, one per minigame of each list (its index and mode are the
        // button's arguments to OnSetMiniGame) and the switch-off.
        Transform testing = menu.panelMainMenuTesting.transform;
        for (int d = 1; d <= 5; d++) Button(testing, "ButtonDif" + d, "Level " + d);
        GameDirector game = menu.GetComponentInParent<GameDirector>();
        MultiGameDirector multi = menu.GetComponentInParent<MultiGameDirector>();
        foreach (List<MiniGameBase> list in new[] { game.listMiniGames, multi.listMiniGamesCoop, multi.listMiniGamesVersus })
            for (int i = 0; i < list.Count; i++)
                Button(testing, "Test" + list[i].idAnalitics + list[i].modeGame, i + " " + list[i].idAnalitics + " " + list[i].modeGame);
        Button(testing, "ButtonDisableDebug", "Disable debug");

        // The log viewer: Reporter with the component that draws it on every GUI event.
        Build.Obj("Reporter", null, typeof(Reporter), typeof(ReporterGUI));
    }

    static void Button(Transform parent, string name, string text)
    {
        Build.Add<UILabel>("lab", Build.Add<UISprite>(name, parent).transform).text = text;
    }
}
