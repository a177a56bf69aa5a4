// The scenes the host builds in place of Unity's scene files: "Logo", "Loading" and "GameFinal", with the
// real classes, wired as the scenes would wire them.
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Scenes
{
    public static void Register()
    {
        SceneManager.RegisterBuilder("Logo", () => Build.Obj("LogoDirector", null, typeof(LogoDirector)));
        SceneManager.RegisterBuilder("Loading", () =>
        {
            var director = Build.Obj("UIRoot", null, typeof(UIRoot), typeof(UIPanel), typeof(LoadingDirector)).GetComponent<LoadingDirector>();
            Build.Fill(director);
        });
        SceneManager.RegisterBuilder("GameFinal", GameFinal);
    }

    /// <summary>Directors first, so each has registered on GameManager in Awake before the menus wake;
    /// the main menu starts inactive and wakes when MenuDirector shows it.</summary>
    static void GameFinal()
    {
        var cameraMain = Build.Obj("Main Camera", null, typeof(Camera)).GetComponent<Camera>();
        cameraMain.tag = "MainCamera";
        cameraMain.orthographic = true;
        Build.Obj("CameraAllOver", null);

        var skeletons = Build.Add<SkeletonsDirector>("SkeletonsDirector", null);
        skeletons.listSkeCharacters = new List<SkeletonDataAsset>();
        skeletons.listSkeHeads = new List<SkeletonDataAsset>();
        for (int i = 0; i < 3; i++)
        {
            skeletons.listSkeCharacters.Add(new SkeletonDataAsset { name = "Character" + i });
            skeletons.listSkeHeads.Add(new SkeletonDataAsset { name = "Head" + i });
        }

        GameObject beach = Build.Obj("ScrollMainMenu", null);
        var characters = Build.Add<CharacterDirector>("CharacterDirector", null);
        characters.listCharacters = new List<CharacterMainMenu>();
        string[] codes = { "R", "B", "L" }, names = { "Ram", "Bit", "Light" };
        for (int i = 0; i < 3; i++)
        {
            var c = Build.Fill(Build.Add<CharacterMainMenu>("Char" + names[i], beach.transform));
            c.codeChar = codes[i];
            c.idCharacter = i;
            c.characterName = names[i];
            c.spriteTransitionMsg = "Transition" + names[i];
            c.spriteBuyBackground = "BuyBackground" + names[i];
            c.textureTransition = new Texture2D(4, 4) { name = "Transition" + names[i] };
            c.colorBackgrounds = Color.grey;
            // Three of each look to pick from: the plainest numbers that give the gifts and the shop choices.
            c.amountOutfits = c.amountHeads = c.amountAccesories = 3;
            characters.listCharacters.Add(c);
        }

        var stage = Build.Fill(Build.Add<StageDirector>("StageDirector", beach.transform));
        stage.currentStage = Build.Add<Stage>("Stage", stage.transform);
        stage.currentStage.listItems = new List<ItemStage>();

        // FacebookDirector registers in its Start, which must come before TutorialDirector's: resuming the
        // first tutorial changes the happiness total, whose setter submits the score through it.
        Build.Fill(Build.Add<FacebookDirector>("FacebookDirector", null));
        var tutorial = Build.Fill(Build.Add<TutorialDirector>("TutorialDirector", null));

        var ui = Build.Obj("UIDirector", null, typeof(UIRoot), typeof(GameDirector), typeof(MultiGameDirector));
        var game = Build.Fill(ui.GetComponent<GameDirector>());
        game.listMiniGames = MiniGames.Single();
        var multi = Build.Fill(ui.GetComponent<MultiGameDirector>());
        multi.listMiniGamesCoop = MiniGames.Coop();
        multi.listMiniGamesVersus = MiniGames.Versus();
        var transition = Build.Fill(Build.Add<PanelShowTransiton>("PanelShowTransiton", ui.transform));
        transition.timeTransition = 0.5f;

        var audio = Build.Obj("Audio", null, typeof(SoundController), typeof(MusicController));
        Build.Fill(audio.GetComponent<SoundController>());
        Build.Fill(audio.GetComponent<MusicController>());
        Build.Fill(Build.Add<PurchaseDirector>("PurchaseDirector", null));
        Build.Fill(Build.Add<PlaneDirector>("PlaneDirector", ui.transform));

        var menu = Build.Add<MenuDirector>("MenuDirector", ui.transform);
        menu.mainCameraBackground = cameraMain;
        menu.scrollMainMenu = beach;
        menu.panelMainMenu = Build.Fill(Build.Add<PanelMainMenu>("PanelMainMenu", ui.transform));
        menu.panelMainMenu.gameObject.SetActive(false);
        Build.Fill(menu, "scrollMainMenu");
        Menus(menu);
        RunParts(menu, game);
        Party(menu, multi);
        Shop(menu);
        Stage(menu, stage);
        Profile(menu);
        Settings(menu);
        Tutorial(menu, tutorial);
    }

    // The parts of the scene each group of screens reads, in Scenes.<Group>.cs.
    static partial void RunParts(MenuDirector menu, GameDirector game);
    static partial void Party(MenuDirector menu, MultiGameDirector multi);
    static partial void Shop(MenuDirector menu);
    static partial void Stage(MenuDirector menu, StageDirector stage);
    static partial void Profile(MenuDirector menu);
    static partial void Settings(MenuDirector menu);
    static partial void Tutorial(MenuDirector menu, TutorialDirector tutorial);

    /// <summary>The lists and inspector data of the menu panels.</summary>
    static void Menus(MenuDirector menu)
    {
        AchievementsManager achievements = menu.panelProfile.achievementsManager;
        achievements.listAchievements = new List<AchievementItem>();
        for (int id = 1; id <= 17; id++)
        {
            var a = Build.Fill(Build.Add<AchievementItem>("Achievement" + id, achievements.transform));
            a.IDAchievement = id;
            // Targets and rewards are scene data the code cannot tell: three stages of 1, 5 and 10,
            // paying 5, 10 and 20 gems.
            a.hasPhase1 = a.hasPhase2 = a.hasPhase3 = true;
            a.amountTargetPhase1 = 1;
            a.amountTargetPhase2 = 5;
            a.amountTargetPhase3 = 10;
            a.amountRewardPhase1 = 5;
            a.amountRewardPhase2 = 10;
            a.amountRewardPhase3 = 20;
            a.idStoreID1 = "achievement_" + id + "_1";
            a.idStoreID2 = "achievement_" + id + "_2";
            a.idStoreID3 = "achievement_" + id + "_3";
            achievements.listAchievements.Add(a);
        }

        // The pop-up: one widget per TypePanel, in its order, each holding its own parts; hidden until shown.
        PanelShowMessage message = menu.panelShowMessage;
        message.listPanels = new List<UIWidget>();
        foreach (string type in System.Enum.GetNames(typeof(PanelShowMessage.TypePanel)))
            message.listPanels.Add(Build.Add<UIWidget>(type, message.transform));
        message.labMessage.transform.SetParent(message.listPanels[0].transform, false);
        foreach (ItemShop item in new[] { message.item1, message.item2, message.item3 })
            item.transform.SetParent(message.listPanels[1].transform, false);
        message.widgetChangeLanguage.transform.SetParent(message.listPanels[3].transform, false);
        message.widgetAchievement.transform.SetParent(message.listPanels[5].transform, false);
        message.widgetCostumes.transform.SetParent(message.listPanels[6].transform, false);
        message.gameObject.AddComponent<UIPanel>();
        message.gameObject.SetActive(false);

        PanelCollectionScreen album = menu.panelMainMenu.panelMainMenuButtons.collectionScreen;
        album.tabRam.name = "Tab0";
        album.listSingleMinigame = Build.Many<ItemMiniGame>("Single", album.transform, 8);
        album.listCoopMinigame = Build.Many<ItemMiniGame>("Coop", album.transform, 2);
        album.listVersusMinigame = Build.Many<ItemMiniGame>("Versus", album.transform, 2);
    }
}
