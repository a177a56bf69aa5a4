// The party parts of GameFinal, for setting up and playing a party and for player profiles: the setup panel's
// add tile and player slots, the profile editor's tabs and render target, and the lists of the party panels
// (standings, podium).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    static partial void Party(MenuDirector menu, MultiGameDirector multi)
    {
        PanelMultiplayer setup = menu.panelMultiplayer;
        ButtonProfile add = Build.Fill(Build.Add<ButtonProfile>("AddProfile", setup.tableProfiles.transform));
        add.buttonType = ButtonProfile.ButtonProfileType.AddProfile;
        add.tag = "ButtonAddProfile";
        // One slot per player the party files cover (2 to 4), each with its card colour.
        Color[] colors = { Color.red, Color.blue, Color.green, Color.yellow };
        setup.listButtonPlayers = Build.Many<ButtonPlayerMulti>("Player", setup.transform, 4);
        for (int i = 0; i < 4; i++)
        {
            setup.listButtonPlayers[i].colorBase = colors[i];
            setup.listButtonPlayers[i].listSpriteColors = new List<UISprite> { setup.listButtonPlayers[i].unselected };
        }

        // The profile editor is a screen of its own beside the setup panel, shown by sliding to it.
        PanelManageProfile editor = setup.panelManageProfile;
        editor.transform.SetParent(menu.transform, false);
        editor.gameObject.SetActive(false);
        // The preview camera's target; its size holds the rectangle OnSave reads.
        editor.renderAvatar = new RenderTexture(560, 560, 24);
        AvatarManager avatars = editor.avatarManager;
        avatars.listItems = new List<ItemCharacter>();
        // The tab letter is the 4th character of the tab's name: tabChar, tabOutfit, tabHead, tabAcc.
        foreach (string tab in new[] { "tabOutfit", "tabHead", "tabAcc" })
            Build.Add<UISprite>(tab, avatars.transform).spriteName = tab;
        avatars.tabChar.spriteName = "tabChar";

        PanelMultiGameScene scene = multi.panelMultiGameScene;
        scene.gameObject.SetActive(false);
        // The intro and result cards sit in the container of their mode, which the panel switches.
        InContainers(scene.panelMultiInfoPlayers, scene.panelMultiInfoPlayers.containerMulti, scene.panelMultiInfoPlayers.containerSingle);
        InContainers(scene.panelMultiResult, scene.panelMultiResult.containerMulti, scene.panelMultiResult.containerSingle);
        PanelMultiInfoRound round = scene.panelMultiInfoRound;
        round.listRankingAllPlayers = Build.Many<RankingPlayer>("Ranking", round.transform, 4);
        round.listPosition = new List<Transform>();
        for (int i = 0; i < 4; i++)
        {
            round.listRankingAllPlayers[i].labPoints.gameObject.AddComponent<TweenScale>();
            round.listRankingAllPlayers[i].listSpriteColors = new List<UISprite>();
            Transform slot = Build.Obj("Position" + (i + 1), round.transform).transform;
            slot.localPosition = new Vector3(0, 300 - 200 * i, 0);
            round.listPosition.Add(slot);
        }

        PanelMultiEndParty end = scene.panelMultiEndParty;
        end.mRoot = multi.GetComponent<UIRoot>();
        end.reward.gameObject.SetActive(false);
        end.listPlayers = Build.Many<PlayerEndParty>("Podium", end.grid.transform, 4);
        var confetti = new List<GameObject>();
        for (int i = 1; i <= 4; i++) confetti.Add(Build.Template("Confetti" + i));
        foreach (PlayerEndParty player in end.listPlayers)
        {
            player.listConfetti = new List<GameObject>(confetti);
            player.colorPos1 = Color.yellow;
            player.colorPos2 = Color.grey;
            player.colorPos3 = new Color(0.8f, 0.5f, 0.2f);
            player.colorPos4 = Color.white;
        }

        // Leaving a party asks first.
        Transform exit = menu.panelShowMessage.listPanels[(int)PanelShowMessage.TypePanel.ExitMultiplayer].transform;
        Build.Add<UILabel>("labExitMultiplayer", exit).gameObject.AddComponent<LanguageAsset>().keyTranslation = "MParty_Exit";
    }

    /// <summary>Puts the panel's parts named ...Multi under its multi container and ...Single under its single one.</summary>
    static void InContainers(Component panel, GameObject multi, GameObject single)
    {
        foreach (FieldInfo f in panel.GetType().GetFields())
        {
            var part = f.GetValue(panel) as Component;
            if (part == null || f.Name.StartsWith("container")) continue;
            if (f.Name.EndsWith("Multi")) part.transform.SetParent(multi.transform, false);
            else if (f.Name.EndsWith("Single")) part.transform.SetParent(single.transform, false);
        }
    }
}
