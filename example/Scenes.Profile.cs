// The profile screen's parts, for statistics, avatars, achievements, leaderboards and badges: the avatar
// picker with one avatar per achievement stage, the tutorial's avatar, a happiness-paying achievement, and
// the popup that shares a claimed achievement.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    static partial void Profile(MenuDirector menu)
    {
        ProfileManager profile = menu.panelProfile.profileManager;
        profile.tableAvatars.transform.SetParent(profile.avatars.transform, false);
        profile.scrollAvatars.transform.SetParent(profile.avatars.transform, false);
        profile.listAvatars = new List<AvatarItem>();
        foreach (AchievementItem a in menu.panelProfile.achievementsManager.listAchievements)
            for (int n = 1; n <= 3; n++)
            {
                var item = Build.Fill(Build.Add<AvatarItem>("Avatar" + a.IDAchievement + "_" + n, profile.tableAvatars.transform));
                item.idAchievment = a.IDAchievement.ToString();
                item.phaseAchievment = n.ToString();
                profile.listAvatars.Add(item);
            }
        // The achievements tutorial picks the first achievement's first avatar, the one its claim unlocks.
        GameObject.Find("TutorialDirector").GetComponent<TutorialDirector>().panelTutorial.avatarItem = profile.listAvatars[0];
        // Each row's "x/target" is written on its progress bar, and shows and hides with it.
        foreach (AchievementItem a in menu.panelProfile.achievementsManager.listAchievements)
            a.labProgress.transform.SetParent(a.progress.transform, false);
        // Which rows pay happiness is scene data the code cannot tell: the beach builder's does.
        menu.panelProfile.achievementsManager.listAchievements[11].typeReward = AchievementItem.TypeReward.Happiness;

        // The popup's achievement panel: a 64x64 share picture with the avatar stamped at (16, 16), and its title.
        PanelShowMessage popup = menu.panelShowMessage;
        Transform shared = popup.listPanels[(int)PanelShowMessage.TypePanel.Achievement].transform;
        popup.widgetAchievement.imageShareLocal = new Texture2D(64, 64) { name = "ShareAchievement" };
        popup.widgetAchievement.posX = popup.widgetAchievement.posY = 16;
        var title = Build.Add<UILabel>("labShareAchievement", shared);
        title.gameObject.AddComponent<LanguageAsset>().keyTranslation = "MShare_Achievement";
    }
}
