// The settings screen's parts, for Facebook, sharing, game services and language: its buttons and translated
// labels, the hidden developer buttons, the language popup's entries, the share popups' buttons, and the
// Friends tab's invite entry and grid.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    static partial void Settings(MenuDirector menu)
    {
        Build.Add<UISprite>("ButtonSettings", menu.panelMainMenu.panelMainMenuButtons.transform);

        PanelSettings settings = menu.panelSettings;
        // The logged-in colour is scene data the code cannot tell: the light blue of an active toggle.
        settings.colorLogin = new Color(0.36f, 0.87f, 1f);
        Translated(settings.transform, "labTitle", "MOptions_Title");
        Translated(settings.buttonSounds.transform, "labSound", "MOptions_Sound");
        Translated(settings.buttonNotifications.transform, "labNotifications", "MOptions_Notifications");
        var language = Build.Add<UISprite>("ButtonLanguage", settings.transform);
        settings.labLanguage.transform.SetParent(language.transform, false);
        settings.labLanguage.gameObject.AddComponent<LanguageAsset>().keyTranslation = "MOptions_Language";
        settings.labCenterConnection.transform.SetParent(settings.buttonCenterConnection.transform, false);
        settings.labFacebook.transform.SetParent(settings.buttonFacebook.transform, false);
        foreach (string name in new[] { "ButtonTerms", "ButtonPrivacy", "ButtonCredits", "ButtonHelp", "ButtonParents", "ButtonBack" })
            Build.Add<UISprite>(name, settings.transform);
        // The developer shortcuts: buttons with nothing drawn.
        foreach (string name in new[] { "ButtonUnlockMinigames", "ButtonUnlockItems", "ButtonUnlockAcc" })
            Build.Obj(name, settings.transform, typeof(BoxCollider));

        PanelShowMessage popup = menu.panelShowMessage;
        foreach (string code in new[] { "en", "es" })
        {
            var item = Build.Add<ItemLanguage>("Language_" + code, popup.widgetChangeLanguage.transform);
            item.language = code;
            Build.Add<UILabel>("labLanguage", item.transform).text = code == "en" ? "English" : "Español";
        }
        // The best-score picture is scene data the code cannot tell: a plain 64x64 one.
        popup.imageBestScore = new Texture2D(64, 64) { name = "ShareBestScore" };
        Translated(popup.listPanels[(int)PanelShowMessage.TypePanel.BestScore].transform, "labBestScore", "MShare_Score");
        popup.listShareIcons = new List<UISprite>();
        foreach (PanelShowMessage.TypePanel type in new[] { PanelShowMessage.TypePanel.BestScore, PanelShowMessage.TypePanel.Achievement, PanelShowMessage.TypePanel.Costumes })
        {
            Transform panel = popup.listPanels[(int)type].transform;
            var share = Build.Add<UISprite>("ButtonShare", panel);
            share.gameObject.AddComponent<ShareIcon>();
            popup.listShareIcons.Add(share);
        }
        for (var type = PanelShowMessage.TypePanel.ChangeLanguage; type <= PanelShowMessage.TypePanel.Costumes; type++)
            if (popup.listPanels[(int)type].transform.Find("ButtonOk") == null) Build.Add<UISprite>("ButtonOk", popup.listPanels[(int)type].transform);

        // The Friends tab: the invite entry, which holds the Facebook button, heads the scroll the grid lays out.
        FriendsManager friends = menu.panelProfile.friendsManager;
        Object.Destroy(friends.grid.gameObject);
        friends.grid = friends.scroll.gameObject.AddComponent<UIGrid>();
        var invite = Build.Add<UISprite>("0_InviteFriend", friends.scroll.transform);
        friends.labFacebook.transform.SetParent(invite.transform, false);
        friends.listFriendItems = new List<FriendItem>();
    }

    static void Translated(Transform parent, string name, string key)
    {
        Build.Add<UILabel>(name, parent).gameObject.AddComponent<LanguageAsset>().keyTranslation = key;
    }
}
