// The scene's parts for the beach stage, its characters, the plane and the album: the stage items,
// the beach camera and its drag surface, the character panel's tabs, the plane and the album's tabs.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    static partial void Stage(MenuDirector menu, StageDirector stage)
    {
        PanelMainMenuButtons buttons = menu.panelMainMenu.panelMainMenuButtons;
        Transform beach = menu.scrollMainMenu.transform;

        // Four items, the fewest the first-run tutorial needs (it taps listItems[3]); keys count from 1.
        for (int i = 1; i <= 4; i++)
        {
            var item = Build.Fill(Build.Add<ItemStage>("ItemStage" + i, stage.currentStage.transform));
            item.iDItem = i;
            item.currentHappyBackCollect = Build.Obj("currentHappyBackCollect", item.coinPosition);
            item.transform.localPosition = new Vector3(-600 + 300 * i, -200, 0);
            stage.currentStage.listItems.Add(item);
        }

        // The beach camera carries its controller and the draggable camera; a drag on the beach moves it.
        CameraMainMenuController cam = menu.cameraMainMenuController;
        Object.Destroy(cam.camera.gameObject);
        Object.Destroy(cam.draggableCamera.gameObject);
        cam.camera = cam.gameObject.AddComponent<Camera>();
        cam.camera.orthographic = true;
        cam.draggableCamera = cam.gameObject.AddComponent<UIDraggableCameraLORVELIX>();
        cam.draggableCamera.scale = new Vector2(1, 0);
        Build.Add<UIDragCameraLORVELIX>("BeachDrag", beach).draggableCamera = cam.draggableCamera;
        foreach (CharacterMainMenu c in Object.FindObjectOfType<CharacterDirector>().listCharacters)
        {
            c.transform.localPosition = new Vector3(-400 + 400 * c.idCharacter, 0, 0);
            c.camPosition.localPosition = new Vector3(0, 100, 0);
            c.zoomCamera = 0.6f;
            // A beach character changes its skins in place, so its saved look shows from the start.
            c.character.animationTranslation = Character.AnimationTranslation.Soft;
        }

        // The character panel opens on the heads (tabChar's letter at index 3), where the accessory
        // tutorial picks the won head 2; locked looks are listed, outfits with their buy button.
        PanelCharacter panelCharacter = menu.panelMainMenu.panelCharacter;
        AvatarManager avatar = panelCharacter.avatarManager;
        avatar.showLocked = true;
        avatar.tableItems.name = "tableCharacter";
        avatar.tabChar.name = "TabH";
        Build.Add<UISprite>("TabO", avatar.transform);
        Build.Add<UISprite>("TabA", avatar.transform);
        Build.Obj("CloseCharacter", panelCharacter.transform);
        buttons.listLowButtons = new List<GameObject> { buttons.buttonCollection.gameObject, buttons.buttonHome.gameObject, buttons.buttonScenes.gameObject, buttons.buttonShop.gameObject };

        // The plane flies over the UI while the stage is shown, and waits for its time on any page.
        PlaneDirector plane = Object.FindObjectOfType<PlaneDirector>();
        plane.mRoot = menu.transform.parent.GetComponent<UIRoot>();
        plane.plane.AddComponent<PlaneHappiness>();
        plane.initPosition = new Vector3(1100, 400, 0);
        plane.speed = 400;
        buttons.stageScreen.reward.gameObject.SetActive(false);

        // The album's other two character tabs; the third has no pages yet.
        PanelCollectionScreen album = buttons.collectionScreen;
        Build.Add<UISprite>("Tab1", album.transform);
        Build.Add<UISprite>("Tab2", album.transform);
        album.labComing.text = "Coming soon";
    }
}
